/*
 * Holds table formatting on top of ElementCellPropsFields: margins and spacing, an autoFit flag, a
 * style name with raw ArrayLists of styles, style props, grid columns and column breaks, ltr and
 * overlap flags, an Element parent and an int array of header row indices.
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
	public class ElementTablePropsFields : ElementCellPropsFields
	{
		public java.lang.Integer leftMargin;
		public java.lang.Boolean autoFit;
		public java.lang.Integer cellSpacing;
		public net.obteren.document.element.drawing.EdgeProperty textSpacing;
		public string style;
		public j.util.ArrayList styles;
		public TableStyleProps tblStyleProps;
		public j.util.ArrayList tblstylePropsList;
		public java.lang.Boolean ltr;
		public java.lang.Boolean overlap;
		public j.util.ArrayList gridCols;
		public j.util.ArrayList columnBreaks;
		public net.obteren.document.element.Element parent;
		/// <summary>
		/// A primitive int array that starts null; no code here relates it to the separate boxed
		/// numHeaderRows in ElementTableFields.
		/// </summary>
		public int[] headerRowIndices;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementTablePropsFields()
		{
		}
	}
}
