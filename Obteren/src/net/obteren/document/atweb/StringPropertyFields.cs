/*
 * Extends PropertyFields with a string value and a Boolean set flag; XmlValuePropertyFields
 * derives from it.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class StringPropertyFields : PropertyFields
	{
		public string value;

		public Boolean set;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringPropertyFields()
		{
		}
	}
}
