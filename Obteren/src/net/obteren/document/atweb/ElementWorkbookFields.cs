/*
 * Holds a workbook's shared tables on top of ElementFields: raw java.util.List slots for number
 * formats, fonts, fills, borders, cell and dxf styles, sheets, palette, defined names and pivot
 * caches, a tables Map, and IntProperty and StringProperty settings. Every list starts null, not
 * empty, because the constructor creates none of them.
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
	public class ElementWorkbookFields : ElementFields
	{
		public java.util.List numFormats;
		public java.util.List fonts;
		public java.util.List fills;
		public java.util.List borders;
		public java.util.List cellStyleFormats;
		public java.util.List cellFormats;
		public java.util.List cellStyles;
		public java.util.List sheets;
		public java.util.List palette;
		public java.util.List definedNames;
		public java.util.List dxfStyles;
		public IntProperty firstSheet;
		public IntProperty activeTab;
		public StringProperty workbookProtection;
		public StringProperty codeName;
		public java.util.List pivotCaches;
		public java.util.Map tables;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementWorkbookFields()
		{
		}
	}
}
