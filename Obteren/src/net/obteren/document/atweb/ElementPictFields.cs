/*
 * Holds a picture's data on top of ElementBlockFields: IntProperty scales, a crop EdgeProperty,
 * identifiers and name, boxed extents, a behindDoc flag, and content slots for a ShapeTree, a
 * TinyDocument, a pdf byte array and a BaseTag. ElementObjectFields inherits all of it.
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
	public class ElementPictFields : ElementBlockFields
	{
		public IntProperty xScale;
		public IntProperty yScale;
		public net.obteren.document.element.drawing.EdgeProperty crop;
		public StringProperty spPr;
		public java.lang.Integer image;
		public string rId;
		public java.lang.Integer num;
		public string name;
		public java.lang.Integer xExt;
		public java.lang.Integer yExt;
		public java.lang.Boolean legit;
		public BoolProperty behindDoc;
		public net.obteren.format.pptx.ShapeTree spTree;
		public net.obteren.env.xml.TinyDocument svg;
		/// <summary>
		/// A plain byte array that starts null; the class neither copies nor checks it when it is
		/// assigned.
		/// </summary>
		public byte[] pdf;
		public net.obteren.tags.BaseTag tag;
		public java.lang.Boolean populated;
		public java.lang.Boolean sizeToFit;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementPictFields()
		{
		}
	}
}
