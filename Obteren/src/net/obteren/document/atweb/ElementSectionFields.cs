/*
 * Holds a section's page setup on top of ElementFields: boxed margins with hdrY and ftrY, typed
 * property objects for print bins, paper, gutter, numbering, text direction, borders and
 * background, a PageHeader array, page and slide break counters, a template slide, a DocHeader,
 * column and footnote properties, and a scaling flag with its ratio. ElementWorksheetFields
 * extends it, so every worksheet record carries these slots too.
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
	public class ElementSectionFields : ElementFields
	{
		public java.lang.Integer marginLeft;
		public java.lang.Integer marginTop;
		public java.lang.Integer marginRight;
		public java.lang.Integer marginBottom;
		public java.lang.Integer hdrY;
		public java.lang.Integer ftrY;
		public IntProperty printBinFirstPage;
		public IntProperty printBinPages;
		public BoolProperty landscape;
		public IntProperty paperWidth;
		public IntProperty paperHeight;
		public IntProperty gutterWidth;
		public IntProperty pageStartNum;
		public BoolProperty pageRestart;
		public BoolProperty titlePage;
		public BoolProperty gutterRight;
		public BoolProperty gutterParallel;
		public StringProperty filename;
		public StringProperty link2LayoutFilename;
		public BoolProperty bidi;
		public StringProperty lnNumType;
		public TextDirection textDirection;
		public BorderProperty pageBorder;
		public Background background;
		public BoolProperty formProt;
		public java.lang.Integer numPages;
		/// <summary>
		/// A fixed-length array that starts null; its length is chosen wherever it is first
		/// allocated, not here.
		/// </summary>
		public PageHeader[] headers;
		public java.lang.Integer pageBreak;
		public java.lang.Integer pageBreakOutput;
		public java.lang.Integer numSlideBreak;
		public net.obteren.format.pptx.SlideNormal templateSlide;
		public DocHeader docHdr;
		public net.obteren.document.element.word.ColumnsProperty columns;
		public net.obteren.document.element.word.FootnoteProperty footnotes;
		public java.lang.Boolean scaled;
		/// <summary>
		/// scaleRatio is a java.lang.Double held beside the scaled flag; both start null and the
		/// class sets up no link between them.
		/// </summary>
		public java.lang.Double scaleRatio;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementSectionFields()
		{
		}
	}
}
