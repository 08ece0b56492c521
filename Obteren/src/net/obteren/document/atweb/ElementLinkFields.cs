/*
 * Holds a link's url and rId strings and a boxed linkType beside the ElementFields base; the
 * constructor sets none of them, so all three begin null.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using cli;
using j = global::java;
using System.Runtime.Versioning;
using IKVM.Attributes;

namespace net.obteren.document.atweb
{
	public class ElementLinkFields : ElementFields
	{
		public string url;
		public java.lang.Integer linkType;
		public string rId;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementLinkFields()
		{
		}
	}
}
