using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using cli;
using j = global::java;
using System.Runtime.Versioning;
using IKVM.Attributes;

namespace net.obteren.document.atweb
{
	/// <summary>
	/// End marker for a document footnotes container; links back to the document footnotes container it ends.
	/// </summary>
	public class ElementFootnotesDocEndFields : ElementPsuedoEndFields
	{
		public net.obteren.document.element.word.ElementFootnotesDoc doc;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnotesDocEndFields()
		{
		}
	}
}
