/*
 * Keeps one reference, parent, to an Element from the document element package; the constructor
 * leaves it null.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.document.element;

namespace net.obteren.document.atweb
{
	public class ListBodyFields : Object
	{
		public net.obteren.document.element.Element parent;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ListBodyFields()
		{
		}
	}
}
