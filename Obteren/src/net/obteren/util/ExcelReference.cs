/*
 * Converts between A1-style spreadsheet reference text and zero-based column and row indexes. The
 * text may carry a sheet name with '!', '$' markers for absolute parts, column letters and 1-based
 * row digits. A Cell holds a sheet name and two Dimension objects, each an index plus an absolute
 * flag; a Range pairs a start and end Cell. The static helpers at the end parse a formula into one
 * or two Cells, mark them absolute or relative, and render text back through Range.toExcelString.
 * Dimensions are mutable, and some constructors and getters share them by reference, so setDimen
 * on one shows through every holder.
 */
using System;
using System.Text;
using net.obteren.document;

namespace net.obteren.util
{
	public class ExcelReference : java.lang.Object
	{
		public class Cell : java.lang.Object
		{
			/// <summary>
			/// Stays null unless the parsed text had a '!' or setSheetName was called;
			/// toExcelString writes no prefix when it is null or empty.
			/// </summary>
			private string sheetName;

			/// <summary>
			/// Column index, zero-based; Y below is the zero-based row.
			/// </summary>
			private Dimension X;

			private Dimension Y;

			public virtual string getSheetName()
			{
				return sheetName;
			}

			/// <summary>
			/// Column letters accumulate in base 26 with A=1, then one is subtracted. For example,
			/// "Sheet1!$AB$3" gives sheet "Sheet1", X = (1*26+2)-1 = 27 absolute, and Y = 3-1 = 2
			/// absolute. A missing letter or digit part leaves -1, which Dimension treats as
			/// undefined. A non-numeric row part makes Integer.parseInt throw
			/// NumberFormatException.
			/// </summary>
			public Cell(string reference)
			{
				int pos = reference.IndexOf('!');
				if (pos == -1)
				{
					pos = 0;
				}
				else
				{
					sheetName = reference.Substring(0, pos);
					pos++;
				}
				int column = 0;
				bool xAbsolute = pos < reference.Length && reference[pos] == '$';
				if (xAbsolute)
				{
					pos++;
				}
				while (pos < reference.Length && java.lang.Character.isLetter(reference[pos]))
				{
					// 65 is 'A', so 'A' maps to 1 and 'Z' to 26.
					column = column * 26 + (java.lang.Character.toUpperCase(reference[pos]) - 65 + 1);
					pos++;
				}
				X = new Dimension(column - 1, xAbsolute);
				bool yAbsolute = pos < reference.Length && reference[pos] == '$';
				if (yAbsolute)
				{
					pos++;
				}
				int dimension = (pos < reference.Length ? java.lang.Integer.parseInt(reference.Substring(pos).Trim()) : 0) - 1;
				Y = new Dimension(dimension, yAbsolute);
			}

			public virtual Dimension getY()
			{
				return Y;
			}

			public virtual Dimension getX()
			{
				return X;
			}

			/// <summary>
			/// Bijective base 26, the inverse of the letter loop in the constructor: 27 gives
			/// 27%26=1 -&gt; 'B', then 27/26-1=0 gives 'A', so the result is "AB". The -1 after
			/// each division is what makes "Z" followed by "AA" come out right. Index -1 yields an
			/// empty string.
			/// </summary>
			public static string createRefCol(long index)
			{
				StringBuilder stringBuilder = new StringBuilder();
				while (index >= 0L)
				{
					char c = (char)(65L + index % 26L);
					stringBuilder.Insert(0, c);
					index = index / 26L - 1L;
				}
				return stringBuilder.ToString();
			}

			public Cell(int x, int y)
			{
				X = new Dimension(x);
				Y = new Dimension(y);
			}

			[Obsolete]
			public static string createRef(PointInt pt)
			{
				return createRef(pt.getX(), pt.getY());
			}

			/// <summary>
			/// The row is written 1-based. When the row is undefined (-1), both the row and its '$'
			/// are left out, so a whole-column reference comes back as just letters.
			/// </summary>
			public virtual string toExcelString()
			{
				StringBuilder stringBuffer = new StringBuilder();
				if (sheetName != null && sheetName.Length > 0)
				{
					stringBuffer.Append(sheetName).Append('!');
				}
				if (X.isAbsolute())
				{
					stringBuffer.Append('$');
				}
				stringBuffer.Append(createRefCol(X.getDimen()));
				if (Y.isAbsolute() && !Y.isUndefined())
				{
					stringBuffer.Append('$');
				}
				if (!Y.isUndefined())
				{
					stringBuffer.Append(Y.getDimen() + 1);
				}
				return stringBuffer.ToString();
			}

