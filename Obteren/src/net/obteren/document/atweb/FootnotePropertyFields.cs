/*
 * Holds footnote settings on top of PropertyFields: a raw list of footnotes, a
 * NumberFormatProperty, and IntProperty values for numRestart, numStart and pos, all null until
 * other code assigns them.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using ikvm.@internal;
using ikvm.runtime;
using cli;
using j = global::java;
using System.Runtime.Versioning;
using IKVM.Attributes;

namespace net.obteren.document.atweb
{
	public class FootnotePropertyFields : PropertyFields
	{
		public java.util.List footnotes;
		public net.obteren.document.element.word.NumberFormatProperty numFmt;
		public IntProperty numRestart;
		public IntProperty numStart;
		public IntProperty pos;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FootnotePropertyFields()
		{
		}
	}
}
