/*
 * Holds a table's state on top of ElementAbsPositionFields: an ElementTableProps, a boxed level
 * and header row count, a rowsReversed flag, a list of column widths, two XmlElement slots, a
 * ShapeTree, a slide break number and a needsFix flag.
 */
using System;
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
	public class ElementTableFields : ElementAbsPositionFields
	{
		public net.obteren.document.element.table.ElementTableProps props;
		public java.lang.Integer level;
		public java.lang.Integer numHeaderRows;
		public java.lang.Boolean rowsReversed;
		/// <summary>
		/// A raw java.util.List, so nothing checks the type of its items when they are added.
		/// </summary>
		public java.util.List columnAutoWidths;
		public net.obteren.util.xml.XmlElement tableProps;
		public net.obteren.util.xml.XmlElement nvGraphicFramePr;
		public net.obteren.format.pptx.ShapeTree spTree;
		public java.lang.Integer slideBreakNumber;
		public java.lang.Boolean needsFix;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementTableFields()
		{
		}
	}
}
