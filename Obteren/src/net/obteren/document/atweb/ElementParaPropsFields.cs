/*
 * Holds paragraph formatting: a style name, typed property objects for indent, spacing, alignment,
 * borders, background, tabs and list index, several flags, boxed levels and a propParent link. It
 * derives straight from java.lang.Object, so it does not inherit the width and propParent of
 * ElementPropsFields and declares its own propParent.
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
	public class ElementParaPropsFields : j.lang.Object
	{
		public string style;
		public IndentProperty indent;
		public SpacingProperty spacing;
		/// <summary>
		/// Each java.lang.Boolean here can be null, true or false, so an unset flag stays distinct
		/// from false.
		/// </summary>
		public java.lang.Boolean contextualSpacing;
		public HorzAlignProperty alignment;
		public java.lang.Boolean bidi;
		public java.lang.Boolean widowsOn;
		public java.lang.Boolean keepTogether;
		public java.lang.Boolean keepWithNext;
		public java.lang.Boolean pageBreakBefore;
		public java.lang.Boolean mirrorIndents;
		public java.lang.Integer textAlignment;
		public java.lang.Integer textboxTightWrap;
		public ListIndexProperty listIndex;
		public java.lang.Integer listLevel;
		public java.lang.Integer outlineLevel;
		public BorderProperty border;
		public Background background;
		public TabsProperty tabList;
		public IPropParent propParent;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementParaPropsFields()
		{
		}
	}
}
