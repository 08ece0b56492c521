/*
 * Holds a table row's state on top of ElementFields: an ElementRowProps, a boxed row index and
 * page break, a bounding RectangleInt, several flags and previousPage and nextPage links to other
 * ElementRow objects. The links are plain fields, so setting one end does not update the other.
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
	public class ElementRowFields : ElementFields
	{
		public net.obteren.document.element.table.ElementRowProps props;
		public java.lang.Integer rowIndex;
		public java.lang.Boolean duplicatedHeader;
		public java.lang.Boolean breakWithin;
		public java.lang.Integer pageBreak;
		public RectangleInt rect;
		public java.lang.Boolean hidden;
		public java.lang.Boolean isRemovePending;
		public net.obteren.document.element.table.ElementRow previousPage;
		public net.obteren.document.element.table.ElementRow nextPage;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementRowFields()
		{
		}
	}
}