			[Obsolete]
			public static string createRef(int x, int y)
			{
				// Writes no sheet name and no '$' markers.
				return new StringBuilder().Append(createRefCol(x)).Append(y + 1).ToString();
			}

			/// <summary>
			/// Scans right to left, so digitStart ends on the leftmost digit. Unlike getPoint, both
			/// results are 1-based: "B3" gives (2, 3).
			/// </summary>
			[Obsolete]
			public static PointInt ConvertToCellPosition(string CellPosition)
			{
				CellPosition = CellPosition.ToUpper();
				int digitStart = 0;
				int column = 0;
				int multiplier = 1;
				int pos = CellPosition.Length - 1;
				while (pos >= 0)
				{
					int ch = CellPosition[pos];
					if (java.lang.Character.isDigit((char)ch))
					{
						digitStart = pos;
					}
					else if (java.lang.Character.isLetter((char)ch))
					{
						column += (ch - 65 + 1) * multiplier;
						multiplier *= 26;
					}
					pos--;
				}
				int row = java.lang.Integer.parseInt(CellPosition.Substring(digitStart));
				return new PointInt(column, row);
			}

			public virtual PointInt getPoint()
			{
				return new PointInt(X.getDimen(), Y.getDimen());
			}

			public virtual bool isAnyAbsolute()
			{
				return X.isAbsolute() || Y.isAbsolute();
			}

			public virtual bool isXAbsolute()
			{
				return X.isAbsolute();
			}

			public virtual bool isYAbsolute()
			{
				return Y.isAbsolute();
			}

			public virtual void setDimens(int x, int y)
			{
				X.setDimen(x);
				Y.setDimen(y);
			}

			/// <summary>
			/// Returns the same instance when both parts are already absolute. Otherwise it returns
			/// a copy, so the receiver is never changed.
			/// </summary>
			public virtual Cell absolute()
			{
				if (isAllAbsolute())
				{
					return this;
				}
				Cell cell = new Cell(this);
				cell.X.absolute = true;
				cell.Y.absolute = true;
				return cell;
			}

			/// <summary>
			/// Stores the given Dimension objects without copying them, unlike Cell(Cell).
			/// </summary>
			public Cell(string sheetName, Dimension x, Dimension y)
			{
				this.sheetName = sheetName;
				X = x;
				Y = y;
			}

			public Cell(Cell src)
			{
				sheetName = src.sheetName;
				X = new Dimension(src.X);
				Y = new Dimension(src.Y);
			}

			public Cell(Dimension x, Dimension y)
			{
				X = x;
				Y = y;
			}

			public virtual bool isAllAbsolute()
			{
				return X.isAbsolute() && Y.isAbsolute();
			}

			public Cell(PointInt pt)
			{
				X = new Dimension(pt.getX());
				Y = new Dimension(pt.getY());
			}

			/// <summary>
			/// The copy keeps the sheet name and the absolute flags, and replaces only the two
			/// indexes.
			/// </summary>
			public virtual Cell factory(int x, int y)
			{
				Cell cell = new Cell(this);
				cell.getX().setDimen(x);
				cell.getY().setDimen(y);
				return cell;
			}

			/// <summary>
			/// Unlike the string constructor, it takes no sheet name. It returns null when no row
			/// part follows the letters or when that part is not an integer, so "C" gives null and
			/// "$C$5" gives (2 abs, 4 abs).
			/// </summary>
			public static Cell parse(string reference)
			{
				int pos = 0;
				int column = 0;
				bool xAbsolute = reference.StartsWith("$", StringComparison.Ordinal);
				if (xAbsolute)
				{
					pos++;
				}
				while (pos < reference.Length && java.lang.Character.isLetter(reference[pos]))
				{
					column = column * 26 + (java.lang.Character.toUpperCase(reference[pos]) - 65 + 1);
					pos++;
				}
				if (pos >= reference.Length)
				{
					return null;
				}
				try
				{
					bool yAbsolute = reference[pos] == '$';
					if (yAbsolute)
					{
						pos++;
					}
					int dimension = java.lang.Integer.parseInt(reference.Substring(pos)) - 1;
					return new Cell(new Dimension(column - 1, xAbsolute), new Dimension(dimension, yAbsolute));
				}
				catch (java.lang.NumberFormatException)
				{
				}
				return null;
			}

