/*
 * Holds a set of Excel-style cell alignment settings, each of which may be null to mean "not
 * specified". After construction the class offers only getters, so new values come from the
 * constructors or from dupWithOverrides, which returns a new instance and leaves this one
 * unchanged. isSet reports whether anything is specified, and equals and hashCode compare the same
 * nine fields with null handling, so instances that are equal always hash alike.
 */
using System;

namespace net.obteren.document.element.excel
{
	[Serializable]
	public sealed class CellAlignmentProperty : java.lang.Object, java.io.Serializable.__Interface
	{
		//////////////////////////////////////////////////////////////////////
		// ATTRIBUTES
		private HorzAlignProperty horizontal;

		private VertAlignProperty vertical;

		private java.lang.Integer indent;

		private java.lang.Integer relativeIndent;

		private java.lang.Integer textRotation;

		private java.lang.Integer readingOrder;

		private java.lang.Boolean shrinkToFit;

		private java.lang.Boolean wrapText;

		private java.lang.Boolean justifyLastLine;

		/// <summary>
		/// Stores each argument reference as given with no checks, so any null argument leaves that
		/// setting unset.
		/// </summary>
		public CellAlignmentProperty(HorzAlignProperty horizontal, VertAlignProperty vertical
			, java.lang.Integer indent, java.lang.Integer relativeIndent, java.lang.Integer 
			textRotation, java.lang.Integer readingOrder, java.lang.Boolean shrinkToFit, java.lang.Boolean
			 wrapText, java.lang.Boolean justifyLastLine)
		{
			this.horizontal = horizontal;
			this.vertical = vertical;
			this.indent = indent;
			this.relativeIndent = relativeIndent;
			this.textRotation = textRotation;
			this.readingOrder = readingOrder;
			this.shrinkToFit = shrinkToFit;
			this.wrapText = wrapText;
			this.justifyLastLine = justifyLastLine;
		}

		//////////////////////////////////////////////////////////////////////
		// PUBLIC ACCESSOR METHODS
		/// <summary>Creates an unset copy of this Cell Alignment object.</summary>
		/// <remarks>Creates an unset copy of this Cell Alignment object.</remarks>
		public CellAlignmentProperty()
		{
			horizontal = null;
			vertical = null;
			indent = null;
			relativeIndent = null;
			textRotation = null;
			readingOrder = null;
			shrinkToFit = null;
			wrapText = null;
			justifyLastLine = null;
		}

		/// <summary>Creates an copy of this Cell Alignment object.</summary>
		/// <remarks>Creates an copy of this Cell Alignment object.</remarks>
		public net.obteren.document.element.excel.CellAlignmentProperty dupWithOverrides
			(HorzAlignProperty horizontal, VertAlignProperty vertical, java.lang.Integer indent
			, java.lang.Integer relativeIndent, java.lang.Integer textRotation, java.lang.Integer
			 readingOrder, java.lang.Boolean shrinkToFit, java.lang.Boolean wrapText, java.lang.Boolean
			 justifyLastLine)
		{
			// Each null argument falls back to this object's value, so a setting can be overridden
			// but never cleared this way. For example, if this object has indent 2 and wrapText
			// true, a call with indent 4 and every other argument null yields indent 4 and
			// wrapText true. To clear a setting, build a new object with the full constructor
			// instead.
			if (horizontal == null)
				horizontal = this.horizontal;
			if (vertical == null)
				vertical = this.vertical;
			if (indent == null)
				indent = this.indent;
			if (relativeIndent == null)
				relativeIndent = this.relativeIndent;
			if (textRotation == null)
				textRotation = this.textRotation;
			if (readingOrder == null)
				readingOrder = this.readingOrder;
			if (shrinkToFit == null)
				shrinkToFit = this.shrinkToFit;
			if (wrapText == null)
				wrapText = this.wrapText;
			if (justifyLastLine == null)
				justifyLastLine = this.justifyLastLine;
			return new net.obteren.document.element.excel.CellAlignmentProperty(horizontal, 
				vertical, indent, relativeIndent, textRotation, readingOrder, shrinkToFit, wrapText
				, justifyLastLine);
		}

		/// <summary>Copies a cell alignment object.</summary>
		/// <remarks>Copies a cell alignment object.</remarks>
		public CellAlignmentProperty(net.obteren.document.element.excel.CellAlignmentProperty
			 src)
		{
			// Copies all nine references from src, in a different order from the declarations. A
			// null src throws NullReferenceException on the first field access.
			horizontal = src.horizontal;
			indent = src.indent;
			justifyLastLine = src.justifyLastLine;
			readingOrder = src.readingOrder;
			relativeIndent = src.relativeIndent;
			shrinkToFit = src.shrinkToFit;
			textRotation = src.textRotation;
			vertical = src.vertical;
			wrapText = src.wrapText;
		}

