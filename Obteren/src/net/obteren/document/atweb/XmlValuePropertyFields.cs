/*
 * Its value field hides the inherited StringPropertyFields value with new, so the two strings are
 * separate fields and a base-typed reference reads the other one.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class XmlValuePropertyFields : StringPropertyFields
	{
		public new string value;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public XmlValuePropertyFields()
		{
		}
	}
}
