/*
 * Holds the conditional formatting parts of one table style: a map from type name to TableStyle
 * plus one field per region (header and total rows, first and last columns, horizontal and
 * vertical bands, the four corner cells and the whole table), along with a paragraph style, a
 * style id and two band sizes. setTableStyle is the main way in: it routes a type name, or one of
 * its aliases, to the matching region field and also records the pair in the map, which
 * getTableStyle reads back. The region getters read only the fields and getTableStyle reads only
 * the map, so the two views agree only for styles stored through setTableStyle. equals and
 * hashCode cover the same fields, and serialization goes through the ikvm Serialization helpers
 * behind the .NET ISerializable interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using ikvm.@internal;

namespace net.obteren.document
{
	[Implements(new string[]
	{
		"java.io.Serializable"
	})]
	[Serializable]
	public class TableStyles : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		// Keyed by the type string exactly as passed to setTableStyle, so an alias and its
		// canonical name are separate keys even though they set the same field. For example,
		// setTableStyle("headerRow", s) sets firstRow and stores key "headerRow", and
		// getTableStyle("firstRow") still returns null unless that key was stored too.
		[Signature("Ljava/util/Map<Ljava/lang/String;Lnet/obteren/document/TableStyle;>;")]
		private java.util.Map styleElements;

		private ParaStyle style;

		private string styleId;

		private TableStyle band1Horz;

		private TableStyle band1Vert;

		private TableStyle band2Horz;

		private TableStyle band2Vert;

		private TableStyle firstCol;

		private TableStyle firstRow;

		private TableStyle lastCol;

		private TableStyle lastRow;

		private TableStyle neCell;

		private TableStyle nwCell;

		private TableStyle seCell;

		private TableStyle swCell;

		private TableStyle wholeTable;

		// Both band sizes stay 0 until their setters are called, and no setter checks the range of
		// the value.
		private int horzBandSize;

		private int vertBandSize;

		public int x;

		public int y;

		// Canonical names that setTableStyle accepts for eight of the regions, assigned in the
		// static constructor; the corner cells and the whole table have no constant here.
		public static string TYPE_FIRST_ROW;

		public static string TYPE_FIRST_COL;

		public static string TYPE_LAST_ROW;

		public static string TYPE_LAST_COL;

		public static string TYPE_BAND_1_HORZ;

		public static string TYPE_BAND_1_VERT;

		public static string TYPE_BAND_2_HORZ;

		public static string TYPE_BAND_2_VERT;

		public virtual TableStyle getFirstRow() 
		{
			return this.firstRow;
		}

		public virtual TableStyle getLastRow()
		{
			return this.lastRow;
		}

		public virtual int getHorzBandSize()
		{
			return this.horzBandSize;
		}

		public virtual TableStyle getFirstCol()
		{
			return this.firstCol;
		}

		public virtual TableStyle getLastCol()
		{
			return this.lastCol;
		}

		public virtual int getVertBandSize()
		{
			return this.vertBandSize;
		}

		[LineNumberTable(107)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TableStyle getTableStyle(string type)
		{
			// Reads only the map, so it returns null for any type never passed to setTableStyle,
			// including a region set only through setWholeTable.
			return (TableStyle)this.styleElements.get(type);
		}

		[LineNumberTable(new byte[]
		{
			160,
			86,
			102,
			147,
			135,
			112,
			112,
			127,
			6,
			98,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			159,
			8
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			if (this == o)
			{
				return true;
			}
			// Comparing runtime types means an instance of a subclass is never equal to a plain
			// TableStyles, even with identical fields.
			if (o == null || this.GetType() != o.GetType())
			{
				return false;
			}
			TableStyles other = (TableStyles)o;
			// Each field is compared null-safely: two nulls match, a null and a non-null do not.
			// The public x and y fields are left out, just as they are in hashCode, so the two
			// methods stay consistent.
			return this.horzBandSize == other.horzBandSize
				&& this.vertBandSize == other.vertBandSize
				&& ((this.styleElements != null) ? this.styleElements.equals(other.styleElements) : other.styleElements == null)
				&& ((this.style != null) ? this.style.equals(other.style) : other.style == null)
				&& ((this.styleId != null) ? this.styleId.Equals(other.styleId) : other.styleId == null)
				&& ((this.band1Horz != null) ? this.band1Horz.equals(other.band1Horz) : other.band1Horz == null)
				&& ((this.band1Vert != null) ? this.band1Vert.equals(other.band1Vert) : other.band1Vert == null)
				&& ((this.band2Horz != null) ? this.band2Horz.equals(other.band2Horz) : other.band2Horz == null)
				&& ((this.band2Vert != null) ? this.band2Vert.equals(other.band2Vert) : other.band2Vert == null)
				&& ((this.firstCol != null) ? this.firstCol.equals(other.firstCol) : other.firstCol == null)
				&& ((this.firstRow != null) ? this.firstRow.equals(other.firstRow) : other.firstRow == null)
				&& ((this.lastCol != null) ? this.lastCol.equals(other.lastCol) : other.lastCol == null)
				&& ((this.lastRow != null) ? this.lastRow.equals(other.lastRow) : other.lastRow == null)
				&& ((this.neCell != null) ? this.neCell.equals(other.neCell) : other.neCell == null)
				&& ((this.nwCell != null) ? this.nwCell.equals(other.nwCell) : other.nwCell == null)
				&& ((this.seCell != null) ? this.seCell.equals(other.seCell) : other.seCell == null)
				&& ((this.swCell != null) ? this.swCell.equals(other.swCell) : other.swCell == null)
				&& ((this.wholeTable != null) ? this.wholeTable.equals(other.wholeTable) : other.wholeTable == null);
		}

		[LineNumberTable(new byte[]
		{
			160,
			116,
			119,
			124,
			124,
			124,
			124,
			124,
			124,
			124,
			124,
			124,
			124,
			124,
			124,
			124,
			124,
			124,
			108,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Each field is folded in with the usual multiply-by-31 pattern, with 0 for a null
			// field. Example: with all references null, horzBandSize 2 and vertBandSize 3, hash
			// stays 0 through wholeTable, becomes 0*31+2 = 2, and the result is 2*31+3 = 65.
			int hash = (this.styleElements == null) ? 0 : this.styleElements.hashCode();
			hash = hash * 31 + ((this.style == null) ? 0 : this.style.hashCode());
			hash = hash * 31 + ((this.styleId == null) ? 0 : java.lang.String.instancehelper_hashCode(this.styleId));
			hash = hash * 31 + ((this.band1Horz == null) ? 0 : this.band1Horz.hashCode());
			hash = hash * 31 + ((this.band1Vert == null) ? 0 : this.band1Vert.hashCode());
			hash = hash * 31 + ((this.band2Horz == null) ? 0 : this.band2Horz.hashCode());
			hash = hash * 31 + ((this.band2Vert == null) ? 0 : this.band2Vert.hashCode());
			hash = hash * 31 + ((this.firstCol == null) ? 0 : this.firstCol.hashCode());
			hash = hash * 31 + ((this.firstRow == null) ? 0 : this.firstRow.hashCode());
			hash = hash * 31 + ((this.lastCol == null) ? 0 : this.lastCol.hashCode());
			hash = hash * 31 + ((this.lastRow == null) ? 0 : this.lastRow.hashCode());
			hash = hash * 31 + ((this.neCell == null) ? 0 : this.neCell.hashCode());
			hash = hash * 31 + ((this.nwCell == null) ? 0 : this.nwCell.hashCode());
			hash = hash * 31 + ((this.seCell == null) ? 0 : this.seCell.hashCode());
			hash = hash * 31 + ((this.swCell == null) ? 0 : this.swCell.hashCode());
			hash = hash * 31 + ((this.wholeTable == null) ? 0 : this.wholeTable.hashCode());
			hash = hash * 31 + this.horzBandSize;
			return hash * 31 + this.vertBandSize;
		}

		[LineNumberTable(new byte[]
		{
			8,
			104,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TableStyles()
		{
			// The deserializing constructor does not run this line, so after deserialization the
			// map holds only what readObject restores.
			this.styleElements = new java.util.HashMap();
		}

		[Signature("()Ljava/util/Map<Ljava/lang/String;Lnet/obteren/document/TableStyle;>;")]
		public virtual java.util.Map getStyleElements()
		{
			// Returns the live map rather than a copy; entries put through it change what
			// getTableStyle returns, but they never update the region fields.
			return this.styleElements;
		}

		[LineNumberTable(new byte[]
		{
			21,
			122,
			108,
			122,
			108,
			122,
			108,
			122,
			108,
			122,
			108,
			122,
			108,
			122,
			108,
			122,
			108,
			122,
			108,
			122,
			105,
			122,
			105,
			122,
			105,
			109,
			135,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setTableStyle(string type, TableStyle style)
		{
			// Each test checks the canonical name first and then its alias, for example
			// "band1Horz" or "firstRowStripe", and the first match wins. A type that matches
			// nothing sets no field but still reaches the map insert at the end.
			if (java.lang.String.instancehelper_equals("band1Horz", type) || java.lang.String.instancehelper_equals("firstRowStripe", type))
			{
				this.band1Horz = style;
			}
			else
			{
				if (!java.lang.String.instancehelper_equals("band2Horz", type) && !java.lang.String.instancehelper_equals("secondRowStripe", type))
				{
					if (!java.lang.String.instancehelper_equals("band1Vert", type) && !java.lang.String.instancehelper_equals("firstColumnStripe", type))
					{
						if (!java.lang.String.instancehelper_equals("band2Vert", type) && !java.lang.String.instancehelper_equals("secondColumnStripe", type))
						{
							if (!java.lang.String.instancehelper_equals("firstCol", type) && !java.lang.String.instancehelper_equals("firstColumn", type))
							{
								if (!java.lang.String.instancehelper_equals("firstRow", type) && !java.lang.String.instancehelper_equals("headerRow", type))
								{
									if (!java.lang.String.instancehelper_equals("lastCol", type) && !java.lang.String.instancehelper_equals("lastColumn", type))
									{
										if (!java.lang.String.instancehelper_equals("lastRow", type) && !java.lang.String.instancehelper_equals("totalRow", type))
										{
											if (!java.lang.String.instancehelper_equals("neCell", type) && !java.lang.String.instancehelper_equals("lastHeaderCell", type))
											{
												if (!java.lang.String.instancehelper_equals("nwCell", type) && !java.lang.String.instancehelper_equals("firstHeaderCell", type))
												{
													if (!java.lang.String.instancehelper_equals("seCell", type) && !java.lang.String.instancehelper_equals("lastTotalCell", type))
													{
														if (java.lang.String.instancehelper_equals("swCell", type) || java.lang.String.instancehelper_equals("firstTotalCell", type))
														{
															this.swCell = style;
														}
														else if (java.lang.String.instancehelper_equals("wholeTable", type))
														{
															this.wholeTable = style;
														}
													}
													else
													{
														this.seCell = style;
													}
												}
												else
												{
													this.nwCell = style;
												}
											}
											else
											{
												this.neCell = style;
											}
										}
										else
										{
											this.lastRow = style;
										}
									}
									else
									{
										this.lastCol = style;
									}
								}
								else
								{
									this.firstRow = style;
								}
							}
							else
							{
								this.firstCol = style;
							}
						}
						else
						{
							this.band2Vert = style;
						}
					}
					else
					{
						this.band1Vert = style;
					}
				}
				else
				{
					this.band2Horz = style;
				}
			}
			// Runs for every call, matched or not, and replaces any earlier style stored under the
			// same key string.
			this.styleElements.put(type, style);
		}

		public virtual ParaStyle getStyle()
		{
			return this.style;
		}

		public virtual void setStyle(ParaStyle style)
		{
			this.style = style;
		}

		public virtual string getStyleId()
		{
			return this.styleId;
		}

		public virtual void setStyleId(string styleId)
		{
			this.styleId = styleId;
		}

		public virtual TableStyle getBand1Horz()
		{
			return this.band1Horz;
		}

		public virtual TableStyle getBand1Vert()
		{
			return this.band1Vert;
		}

		public virtual TableStyle getBand2Horz()
		{
			return this.band2Horz;
		}

		public virtual TableStyle getBand2Vert()
		{
			return this.band2Vert;
		}

		public virtual TableStyle getNeCell()
		{
			return this.neCell;
		}

		public virtual TableStyle getNwCell()
		{
			return this.nwCell;
		}

		public virtual TableStyle getSeCell()
		{
			return this.seCell;
		}

		public virtual TableStyle getSwCell()
		{
			return this.swCell;
		}

		public virtual TableStyle getWholeTable()
		{
			return this.wholeTable;
		}

		// Writes only the field, so getTableStyle("wholeTable") does not reflect this call.
		public virtual void setWholeTable(TableStyle wholeTable)
		{
			this.wholeTable = wholeTable;
		}

		public virtual void setHorzBandSize(int horzBandSize)
		{
			this.horzBandSize = horzBandSize;
		}

		public virtual void setVertBandSize(int vertBandSize)
		{
			this.vertBandSize = vertBandSize;
		}

		// Fills the public type-name constants once, before the class is first used.
		static TableStyles()
		{
			TableStyles.TYPE_FIRST_ROW = "firstRow";
			TableStyles.TYPE_FIRST_COL = "firstCol";
			TableStyles.TYPE_LAST_ROW = "lastRow";
			TableStyles.TYPE_LAST_COL = "lastCol";
			TableStyles.TYPE_BAND_1_HORZ = "band1Horz";
			TableStyles.TYPE_BAND_1_VERT = "band1Vert";
			TableStyles.TYPE_BAND_2_HORZ = "band2Horz";
			TableStyles.TYPE_BAND_2_VERT = "band2Vert";
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(TableStyles o)
		{
			return java.io.Serializable.Cast(o);
		}

		// Kept protected and virtual so subclasses can change what is written; the explicit
		// interface method below just forwards here.
		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		// Used when deserializing: readObject restores the fields from info in place of the normal
		// constructor.
		[HideFromJava]
		protected TableStyles(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