		public HorzAlignProperty getHorizontal()
		{
			return horizontal;
		}

		public java.lang.Integer getIndent()
		{
			return indent;
		}

		public java.lang.Boolean getJustifyLastLine()
		{
			return justifyLastLine;
		}

		public java.lang.Integer getReadingOrder()
		{
			return readingOrder;
		}

		public java.lang.Integer getRelativeIndent()
		{
			return relativeIndent;
		}

		public java.lang.Boolean getShrinkToFit()
		{
			return shrinkToFit;
		}

		public java.lang.Integer getTextRotation()
		{
			return textRotation;
		}

		public VertAlignProperty getVertical()
		{
			return vertical;
		}

		public java.lang.Boolean getWrapText()
		{
			return wrapText;
		}

		public bool isSet()
		{
			// Returns true as soon as any one of the nine settings is non-null, and false only
			// when all are unset.
			return (horizontal != null || indent != null || this.justifyLastLine != null || readingOrder
				 != null || relativeIndent != null || this.shrinkToFit != null || this.textRotation
				 != null || this.vertical != null || this.wrapText != null);
		}

		//////////////////////////////////////////////////////////////////////
		// PUBLIC METHODS
		/// <summary>Returns if this object is equal to the other object.</summary>
		/// <remarks>Returns if this object is equal to the other object.</remarks>
		public override bool equals(object o)
		{
			// Equality requires the exact same runtime type, so o is false when null. Each field
			// check below treats two nulls as equal and one null as a difference; when both are
			// non-null it delegates to that field's own equals.
			if (this == o)
				return true;
			if (o == null || GetType() != o.GetType())
				return false;
			net.obteren.document.element.excel.CellAlignmentProperty @that = (net.obteren.document.element.excel.CellAlignmentProperty
				)o;
			// When this side is non-null, the result comes from horizontal.equals. When this side
			// is null, the objects match only if that side is also null. The same pattern repeats
			// for every field below.
			if (horizontal != null ? !horizontal.equals(@that.horizontal) : 
				@that.horizontal != null)
				return false;
			if (vertical != null ? !vertical.equals(@that.vertical) : @that.
				vertical != null)
				return false;
			if (this.indent != null ? !this.indent.equals(@that.indent) : @that.indent != null
				)
				return false;
			if (relativeIndent != null ? !relativeIndent.equals(@that.relativeIndent) : @that
				.relativeIndent != null)
				return false;
			if (textRotation != null ? !textRotation.equals(@that.textRotation) : @that.textRotation
				 != null)
				return false;
			if (readingOrder != null ? !readingOrder.equals(@that.readingOrder) : @that.readingOrder
				 != null)
				return false;
			if (shrinkToFit != null ? !shrinkToFit.equals(@that.shrinkToFit) : @that.shrinkToFit
				 != null)
				return false;
			if (wrapText != null ? !wrapText.equals(@that.wrapText) : @that.wrapText != null)
				return false;
			if (justifyLastLine != null ? !justifyLastLine.equals(@that.justifyLastLine) : @that
				.justifyLastLine != null)
				return false;
			return true;
		}

		/// <summary>Returns the unique hash for this object.</summary>
		/// <remarks>Returns the unique hash for this object.</remarks>
		public override int hashCode()
		{
			int result;
			// Folds the fields in declaration order, multiplying by 31 at each step and adding 0
			// for a null field. The sum wraps on int overflow in the default unchecked context.
			// For example, if only vertical is set, with hash h, the result is h times 31 to the
			// seventh power. Reordering these lines changes every hash, and it must stay
			// consistent with the fields compared in equals.
			result = (horizontal != null ? horizontal.hashCode() : 0);
			result = 31 * result + (vertical != null ? vertical.hashCode() : 0);
			result = 31 * result + (indent != null ? indent.hashCode() : 0);
			result = 31 * result + (relativeIndent != null ? relativeIndent.hashCode() : 0);
			result = 31 * result + (textRotation != null ? textRotation.hashCode() : 0);
			result = 31 * result + (readingOrder != null ? readingOrder.hashCode() : 0);
			result = 31 * result + (shrinkToFit != null ? shrinkToFit.hashCode() : 0);
			result = 31 * result + (wrapText != null ? wrapText.hashCode() : 0);
			result = 31 * result + (justifyLastLine != null ? justifyLastLine.hashCode() : 0);
			return result;
		}
	}
}