			public virtual void setSheetName(string sheetName)
			{
				this.sheetName = sheetName;
			}

			/// <summary>
			/// The sheet name is not compared, so equal coordinates on different sheets count as
			/// equal; hashCode agrees with this.
			/// </summary>
			public override bool equals(object o)
			{
				if (this == o)
				{
					return true;
				}
				if (o == null || GetType() != o.GetType())
				{
					return false;
				}
				Cell other = (Cell)o;
				if (!X.equals(other.X))
				{
					return false;
				}
				if (!Y.equals(other.Y))
				{
					return false;
				}
				return true;
			}

			public override int hashCode()
			{
				return 31 * X.hashCode() + Y.hashCode();
			}

			public override string toString()
			{
				return toExcelString();
			}
		}

		public class Dimension : java.lang.Object
		{
			private int dimen;

			/// <summary>
			/// Internal so that Cell.absolute can set it directly on a copy.
			/// </summary>
			internal bool absolute;

			public virtual int getDimen()
			{
				return dimen;
			}

			public virtual void setDimen(int dimen)
			{
				this.dimen = dimen;
			}

			/// <summary>
			/// Shifts only relative dimensions, as when a relative reference is moved; addDimension
			/// shifts regardless of the flag.
			/// </summary>
			public virtual void addRelative(int diff)
			{
				if (!absolute)
				{
					dimen += diff;
				}
			}

			public Dimension(int dimen, bool isAbsolute)
			{
				this.dimen = dimen;
				absolute = isAbsolute;
			}

			public Dimension(Dimension src)
			{
				dimen = src.dimen;
				absolute = src.absolute;
			}

			public override bool equals(object o)
			{
				if (this == o)
				{
					return true;
				}
				if (o == null || GetType() != o.GetType())
				{
					return false;
				}
				Dimension other = (Dimension)o;
				if (dimen != other.dimen)
				{
					return false;
				}
				if (absolute != other.absolute)
				{
					return false;
				}
				return true;
			}

			public override int hashCode()
			{
				return 31 * dimen + (absolute ? 1 : 0);
			}

			internal Dimension(int dimen)
			{
				this.dimen = dimen;
				absolute = false;
			}

			public virtual bool isAbsolute()
			{
				return absolute;
			}

			public virtual void addDimension(int diff)
			{
				dimen += diff;
			}

			public virtual bool isUndefined()
			{
				// -1 is what the parsers produce for an empty column or row part.
				return dimen == -1;
			}
		}

		public class Range : java.lang.Object
		{
			private Cell start;

			private Cell end;

			/// <summary>
			/// Splits at the first ':' and parses each half with the Cell string constructor. The
			/// text must contain ':', otherwise Substring(0, -1) throws; parseFormula checks for
			/// this first. An end half without '!' gets a null sheet name.
			/// </summary>
			public Range(string refPair)
			{
				int pos = refPair.IndexOf(':');
				start = new Cell(refPair.Substring(0, pos));
				end = new Cell(refPair.Substring(pos + 1));
			}

			public virtual Cell getStart()
			{
				return start;
			}

			public virtual Cell getEnd()
			{
				return end;
			}

			public Range(Range src)
			{
				start = new Cell(src.start);
				end = new Cell(src.end);
			}

			public override bool equals(object o)
			{
				if (this == o)
				{
					return true;
				}
				if (o == null || GetType() != o.GetType())
				{
					return false;
				}
				Range other = (Range)o;
				if (!end.equals(other.end))
				{
					return false;
				}
				if (!start.equals(other.start))
				{
					return false;
				}
				return true;
			}

			public override int hashCode()
			{
				return 31 * start.hashCode() + end.hashCode();
			}

			[Obsolete]
			public static string convert(int xStart, int yStart, int xEnd, int yEnd)
			{
				return new StringBuilder().Append(Cell.createRef(xStart, yStart)).Append(':').Append(Cell.createRef(xEnd, yEnd)).ToString();
			}

