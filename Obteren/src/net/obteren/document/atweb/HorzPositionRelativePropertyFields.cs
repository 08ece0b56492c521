/*
 * Adds no members of its own and keeps only the single Byte value field inherited from
 * PositionRelativePropertyFields.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class HorzPositionRelativePropertyFields : PositionRelativePropertyFields
	{
		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HorzPositionRelativePropertyFields()
		{
		}
	}
}
