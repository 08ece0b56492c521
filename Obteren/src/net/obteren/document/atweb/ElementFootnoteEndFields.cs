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
	/// End marker for a footnote; links back to the footnote it ends.
	/// </summary>
	public class ElementFootnoteEndFields : ElementPsuedoEndFields
	{
		public net.obteren.document.element.word.ElementFootnote footnote;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnoteEndFields()
		{
		}
	}
}
