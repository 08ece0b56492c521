/*
 * Adds nothing to AlignPropertyFields; every field this class has comes from that base class.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class VertAlignPropertyFields : AlignPropertyFields
	{
		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public VertAlignPropertyFields()
		{
		}
	}
}
