/*
 * Holds row formatting on top of the width and propParent inherited from ElementPropsFields: keep
 * flags, a height, a HorzAlignProperty, a rowStyle number, an ElementTableProps override and boxed
 * before, after and spacing amounts.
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
	public class ElementRowPropsFields : ElementPropsFields
	{
		public java.lang.Boolean keepTogether;
		public java.lang.Boolean keepWithNext;
		public java.lang.Integer height;
		public HorzAlignProperty align;
		public java.lang.Integer rowStyle;
		/// <summary>
		/// The @ prefix lets the C# keyword override serve as this field's name.
		/// </summary>
		public net.obteren.document.element.table.ElementTableProps @override;
		public java.lang.Integer cellsBefore;
		public java.lang.Integer twipsBefore;
		public java.lang.Integer cellsAfter;
		public java.lang.Integer twipsAfter;
		public java.lang.Integer cellSpacing;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementRowPropsFields()
		{
		}
	}
}
