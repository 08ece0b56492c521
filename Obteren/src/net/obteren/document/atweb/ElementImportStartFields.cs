/*
 * Adds a filename string to ElementFields for the import start record; the matching
 * ElementImportEndFields record declares no filename of its own.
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
	public class ElementImportStartFields : ElementFields
	{
		public string filename;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementImportStartFields()
		{
		}
	}
}
