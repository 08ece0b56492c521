/*
 * Abstract base for line metrics: eight boxed integers covering ascents, descent, leading,
 * baseline, widths and interline spacing, all null until other code assigns them.
 * ElementParaFields inherits these slots. Because each is java.lang.Integer rather than int, a
 * null value can be told apart from zero.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using cli;
using j = global::java;
using System.Runtime.Versioning;
using IKVM.Attributes;

namespace net.obteren.document.atweb
{
	public abstract class ElementLineFields : ElementFields
	{
		public java.lang.Integer textAscent;
		public java.lang.Integer blockAscent;
		public java.lang.Integer descent;
		public java.lang.Integer leading;
		public java.lang.Integer baseline;
		public java.lang.Integer textWidth;
		public java.lang.Integer spaceWidth;
		public java.lang.Integer interlineSpacing;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementLineFields()
		{
		}
	}
}
