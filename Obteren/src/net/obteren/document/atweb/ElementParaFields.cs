/*
 * Holds a paragraph's state on top of the line metrics from ElementLineFields: bullet text and
 * position, a bounding RectangleInt, line and page counts, two XmlElementProperty slots, an
 * ElementParaProps, a ListBody and previousPage and nextPage links to other ElementPara objects.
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
	public class ElementParaFields : ElementLineFields
	{
		public string bullet;
		public java.lang.Integer bulletX;
		public RectangleInt rect;
		public java.lang.Boolean collapsed;
		public java.lang.Integer numLines;
		public java.lang.Integer pageNum;
		public java.lang.Boolean styleApplied;
		/// <summary>
		/// pPr and endParaRPr are XmlElementProperty slots stored apart from props, which holds an
		/// ElementParaProps object; assigning one does not change the others.
		/// </summary>
		public XmlElementProperty pPr;
		public XmlElementProperty endParaRPr;
		public net.obteren.document.element.ElementParaProps props;
		public ListBody body;
		/// <summary>
		/// Plain reference fields, so setting previousPage on one paragraph does not set nextPage
		/// on the other.
		/// </summary>
		public net.obteren.document.element.ElementPara previousPage;
		public net.obteren.document.element.ElementPara nextPage;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementParaFields()
		{
		}
	}
}
