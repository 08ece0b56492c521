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
	/// End marker for a footnote block; links back to the footnote block it ends.
	/// </summary>
	public class ElementFootnoteBlockEndFields : ElementPsuedoEndFields
	{
		public net.obteren.document.element.word.ElementFootnoteBlock block;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnoteBlockEndFields()
		{
		}
	}
}
