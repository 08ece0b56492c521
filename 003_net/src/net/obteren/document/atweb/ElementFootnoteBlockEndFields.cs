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
	/// End marker closing a footnote block. It carries no state beyond the base element.
	/// </summary>
	public class ElementFootnoteBlockEndFields : ElementPsuedoEndFields
	{
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnoteBlockEndFields()
		{
		}
	}
}
