/*
 * Holds a text box's state on top of ElementBlockFields: a ListBody of content, string, edge,
 * anchor and flow properties, a textPastEndOfBox flag, a vertical alignment, ShapeTree and
 * TinyElement slots, a slide break number and links to other ElementTextbox objects.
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
	public class ElementTextboxFields : ElementBlockFields
	{
		public ListBody body;
		public StringProperty id;
		public net.obteren.document.element.drawing.EdgeProperty inset;
		public BoolProperty insetModeAuto;
		public BoolProperty fitShapeToText;
		public net.obteren.document.element.word.TextAnchorProperty textAnchor;
		public net.obteren.document.element.word.LayoutFlowProperty layoutFlow;
		/// <summary>
		/// nextTextbox is a StringProperty, while linkNextTextbox and linkPrevTextbox are object
		/// references; the class stores them independently and resolves nothing between them.
		/// </summary>
		public StringProperty nextTextbox;
		public net.obteren.document.element.word.ElementTextbox linkNextTextbox;
		public net.obteren.document.element.word.ElementTextbox linkPrevTextbox;
		public java.lang.Boolean textPastEndOfBox;
		public CharProperty verticalTextAlign;
		public StringProperty idx;
		public StringProperty type;
		public net.obteren.format.pptx.ShapeTree spTree;
		public net.obteren.env.xml.TinyElement txBody;
		public java.lang.Integer slideBreakNumber;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementTextboxFields()
		{
		}
	}
}
