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
	/// End marker for a table row; links back to the table row it ends.
	/// </summary>
	public class ElementRowEndFields : ElementPsuedoEndFields
	{
		public net.obteren.document.element.table.ElementRow row;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementRowEndFields()
		{
		}
	}
}
