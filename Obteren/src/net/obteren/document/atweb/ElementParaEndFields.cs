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
	/// End marker for a paragraph; links back to the paragraph it ends.
	/// </summary>
	public class ElementParaEndFields : ElementPsuedoEndFields
	{
		public net.obteren.document.element.ElementPara para;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementParaEndFields()
		{
		}
	}
}
