/*
 * Holds a font choice as four name strings, ascii, hAnsi, cs and eastAsia, each with a matching
 * Theme string, plus a boxed hint; any of them may be null, since nothing is assigned on
 * construction.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using cli;
using j = global::java;
using System.Runtime.Versioning;
using IKVM.Attributes;

namespace net.obteren.document.atweb
{
	public class FontPropertyFields : j.lang.Object
	{
		public string ascii;
		public string hAnsi;
		public string cs;
		public string eastAsia;
		public string asciiTheme;
		public string hAnsiTheme;
		public string csTheme;
		public string eastAsiaTheme;
		public java.lang.Integer hint;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontPropertyFields()
		{
		}
	}
}
