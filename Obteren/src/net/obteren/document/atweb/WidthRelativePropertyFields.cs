/*
 * Declares no members of its own; all of its state comes from DistanceRelativePropertyFields.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class WidthRelativePropertyFields : DistanceRelativePropertyFields
	{
		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WidthRelativePropertyFields()
		{
		}
	}
}
