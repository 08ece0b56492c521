/*
 * Base record for text-style fields, supplying the text and format strings that the keywords,
 * subject and title records in this package inherit unchanged.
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
	public class ElementFieldTextFields : ElementFieldFields
	{
		public string text;
		public string format;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFieldTextFields()
		{
		}
	}
}
