/*
 * Holds the strings name, id, basedOn and linkStyle, boxed num and styleType, an ElementParaProps
 * object, the flags defaultStyle, used and locked, and a DocHeader hdr. TableStyleFields extends
 * it, so every field here also appears there.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.document.element;

namespace net.obteren.document.atweb
{
	public class ParaStyleFields : Object
	{
		public string name;

		public string id;

		public Integer num;

		public Integer styleType;

		public string basedOn;

		public string linkStyle;

		public net.obteren.document.element.ElementParaProps paraProps;

		public Boolean defaultStyle;

		public Boolean used;

		public Boolean locked;

		public DocHeader hdr;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ParaStyleFields()
		{
		}
	}
}