			/// <summary>
			/// Equal endpoints collapse to one cell; that check ignores sheet names. The end's
			/// sheet prefix is cut after its '!'. When there is none, IndexOf returns -1 and +1
			/// gives 0, keeping the whole text. For example, "S!A1" and "S!B2" give "S!A1:B2".
			/// </summary>
			public virtual string toExcelString()
			{
				if (start.equals(end))
				{
					return start.toExcelString();
				}
				string endText = end.toExcelString();
				return new StringBuilder().Append(start.toExcelString()).Append(":").Append(endText.Substring(endText.IndexOf('!') + 1)).ToString();
			}

			[Obsolete]
			public static string convert(Cell start, Cell end)
			{
				// Unlike toExcelString, this keeps the sheet prefix on both ends and never
				// collapses equal cells.
				return new StringBuilder().Append(start.toExcelString()).Append(":").Append(end.toExcelString()).ToString();
			}

			public Range(Cell start, Cell end)
			{
				this.start = start;
				this.end = end;
			}

			/// <summary>
			/// Undefined start parts become 0. Undefined end parts take the given counts as stored
			/// indexes, with numColumns going to X and numRows to Y.
			/// </summary>
			public virtual void setUndefinedToExtent(int numRows, int numColumns)
			{
				if (start.getX().isUndefined())
				{
					start.getX().setDimen(0);
				}
				if (start.getY().isUndefined())
				{
					start.getY().setDimen(0);
				}
				if (end.getX().isUndefined())
				{
					end.getX().setDimen(numColumns);
				}
				if (end.getY().isUndefined())
				{
					end.getY().setDimen(numRows);
				}
			}
		}

		/// <summary>
		/// The result has one Cell when the text has no ':', and two (start, end) otherwise.
		/// </summary>
		public static Cell[] parseFormula(string formula)
		{
			if (formula.IndexOf(':') == -1)
			{
				Cell cell = new Cell(formula);
				return new Cell[]
				{
					cell
				};
			}
			Range range = new Range(formula);
			return new Cell[]
			{
				range.getStart(),
				range.getEnd()
			};
		}

		/// <summary>
		/// Row and column are zero-based: ("S", 0, 1) gives "S!$B$1".
		/// </summary>
		public static string makeAbsoluteFormula(string sheetname, int row, int column)
		{
			Cell cell = new Cell(sheetname, new Dimension(column, true), new Dimension(row, true));
			return cell.toExcelString();
		}

		public static string makeAbsoluteFormula(string sheetname, int rowStart, int columnStart, int rowEnd, int columnEnd)
		{
			Cell c = new Cell(sheetname, new Dimension(columnStart, true), new Dimension(rowStart, true));
			Cell c2 = new Cell(sheetname, new Dimension(columnEnd, true), new Dimension(rowEnd, true));
			return makeFormula(c, c2);
		}

		public static string makeFormula(Cell c1, Cell c2)
		{
			return new Range(c1, c2).toExcelString();
		}

		/// <summary>
		/// The cells are rebuilt through Cell parsing, so text outside a single reference or range
		/// is not kept.
		/// </summary>
		public static string makeAbsolute(string formula)
		{
			Cell[] array = parseFormula(formula);
			if (array.Length == 1)
			{
				return array[0].absolute().toExcelString();
			}
			return makeFormula(array[0].absolute(), array[1].absolute());
		}

		/// <summary>
		/// Strips every '$' in the text, including any inside a sheet name, without parsing.
		/// </summary>
		public static string makeRelative(string formula)
		{
			return formula.Replace("$", "");
		}

		public static string makeRelativeFormula(string sheetname, int row, int column)
		{
			Cell cell = new Cell(sheetname, new Dimension(column, false), new Dimension(row, false));
			return cell.toExcelString();
		}

		public static string makeRelativeFormula(string sheetname, int rowStart, int columnStart, int rowEnd, int columnEnd)
		{
			Cell c = new Cell(sheetname, new Dimension(columnStart, false), new Dimension(rowStart, false));
			Cell c2 = new Cell(sheetname, new Dimension(columnEnd, false), new Dimension(rowEnd, false));
			return makeFormula(c, c2);
		}

		public ExcelReference()
		{
		}
	}
}
