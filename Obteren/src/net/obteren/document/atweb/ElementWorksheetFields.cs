/*
 * Extends ElementSectionFields with worksheet settings: IntProperty and BoolProperty fitting,
 * scale and zoom values, upperLeft and lowerRight PointInt corners, column and part lists, a
 * TableGrid, a TreeSet, pivot tables and a sheet name. Because it inherits from the section
 * record, each worksheet also carries margins, headers and page counters.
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
	public class ElementWorksheetFields : ElementSectionFields
	{
		public IntProperty height;
		public BoolProperty fitToPage;
		public BoolProperty downThenOver;
		public IntProperty fitToWidth;
		public IntProperty fitToHeight;
		public IntProperty scale;
		public IntProperty zoom;
		public java.lang.Boolean isHidden;
		public PointInt upperLeft;
		public PointInt lowerRight;
		public java.util.ArrayList cols;
		public net.obteren.document.element.excel.TableGrid tableGrid;
		public java.util.TreeSet forEaches;
		/// <summary>
		/// The Signature attribute records String as the element type of tbParts, but the C# field
		/// is a raw ArrayList that accepts any object.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Ljava/lang/String;>;")]
		public j.util.ArrayList tbParts;
		public BoolProperty printPage;
		public StringProperty sheetProtection;
		/// <summary>
		/// Likewise, PivotTable is the recorded element type of pivotTables, but nothing in C#
		/// enforces it on insertion.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Lnet/obteren/document/element/excel/PivotTable;>;")]
		public j.util.ArrayList pivotTables;
		public string name;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementWorksheetFields()
		{
		}
	}
}
