/*
 * Extends PropertyFields with an XmlElement value from the util.xml package and a Boolean set
 * flag, the same value-and-set shape as IntPropertyFields.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.util.xml;

namespace net.obteren.document.atweb
{
	public class XmlElementPropertyFields : PropertyFields
	{
		public net.obteren.util.xml.XmlElement value;

		public Boolean set;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public XmlElementPropertyFields()
		{
		}
	}
}
