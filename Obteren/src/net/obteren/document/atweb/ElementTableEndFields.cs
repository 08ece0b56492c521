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
	/// End marker for a table; links back to the table it ends.
	/// </summary>
	public class ElementTableEndFields : ElementPsuedoEndFields
	{
		public net.obteren.document.element.table.ElementTable table;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementTableEndFields()
		{
		}
	}
}
