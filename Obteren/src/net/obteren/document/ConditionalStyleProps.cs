/*
 * Stores the conditional-formatting flags of a table style region. The four edge flags go to the
 * base class, and this class keeps eight band and corner flags plus a bit-mask string, all
 * assigned only in the constructor. Getters return the raw Boolean objects, which may be null. The
 * isBand and isXxCell overrides unbox those same fields, so a flag must be set before they are
 * called. useStyle picks the single flag that applies to a cell from where that cell sits in the
 * table.
 */
using System;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using Serialization = ikvm.@internal.Serialization;
using Boolean = java.lang.Boolean;
namespace net.obteren.document{ 
	
	[Implements(new string[]{"java.io.Serializable"})]
	public sealed class ConditionalStyleProps:net.obteren.document.BaseStyleProps, java.io.Serializable.__Interface
	{
		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private java.lang.Boolean evenVBand;
		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private java.lang.Boolean oddHBand;
		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private java.lang.Boolean evenHBand;
		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private java.lang.Boolean oddVBand;
		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private java.lang.Boolean firstRowFirstCol;
		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private java.lang.Boolean firstRowLastCol;
		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private java.lang.Boolean lastRowFirstCol;
		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private java.lang.Boolean lastRowLastCol;
		// Stored and returned unchanged; nothing in this class parses it or checks it against the
		// Boolean flags.
		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private string valueBitMask;
		// The first four arguments go to the base constructor. Watch the argument order when
		// calling: the vertical band pair comes before the horizontal pair, each with odd before
		// even, and then the corners run first row before last row.
		[LineNumberTable(new byte[]{159, 174, 109, 104, 104, 104, 104, 104, 104, 104, 104, 104})]
		public ConditionalStyleProps(java.lang.Boolean firstCol, java.lang.Boolean firstRow, java.lang.Boolean lastCol, java.lang.Boolean lastRow, java.lang.Boolean oddVBand, java.lang.Boolean evenVBand, java.lang.Boolean oddHBand, java.lang.Boolean evenHBand, java.lang.Boolean firstRowFirstCol, java.lang.Boolean firstRowLastCol, java.lang.Boolean lastRowFirstCol, java.lang.Boolean lastRowLastCol, string valueBitMask):base(firstCol, firstRow, lastCol, lastRow)
		{
			this.oddVBand = oddVBand;
			this.evenVBand = evenVBand;
			this.oddHBand = oddHBand;
			this.evenHBand = evenHBand;
			this.firstRowFirstCol = firstRowFirstCol;
			this.firstRowLastCol = firstRowLastCol;
			this.lastRowFirstCol = lastRowFirstCol;
			this.lastRowLastCol = lastRowLastCol;
			this.valueBitMask = valueBitMask;
		}
		
		public java.lang.Boolean getOddVBand()
		{
			return this.oddVBand;
		}
		
		public java.lang.Boolean getEvenVBand()
		{
			return this.evenVBand;
		}
		
		public java.lang.Boolean getOddHBand()
		{
			return this.oddHBand;
		}
		
		public java.lang.Boolean getEvenHBand()
		{
			return this.evenHBand;
		}
		
		public java.lang.Boolean getFirstRowFirstCol()
		{
			return this.firstRowFirstCol;
		}
		
		public java.lang.Boolean getFirstRowLastCol()
		{
			return this.firstRowLastCol;
		}
		
		public java.lang.Boolean getLastRowFirstCol()
		{
			return this.lastRowFirstCol;
		}
		
		public java.lang.Boolean getLastRowLastCol()
		{
			return this.lastRowLastCol;
		}
		
		public string getValueBitMask()
		{
			return this.valueBitMask;
		}
		
		// Band 1 maps to the odd band and band 2 to the even band. Calling this while the field is
		// null throws instead of returning false.
		[LineNumberTable(82)]
		public override bool isBand1Horz()
		{
			return this.oddHBand.booleanValue();
		}
		
		[LineNumberTable(87)]
		public override bool isBand1Vert()
		{
			return this.oddVBand.booleanValue();
		}
		
		[LineNumberTable(92)]
		public override bool isBand2Horz()
		{
			return this.evenHBand.booleanValue();
		}
		
		[LineNumberTable(97)]
		public override bool isBand2Vert()
		{
			return this.evenVBand.booleanValue();
		}
		
		[LineNumberTable(102)]
		public override bool isNeCell()
		{
			// The corners are compass points: north is the first row and west the first column, so
			// first row + last column answers isNeCell.
			return this.firstRowLastCol.booleanValue();
		}
		
		// Northwest means first row and first column, so this reads firstRowFirstCol.
		[LineNumberTable(107)]
		public override bool isNwCell()
		{
			return this.firstRowFirstCol.booleanValue();
		}
		
		[LineNumberTable(112)]
		public override bool isSeCell()
		{
			return this.lastRowLastCol.booleanValue();
		}
		
		[LineNumberTable(117)]
		public override bool isSwCell()
		{
			return this.lastRowFirstCol.booleanValue();
		}
		
		// Corner cells are checked before single edges, so a cell in both the first row and first
		// column gets the corner flag, which may be null. The single-edge cases return that
		// edge's flag. A cell on no edge always returns false.
		[LineNumberTable(new byte[]{159, 112, 137, 102, 103, 102, 103, 102, 103, 102, 135, 99, 105, 99, 105, 99, 105, 99, 137})]
		public override java.lang.Boolean useStyle(bool firstRow, bool firstCol, bool lastRow, bool lastCol)
		{
			// The flags become ints here only for the tests below, which behave the same as
			// testing the bools directly. Example: firstRow=true, lastCol=true, firstCol=false
			// fails the first test and returns firstRowLastCol.
			int first_Row = firstRow?1:0;
			int first_Col = firstCol?1:0;
			int last_Col = lastCol?1:0;
			int last_Row = lastRow?1:0;
			if ((first_Row != 0) && (first_Col != 0))
				return this.firstRowFirstCol;
			if ((first_Row != 0) && (last_Col != 0))
				return this.firstRowLastCol;
			if ((last_Row != 0) && (first_Col != 0))
				return this.lastRowFirstCol;
			if ((last_Row != 0) && (last_Col != 0))
				return this.lastRowLastCol;
			// Reaching this point means no row flag is paired with a column flag. The row edges
			// are tested before the column edges, and first before last, so a cell flagged both
			// firstRow and lastRow with no column flag gets firstRow. These four fields come from
			// the base class.
			if (first_Row != 0)
				return this.firstRow;
			if (last_Row != 0)
				return this.lastRow;
			if (first_Col != 0)
				return this.firstCol;
			if (last_Col != 0)
				return this.lastCol;
			
			// Unlike the branches above, which can return a null flag, this branch always returns
			// a non-null false.
			return Boolean.valueOf(false);
		}
    }
}
