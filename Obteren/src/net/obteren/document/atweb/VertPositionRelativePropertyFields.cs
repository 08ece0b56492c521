/*
 * Mirrors HorzPositionRelativePropertyFields: it has no members of its own beyond the inherited
 * Byte value field.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class VertPositionRelativePropertyFields : PositionRelativePropertyFields
	{
		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public VertPositionRelativePropertyFields()
		{
		}
	}
}
