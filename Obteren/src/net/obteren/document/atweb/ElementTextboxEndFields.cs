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
	/// End marker for a text box; links back to the text box it ends.
	/// </summary>
	public class ElementTextboxEndFields : ElementPsuedoEndFields
	{
		public net.obteren.document.element.word.ElementTextbox textbox;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementTextboxEndFields()
		{
		}
	}
}
