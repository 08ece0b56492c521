/*
 * Holds one table cell: a body of paragraphs and other elements, plus the cell's typed value,
 * formula, range, hyperlink, layout rectangles and properties. setChartData fills the body and
 * cellType from a plain object, and getChartData and getValueAsString read it back according to
 * cellType. The tag queries walk the body and any nested element bodies. A vertical merge is
 * stored as a row count on its first cell, a firstVertMerge pointer on each cell below it, and a
 * lastVertMerged flag on the bottom cell; unVerticallyMerge and adjustVertMergeBelow rewrite those
 * fields across the table's rows. Copies share the source's conditional-formatting rule list and
 * can register themselves with each rule.
 */
using System.ComponentModel;
using java.lang;
using java.text;
using java.time.format;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.excel;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.datetime;
using Range = net.obteren.util.ExcelReference.Range;
using net.obteren.xmlreport.layout;
using org.apache.commons.lang3;
using ArrayUtils = org.apache.commons.lang3.ArrayUtils;

namespace net.obteren.document.element.table
{
	[System.Serializable]
	public partial class ElementCell : Element, IElementPageBreak, ICachePropParent
	{
		/// <summary>Class initialisation (the IKVM static-init hook callers trigger).</summary>
		public static void __clinit()
		{
		}

		/// <summary>
		/// Child elements of the cell; the ListBody is created with this cell as its owner.
		/// </summary>
		internal global::net.obteren.document.ListBody body;
		/// <summary>
		/// Codes written in this file are 0 (text built in the body), 1 (Number), 5 (null) and 6
		/// (Date or IxriZa); getChartData also handles 2, 3 and 4, and isTrimmable also checks 7.
		/// </summary>
		internal byte cellType;
		/// <summary>
		/// Stays -1 until setColumnIndex is called.
		/// </summary>
		internal int columnIndex;
		internal global::net.obteren.document.RectangleInt crop;
		internal bool firstCell;
		internal string formula;
		internal global::net.obteren.document.Hyperlink hyperlink;
		internal bool lastCell;
		internal bool lastVertMerged;
		/// <summary>
		/// Column span, 1 for an unmerged cell; getEndColumnIndex adds it to columnIndex.
		/// </summary>
		internal short numHorzMerge;
		/// <summary>
		/// Number of rows in the merge when this cell starts a vertical merge, 0 otherwise;
		/// isFirstVertMerged only tests for a value above 0.
		/// </summary>
		internal short numVertMerge;
		internal global::net.obteren.document.element.table.ElementCellProps props;
		internal global::net.obteren.util.ExcelReference.Range range;
		internal global::net.obteren.document.RectangleInt rect;
		internal global::net.obteren.document.PointInt sourceCell;
		internal global::net.obteren.env.xml.TinyElement tcPr;
		internal global::net.obteren.env.xml.TinyElement txBody;
		internal object value;
		internal int yMaxLineOn;
		// The first cell of the vertical merge this cell continues (null when it continues none).
		internal ElementCell firstVertMerge;
		/// <summary>
		/// Set through setLastVertMergedOnPage; setNotVertMerged and setFirstVertMerged clear it,
		/// but vertMergeContinuesOnNextPage is left as it is.
		/// </summary>
		internal bool lastVertMergedOnPage;
		internal bool vertMergeContinuesOnNextPage;
		// This cell's piece on the page before and after when the cell is split across pages, and
		// the same for the vertical merge it belongs to.
		internal ElementCell previousPage;
		internal ElementCell nextPage;
		internal ElementCell vertMergePrevPage;
		internal ElementCell vertMergeNextPage;
		internal bool containsTags;
		/// <summary>
		/// Set by saveCacheValues and carried over by assign.
		/// </summary>
		internal bool cacheValuesSaved;
		internal bool forceDelete;
		// The conditional-formatting rules (ConditionalFormattingRule) this cell is in.
		internal List cfRules;
		/// <summary>
		/// Only set through setIsConditionalFormatApplied; the copy constructor resets it to false
		/// and assign does not copy it.
		/// </summary>
		internal bool isConditionalFormatApplied;
		// Data a caller attaches to the cell.
		internal object data;

		// The shared formatters for numeric and date values, and the class logger.
		private static NumberFormat fmtNumber;
		private static DateFormat fmtDate;
		private static Logger log;

		public virtual int getColumnIndex()
		{
			return columnIndex;
		}

		public virtual ListBody getBody()
		{
			return body;
		}

		/// <summary>
		/// Builds a default cell first, so body and props exist before setChartData fills the body.
		/// </summary>
		public ElementCell(object value) : this()
		{
			setChartData(value);
		}

		/// <summary>
		/// Replaces whatever the cell held: the body is cleared first, so calling this again leaves
		/// no earlier content behind. Null gives type 5 with an empty body. Number gives type 1.
		/// Date and IxriZa both give type 6 and keep the object as the value. Anything
		/// else becomes type 0 text, built as one paragraph holding an ElementChar followed by the
		/// value's ToString().
		/// </summary>
		public virtual void setChartData(object value)
		{
			body.clear();
			if (value == null)
			{
				cellType = 5;
			}
			else
			{
				if (value is Number)
				{
					cellType = 1;
					setValue(value);
				}
				else
				{
					if (value is Date)
					{
						cellType = 6;
						setValue(value);
					}
					else
					{
						if (value is IxriZa)
						{
							cellType = 6;
							setValue(value);
						}
						else
						{
							cellType = 0;
							ElementPara para = new ElementPara();
							body.add(para);
							// The ElementChar comes first so the paragraph has the char-then-text
							// shape that getElementText and _isJustText look for.
							para.getElementBody().add(new ElementChar());
							para.getElementBody().add(new ElementText(value.ToString()));
						}
					}
				}
			}
		}

		/// <summary>
		/// Dispatches on the runtime type of value, not on cellType, so a value set directly
		/// through setValue is formatted by its own type.
		/// </summary>
		public virtual string getValueAsString()
		{
			if (value == null)
			{
				return null;
			}
			if (value is Number)
			{
				// The pattern has no grouping separator and up to fifteen fraction digits, so 2.50
				// gives "2.5" and 1234.5 gives "1234.5".
				string res = fmtNumber.format(((Number)value).doubleValue());
				// Falls back to "0" in case the pattern gives no digits at all.
				if (res.Length == 0)
				{
					res = "0";
				}
				return res;
			}
			if (value is Date)
			{
				// Uses the shared default-locale date instance created in the static constructor.
				return fmtDate.format((Date)value);
			}
			if (value is IxriZa)
			{
				return ((IxriZa)value).toLocalizedString(FormatStyle.SHORT);
			}
			else
			{
				return value.ToString();
			}
		}

		public virtual ListIterator iterator()
		{
			ListIterator result = body.listIterator();
			return result;
		}

		public virtual byte getCellType()
		{
			return unchecked(cellType);
		}

		public virtual ElementCellProps getProps()
		{
			return props;
		}

		/// <summary>
		/// Concatenates only ElementText that sits directly inside top-level paragraphs; text
		/// inside nested bodies such as tables is skipped, and an empty body gives "".
		/// </summary>
		public virtual string getText()
		{
			StringBuilder buf = new StringBuilder();
			Iterator it = body.iterator();
			while (it.hasNext())
			{
				Element elem = (Element)it.next();
				if (!(elem is ElementPara))
				{
					continue;
				}
				Iterator pit = ((ElementPara)elem).getElementBody().iterator();
				while (pit.hasNext())
				{
					Element pelem = (Element)pit.next();
					if (pelem is ElementText)
					{
						buf.append(((ElementText)pelem).getText());
					}
				}
			}
			return buf.toString();
		}

		public virtual ElementCell getVertMergeParent()
		{
			return firstVertMerge;
		}

		public virtual int getNumVertMerged()
		{
			return numVertMerge;
		}

		public virtual bool isLastVertMerged()
		{
			return lastVertMerged;
		}

		public virtual ElementCell getVertMergePrevPage()
		{
			return vertMergePrevPage;
		}

		public virtual ElementCell getVertMergeNextPage()
		{
			return vertMergeNextPage;
		}

		public virtual bool isFirstVertMerged()
		{
			return numVertMerge > 0;
		}

		/// <summary>
		/// True for any part of a vertical merge: the first cell, a cell in the middle or the
		/// bottom cell.
		/// </summary>
		public virtual bool isVertMerged()
		{
			return isFirstVertMerged() || isChildVertMerged() || isLastVertMerged();
		}

		public virtual int getNumHorzMerge()
		{
			return numHorzMerge;
		}

		/// <summary>
		/// Forwards with applyConditionalFormatting true, so the copy is added to each of the
		/// source's conditional-formatting rules.
		/// </summary>
		public virtual ElementCell duplicate(int copyProps, int copyBody)
		{
			return duplicate(copyProps, copyBody, true);
		}

		public virtual bool isChildVertMerged()
		{
			return firstVertMerge != null;
		}

		public virtual void setVertMergeParent(ElementCell parent)
		{
			firstVertMerge = parent;
		}

		public virtual PointInt getSourceCell()
		{
			return sourceCell;
		}

		public virtual RectangleInt getRect()
		{
			return rect;
		}

		/// <summary>
		/// Casts the parent, so this throws when the cell is attached to something other than an
		/// ElementRow.
		/// </summary>
		public virtual ElementRow getRow()
		{
			return (ElementRow)getParent();
		}

		public virtual bool getIsConditionalFormatApplied()
		{
			return isConditionalFormatApplied;
		}

		/// <summary>
		/// The list can be the same object held by copies made through assign, so a rule added here
		/// shows up for every cell that shares that list.
		/// </summary>
		public virtual void addCfRule(ConditionalFormattingRule cfRule)
		{
			cfRules.add(cfRule);
		}

		/// <summary>
		/// Defaults describe an empty, unmerged, single-column text cell whose column is not yet
		/// known.
		/// </summary>
		public ElementCell()
		{
			isConditionalFormatApplied = false;
			cfRules = new ArrayList();
			props = new ElementCellProps(this);
			crop = null;
			body = new ListBody(this);
			yMaxLineOn = 0;
			numVertMerge = 0;
			firstVertMerge = null;
			lastVertMerged = false;
			numHorzMerge = 1;
			columnIndex = -1;
			firstCell = (lastCell = false);
			containsTags = false;
			rect = null;
			cellType = 0;
			formula = null;
			range = null;
			value = null;
			tcPr = null;
			txBody = null;
			hyperlink = null;
			sourceCell = null;
			cacheValuesSaved = false;
		}

		protected ElementCell(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// A copy that registers with src's conditional-formatting rules.
		/// </summary>
		public ElementCell(ElementCell src, bool copyBody, bool copyProps) : this(src, copyBody, copyProps, true)
		{
		}

		/// <summary>
		/// assign builds the props and copies every field; when copyBody is false the body is a new
		/// empty ListBody sized to the source's body.
		/// </summary>
		public ElementCell(ElementCell src, bool copyBody, bool copyProps, bool applyConditionalFormatting) : base(src)
		{
			isConditionalFormatApplied = false;
			cfRules = new ArrayList();
			assign(src, copyBody, copyProps, applyConditionalFormatting);
			if (!copyBody)
			{
				body = new ListBody(src.getBody().size(), this);
			}
		}

		public virtual void assign(ElementCell src, bool copyBody, bool copyProps, bool applyConditionalFormatting)
		{
			// When copyProps is true and props already exist, the existing object is updated in
			// place; in every other case a new ElementCellProps copied from src.props replaces it.
			if (copyProps)
			{
				if (props == null)
				{
					props = new ElementCellProps(this, src.props);
				}
				else
				{
					props.assign(src.props);
				}
			}
			else
			{
				props = new ElementCellProps(this, src.props);
			}
			// crop and rect get their own RectangleInt copies, so later layout changes to one cell
			// do not move the other.
			if (src.crop == null)
			{
				crop = null;
			}
			else
			{
				crop = new RectangleInt(src.crop);
			}
			yMaxLineOn = src.yMaxLineOn;
			numVertMerge = src.numVertMerge;
			firstVertMerge = src.firstVertMerge;
			numHorzMerge = src.numHorzMerge;
			columnIndex = src.columnIndex;
			lastVertMerged = src.lastVertMerged;
			firstCell = src.firstCell;
			lastCell = src.lastCell;
			containsTags = src.containsTags;
			if (src.rect == null)
			{
				rect = null;
			}
			else
			{
				rect = new RectangleInt(src.rect);
			}
			cellType = src.cellType;
			formula = src.formula;
			// range is copied too, while value, tcPr, txBody, hyperlink and sourceCell below are
			// assigned by reference and shared with src.
			range = ((src.range != null) ? new Range(src.range) : null);
			value = src.value;
			tcPr = src.tcPr;
			txBody = src.txBody;
			hyperlink = src.hyperlink;
			sourceCell = src.sourceCell;
			cacheValuesSaved = src.cacheValuesSaved;
			// The list reference itself is shared; registering the cell with each rule happens
			// only when applyConditionalFormatting is set.
			cfRules = src.cfRules;
			if (applyConditionalFormatting)
			{
				assignCfRules(src);
			}
			if (copyBody)
			{
				body = src.body.duplicate(this);
			}
			// Clears the props' calculated values so they are worked out again for this cell
			// rather than reused from src.
			clearCache();
		}

		/// <summary>
		/// The constructor already copies src.props; copyProps 0 replaces that with fresh default
		/// props, 1 and 3 with a new copy, and any other value keeps the constructor's copy.
		/// </summary>
		public virtual ElementCell duplicate(int copyProps, int copyBody, bool applyConditionalFormatting)
		{
			ElementCell ret = new ElementCell(this, false, false, applyConditionalFormatting);
			switch (copyProps)
			{
			case 0:
				ret.props = new ElementCellProps(ret);
				break;
			case 1:
				ret.props = new ElementCellProps(ret, props);
				break;
			case 3:
				ret.props = new ElementCellProps(ret, props);
				break;
			}
			// Element.copyBody decides from the copyBody mode how much of the body the copy gets.
			ret.body = Element.copyBody(ret, body, copyBody);
			return ret;
		}

		public virtual void setValue(object value)
		{
			this.value = value;
		}

		public virtual object getValue()
		{
			return value;
		}

		public virtual string getFormula()
		{
			return formula;
		}

		/// <summary>
		/// Takes src's rule list by reference and adds this cell to each rule in it.
		/// </summary>
		public virtual void assignCfRules(ElementCell src)
		{
			cfRules = src.cfRules;
			Iterator it = cfRules.iterator();
			while (it.hasNext())
			{
				ConditionalFormattingRule cfRule = (ConditionalFormattingRule)it.next();
				cfRule.addCell(this);
			}
		}

		public override void clearCache()
		{
			props.clearCache();
		}

		public virtual void addBody(Element elem)
		{
			// A cell body may not hold rows or cells directly.
			AssertException._assert(elem.getType() != TYPE_ROW && elem.getType() != TYPE_CELL);
			body.add(elem);
		}

		/// <summary>
		/// True only when the body is a single paragraph holding a lone text element, or an
		/// ElementChar followed by text (optionally followed by another char); with
		/// inclEmptyElemChar the leading char must also report isNull().
		/// </summary>
		private bool _isJustText(bool inclEmptyElemChar)
		{
			if (body.size() != 1 || !(body.getFirst() is ElementPara))
			{
				return false;
			}
			ListBody pbody = ((ElementPara)body.getFirst()).getElementBody();
			switch (pbody.size())
			{
			case 0:
				return false;
			case 1:
				if (pbody.getFirst().getType() == TYPE_TEXT)
				{
					return true;
				}
				return false;
			case 2:
				if (pbody.getFirst().getType() != TYPE_CHAR || ((Element)pbody.get(1)).getType() != TYPE_TEXT)
				{
					return false;
				}
				if (inclEmptyElemChar && !((ElementChar)pbody.getFirst()).isNull())
				{
					return false;
				}
				return true;
			case 3:
				if (pbody.getFirst().getType() != TYPE_CHAR || ((Element)pbody.get(1)).getType() != TYPE_TEXT || ((Element)pbody.get(2)).getType() != TYPE_CHAR)
				{
					return false;
				}
				pbody.remove(2);
				if (inclEmptyElemChar && !((ElementChar)pbody.getFirst()).isNull())
				{
					return false;
				}
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Returns the paragraph only when the body is exactly one paragraph; an empty body, any
		/// non-paragraph element or a second paragraph gives null.
		/// </summary>
		private ElementPara getOnlyPara()
		{
			ElementPara ep = null;
			Iterator it = body.iterator();
			while (it.hasNext())
			{
				Element elem = (Element)it.next();
				if (!(elem is ElementPara))
				{
					TRAP.trap();
					return null;
				}
				if (ep != null)
				{
					TRAP.trap();
					return null;
				}
				ep = (ElementPara)elem;
			}
			return ep;
		}

		/// <summary>
		/// Clears only this cell's merge fields; other cells that point to it are not touched.
		/// </summary>
		public virtual void setNotVertMerged()
		{
			numVertMerge = 0;
			firstVertMerge = null;
			lastVertMerged = false;
			lastVertMergedOnPage = false;
		}

		/// <summary>
		/// Re-forms the part of a vertical merge that lies below a cell leaving it: rowIndex is the
		/// first row under that cell and above is how many merged rows remain from there.
		/// </summary>
		private void adjustVertMergeBelow(ElementTable tbl, int rowIndex, int above)
		{
			int index = rowIndex;
			if (above <= 0)
			{
				return;
			}
			// Read before the caller clears this cell's merge fields, which is why
			// unVerticallyMerge calls this method before setNotVertMerged.
			ElementCell parent = isFirstVertMerged() ? this : getVertMergeParent();
			// A single remaining row cannot form a merge, so its cell is simply unmerged.
			if (above == 1)
			{
				ElementRow rowAbove = tbl.getRow(index);
				for (int a = 0; a < rowAbove.getNumCells(); a++)
				{
					ElementCell acell = rowAbove.getCell(a);
					// Cells are matched to the merge by the reference id of their parent cell.
					if (acell.isChildVertMerged() && acell.getVertMergeParent().getReferenceId() == parent.getReferenceId())
					{
						acell.setNotVertMerged();
						break;
					}
				}
				return;
			}
			ElementRow row = tbl.getRow(index);
			ElementCell firstVertMerge = null;
			for (int i = 0; i < row.getNumCells(); i++)
			{
				ElementCell cell = row.getCell(i);
				// The matching cell in the first remaining row becomes the new top cell. For
				// example, with a five-row merge starting at row 2, unmerging the top cell calls
				// this with rowIndex 3 and above 4, so row 3's cell gets numVertMerge 4.
				if (cell.isChildVertMerged() && cell.getVertMergeParent().getReferenceId() == parent.getReferenceId())
				{
					firstVertMerge = cell;
					cell.firstVertMerge = null;
					cell.numVertMerge = unchecked((short)above);
					break;
				}
			}
			if (firstVertMerge == null)
			{
				throw new IllegalArgumentException("Can't find vert merge child cell");
			}
			// Points the cells in the other remaining rows (rows 4 to 6 in the example) at the new
			// top cell.
			for (int j = index + 1; j <= index + above - 1; j++)
			{
				row = tbl.getRow(j);
				for (int k = 0; k < row.getNumCells(); k++)
				{
					ElementCell cell = row.getCell(k);
					if (cell.isChildVertMerged() && cell.getVertMergeParent().getReferenceId() == parent.getReferenceId())
					{
						cell.firstVertMerge = firstVertMerge;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Counts positions depth first, starting after index. For a body [A, P(x, tag)] with index
		/// 0: A gives 1, P gives 2, the recursion counts x as 3 and tag as 4, and 4 is returned; -1
		/// means the tag was not found.
		/// </summary>
		public virtual int findIndexOfTagInElementBody(IElementBody body, BaseTag tag, int index)
		{
			Iterator it = body.getElementBody().iterator();
			while (it.hasNext())
			{
				Element elem = (Element)it.next();
				index++;
				if (elem is BaseTag && elem == tag)
				{
					return index;
				}
				if (elem is IElementBody)
				{
					int res = findIndexOfTagInElementBody((IElementBody)elem, tag, index);
					if (res != -1)
					{
						return res;
					}
					// The recursion's count is not handed back, so when the tag is not found
					// inside, the outer loop skips past the nested body by adding its direct size.
					index += ((IElementBody)elem).getElementBody().size();
				}
			}
			return -1;
		}

		/// <summary>
		/// Looks only inside top-level paragraphs: each direct child is checked first, then any
		/// nested body is searched before the next child.
		/// </summary>
		public virtual BaseTag getTagOfType(int[] tagTypes)
		{
			Iterator it = body.iterator();
			while (it.hasNext())
			{
				Element elem = (Element)it.next();
				if (elem is ElementPara)
				{
					Iterator lit = ((ElementPara)elem).getElementBody().iterator();
					while (lit.hasNext())
					{
						Element sub = (Element)lit.next();
						if (sub is BaseTag && ArrayUtils.contains(tagTypes, ((BaseTag)sub).getXmlType()))
						{
							return (BaseTag)sub;
						}
						if (sub is IElementBody)
						{
							BaseTag tag = findTagOfTypeInElementBody((IElementBody)sub, tagTypes);
							if (tag != null)
							{
								return tag;
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Collects from every top-level element that has a body, in document order; an empty
		/// tagTypes array matches every tag, which getAllTags relies on.
		/// </summary>
		public virtual List getAllTagsOfType(int[] tagTypes)
		{
			ArrayList ret = new ArrayList();
			Iterator it = body.iterator();
			while (it.hasNext())
			{
				Element elem = (Element)it.next();
				if (!(elem is IElementBody))
				{
					continue;
				}
				List subs = findAllTagsOfTypeInElementBody((IElementBody)elem, tagTypes);
				if (subs != null)
				{
					ret.addAll(subs);
				}
			}
			return ret;
		}

		/// <summary>
		/// Builds the complete match list and then takes its first entry, so the whole body is
		/// walked even when the match comes early.
		/// </summary>
		public virtual BaseTag findTagOfTypeInElementBody(IElementBody body, int[] tagTypes)
		{
			return (BaseTag)findAllTagsOfTypeInElementBody(body, tagTypes).stream().findFirst().orElse(null);
		}

		public virtual List findAllTagsOfTypeInElementBody(IElementBody body, int[] tagTypes)
		{
			ArrayList ret = new ArrayList();
			Iterator it = body.getElementBody().iterator();
			while (it.hasNext())
			{
				Element elem = (Element)it.next();
				// A tag is added before the tags nested inside it, which gives pre-order.
				if (elem is BaseTag && ((tagTypes.Length == 0) || ArrayUtils.contains(tagTypes, ((BaseTag)elem).getXmlType())))
				{
					ret.add((BaseTag)elem);
				}
				if (elem is IElementBody)
				{
					List subs = findAllTagsOfTypeInElementBody((IElementBody)elem, tagTypes);
					if (subs.size() > 0)
					{
						ret.addAll(subs);
					}
				}
			}
			return ret;
		}

		public virtual void setNumHorzMerge(int num)
		{
			numHorzMerge = unchecked((short)num);
		}

		/// <summary>
		/// Two nulls count as equal, and null never equals a non-null string.
		/// </summary>
		private bool safeStringCompare(string a, string b)
		{
			if (a == null && b != null)
			{
				return false;
			}
			if (a != null && b == null)
			{
				return false;
			}
			if (a == null && b == null)
			{
				return true;
			}
			else
			{
				return a.Equals(b);
			}
		}

		/// <summary>
		/// Starts with sixteen spaces and adds fifteen more per indent level; the identity hash
		/// tells apart cells whose props print the same, and a span of 2 appears as ",hMrg:2".
		/// </summary>
		public virtual string toString(int indent)
		{
			StringBuffer buf = new StringBuffer("                ");
			int a = 0;
			while (a < indent)
			{
				buf.append("               ");
				a++;
			}
			buf.append("cell:").append(java.lang.System.identityHashCode(this)).append("{").append(props.toString()).append((numHorzMerge > 1) ? (",hMrg:" + numHorzMerge) : "")
				.append((numVertMerge > 0) ? (",VMRG_START:" + numVertMerge) : "")
				.append((firstVertMerge != null && !lastVertMerged) ? ",VMRG_MID" : "")
				.append(lastVertMerged ? ",VMRG_LAST" : "")
				.append(",body:")
				.append(body.size());
			return buf.toString();
		}

		public virtual ElementCell getNextPage()
		{
			return nextPage;
		}

		public virtual ElementCell getPreviousPage()
		{
			return previousPage;
		}

		public virtual List getCfRules()
		{
			return cfRules;
		}

		/// <summary>
		/// Types 4 and 5 give null, types 1, 3 and 6 give the stored value, 2 gives the formula, 0
		/// gives the body text, and any other code throws.
		/// </summary>
		public virtual object getChartData()
		{
			switch (cellType)
			{
			case 4:
			case 5:
				return null;
			case 1:
			case 3:
			case 6:
				return getValue();
			case 2:
				TRAP.trap();
				return getFormula();
			case 0:
				TRAP.trap();
				return getText();
			default:
				throw new IllegalArgumentException("Unknown cell type " + cellType);
			}
		}

		/// <summary>
		/// Copies fields and props but gives the snapshot an empty body; it keeps a reference to
		/// the same rule list but is not added to the rules.
		/// </summary>
		public virtual ElementCell snapshot()
		{
			return new ElementCell(this,
				copyBody: false,
				copyProps: false,
				applyConditionalFormatting: false);
		}

		public override int getType()
		{
			return TYPE_CELL;
		}

		/// <summary>
		/// Casts to ElementCell, so any other element type throws; null is stored as is.
		/// </summary>
		public virtual void setPreviousPage(Element previous)
		{
			previousPage = (ElementCell)previous;
		}

		public virtual void setVertMergePrevPage(ElementCell vertMergePrevPage)
		{
			this.vertMergePrevPage = vertMergePrevPage;
		}

		public virtual void setVertMergeNextPage(ElementCell vertMergeNextPage)
		{
			this.vertMergeNextPage = vertMergeNextPage;
		}

		public virtual void setNextPage(Element next)
		{
			nextPage = (ElementCell)next;
		}

		/// <summary>
		/// Only types 5 and 7 count as trimmable.
		/// </summary>
		public virtual bool isTrimmable()
		{
			return cellType == 5 || cellType == 7;
		}

		public virtual void assign(ElementCell src, bool copyBody, bool copyProps)
		{
			assign(src, copyBody, copyProps, true);
		}

		public virtual void setTxBody(TinyElement txBody)
		{
			this.txBody = txBody;
		}

		public virtual TinyElement getTxBody()
		{
			return txBody;
		}

		public virtual void setTcPr(TinyElement tcPr)
		{
			this.tcPr = tcPr;
		}

		public virtual TinyElement getTcPr()
		{
			return tcPr;
		}

		public virtual void setProps(ElementCellProps _props)
		{
			props = _props;
		}

		public virtual RectangleInt getCrop()
		{
			return crop;
		}

		public virtual void setCrop(RectangleInt crop)
		{
			this.crop = crop;
		}

		public virtual void setNumVertMerged(int num)
		{
			numVertMerge = unchecked((short)num);
		}

		public virtual void setLastVertMerged(bool merge)
		{
			lastVertMerged = merge;
		}

		public virtual void setLastVertMergedOnPage(bool lastOnPage)
		{
			lastVertMergedOnPage = lastOnPage;
		}

		public virtual bool isLastVertMergedOnPage()
		{
			return lastVertMergedOnPage;
		}

		public virtual void setVertMergeContinuesOnNextPage(bool continues)
		{
			vertMergeContinuesOnNextPage = continues;
		}

		public virtual bool isVertMergeContinuesOnNextPage()
		{
			return vertMergeContinuesOnNextPage;
		}

		public virtual bool isHorzMerged()
		{
			return numHorzMerge > 1;
		}

		/// <summary>
		/// Marks a one-row merge start; unVerticallyMerge unmerges a first cell whose count falls
		/// to 1 or below.
		/// </summary>
		public virtual void setFirstVertMerged()
		{
			numVertMerge = 1;
			firstVertMerge = null;
			lastVertMerged = false;
			lastVertMergedOnPage = false;
		}

		public virtual bool isFirstCell()
		{
			return firstCell;
		}

		public virtual void setFirstCell(bool firstCell)
		{
			this.firstCell = firstCell;
		}

		public virtual bool isLastCell()
		{
			return lastCell;
		}

		public virtual void setLastCell(bool lastCell)
		{
			this.lastCell = lastCell;
		}

		public virtual bool isContainsTags()
		{
			return containsTags;
		}

		public virtual void setContainsTags(bool containsTags)
		{
			this.containsTags = containsTags;
		}

		public virtual int getyMaxLineOn()
		{
			return yMaxLineOn;
		}

		public virtual void setyMaxLineOn(int yMaxLineOn)
		{
			this.yMaxLineOn = yMaxLineOn;
		}

		/// <summary>
		/// For example, column 3 with a span of 2 ends at column 4.
		/// </summary>
		public virtual int getEndColumnIndex()
		{
			return columnIndex + numHorzMerge - 1;
		}

		public virtual void setColumnIndex(int columnIndex)
		{
			this.columnIndex = columnIndex;
		}

		/// <summary>
		/// An empty body always counts as empty; with blankIsEmpty, a body holding a single
		/// paragraph that reports isEmpty also counts.
		/// </summary>
		public virtual bool isEmpty(bool blankIsEmpty)
		{
			if (body.size() == 0)
			{
				return true;
			}
			if (!blankIsEmpty)
			{
				return false;
			}
			if (body.size() > 1)
			{
				return false;
			}
			if (!(body.getFirst() is ElementPara))
			{
				return false;
			}
			return ((ElementPara)body.getFirst()).isEmpty();
		}

		/// <summary>
		/// Searches backwards for the nearest element that has its own body and returns that body;
		/// if there is none, it appends a paragraph that starts with an ElementChar, the same shape
		/// setChartData builds.
		/// </summary>
		public virtual ListBody getOrCreateEndBody()
		{
			ListIterator lit = getBody().listIterator(getBody().size());
			while (lit.hasPrevious())
			{
				Element elem = (Element)lit.previous();
				if (elem is IElementBody)
				{
					return ((IElementBody)elem).getElementBody();
				}
				TRAP.trap();
			}
			ElementPara p = new ElementPara();
			addBody(p);
			p.getElementBody().add(new ElementChar());
			return p.getElementBody();
		}

		public virtual bool isJustText()
		{
			return _isJustText(inclEmptyElemChar: false);
		}

		public virtual bool isUnformattedText()
		{
			return _isJustText(inclEmptyElemChar: true);
		}

		/// <summary>
		/// True when text or a tag that is not an end tag comes before elem, looking only one level
		/// into top-level bodies; if elem is never reached, a warning is logged and false is
		/// returned.
		/// </summary>
		public virtual bool hasContentBeforeElem(Element elem)
		{
			Iterator it = body.iterator();
			while (it.hasNext())
			{
				Element tmp = (Element)it.next();
				if (tmp == elem)
				{
					return false;
				}
				if (!(tmp is IElementBody))
				{
					continue;
				}
				Iterator lit = ((IElementBody)tmp).getElementBody().iterator();
				while (lit.hasNext())
				{
					Element ltmp = (Element)lit.next();
					if (ltmp == elem)
					{
						return false;
					}
					if (ltmp is ElementText)
					{
						return true;
					}
					if (ltmp is BaseTag && !BaseTag.isEndTag((BaseTag)ltmp))
					{
						return true;
					}
				}
			}
			log.warn("Element not found in cell body: " + elem);
			return false;
		}

		/// <summary>
		/// Matches only the single-paragraph, char-then-text shape that setChartData builds for
		/// plain values.
		/// </summary>
		public virtual ElementText getElementText()
		{
			if (body.size() != 1)
			{
				return null;
			}
			ElementPara p = (ElementPara)body.getFirst();
			if (p.getElementBody().size() != 2)
			{
				return null;
			}
			if (!(p.getElementBody().getFirst() is ElementChar))
			{
				return null;
			}
			Element elem = (Element)p.getElementBody().get(1);
			if (!(elem is ElementText))
			{
				return null;
			}
			return (ElementText)elem;
		}

		public override void stripSoftElements()
		{
			body.stripSoftElements();
		}

		/// <summary>
		/// Stores its own copy of rect, unlike setCrop, which keeps the caller's object.
		/// </summary>
		public virtual void setRect(RectangleInt rect)
		{
			if (rect == null)
			{
				this.rect = null;
				return;
			}
			this.rect = new RectangleInt(rect);
		}

		public virtual Element getBodyLast()
		{
			if (body.size() == 0)
			{
				return null;
			}
			return (Element)body.get(body.size() - 1);
		}

		public virtual Element getBodyFirst()
		{
			if (body.size() == 0)
			{
				return null;
			}
			return (Element)body.get(0);
		}

		public virtual Element removeBodyLast()
		{
			return body.remove(body.size() - 1);
		}

		/// <summary>
		/// Appends to the last paragraph in the body; when there is none, the assertion is raised
		/// and nothing is added.
		/// </summary>
		public virtual void addToLastPara(Collection list)
		{
			ListIterator lit = body.listIterator(body.size());
			while (lit.hasPrevious())
			{
				Element elem = (Element)lit.previous();
				if (elem is ElementPara)
				{
					((ElementPara)elem).getElementBody().addAll(list);
					return;
				}
			}
			AssertException._assert(false);
		}

		public virtual void addToLastPara(Element e)
		{
			ListIterator lit = body.listIterator(body.size());
			while (lit.hasPrevious())
			{
				Element elem = (Element)lit.previous();
				if (elem is ElementPara)
				{
					((ElementPara)elem).getElementBody().add(e);
					return;
				}
			}
			AssertException._assert(false);
		}

		public virtual void resetBody()
		{
			body.clear();
		}

		/// <summary>
		/// Zeroes the existing rectangles in place instead of dropping them, so getRect still
		/// returns an object afterwards.
		/// </summary>
		public override void resetLayout()
		{
			base.resetLayout();
			if (rect != null)
			{
				rect.zero();
			}
			if (crop != null)
			{
				crop.zero();
			}
		}

		/// <summary>
		/// Takes the union of the children's boxes. For paragraphs at (10,20,100,30) and
		/// (10,50,80,30) the result is (10,20,100,60).
		/// </summary>
		public virtual RectangleInt getBodyRect()
		{
			int minX = int.MaxValue;
			int minY = int.MaxValue;
			int maxX = int.MinValue;
			int maxY = int.MinValue;
			ElementLine ell = null;
			DocIterator it = new DocIterator(body);
			while (it.hasNext())
			{
				Element elem = it.next();
				if (elem is ElementLine)
				{
					ell = (ElementLine)elem;
				}
				if (elem is ElementPara)
				{
					ElementPara para = (ElementPara)elem;
					RectangleInt paraRect = para.getRect();
					minX = Math.min(minX, paraRect.x);
					minY = Math.min(minY, paraRect.y);
					maxX = Math.max(maxX, paraRect.x + paraRect.width);
					maxY = Math.max(maxY, paraRect.y + paraRect.height);
				}
				else if (elem is ElementDisplay)
				{
					ElementDisplay edisp = (ElementDisplay)elem;
					minX = Math.min(minX, edisp.getXPos());
					maxX = Math.max(maxX, edisp.getXPos() + edisp.getWidth());
					if (ell != null)
					{
						// A display element's vertical extent comes from the ascent and descent of
						// the last ElementLine seen before it; before any line only its x range is
						// counted.
						minY = Math.min(minY, edisp.getYPos() - ell.getLineAscent());
						maxY = Math.max(maxY, edisp.getYPos() + ell.getDescent());
					}
				}
				else if (elem is ElementTable)
				{
					ElementTable table = (ElementTable)elem;
					minX = Math.min(minX, table.getXPos());
					minY = Math.min(minY, table.getYPos());
					// A nested table spans from its own position to the far corner of its last
					// row.
					RectangleInt lastRow = table.getLastRow().getRect();
					maxX = Math.max(maxX, lastRow.x + lastRow.width);
					maxY = Math.max(maxY, lastRow.y + lastRow.height);
				}
				else if (elem is ElementBlock)
				{
					ElementBlock block = (ElementBlock)elem;
					minX = Math.min(minX, block.getXPos());
					maxX = Math.max(maxX, block.getXPos() + block.getWidth());
					minY = Math.min(minY, block.getYPos());
					maxY = Math.max(maxY, block.getYPos() + block.getHeight());
				}
			}
			// If no child gave an x extent, the result is an empty rectangle at the origin.
			if (minX == int.MaxValue)
			{
				return new RectangleInt(0, 0, 0, 0);
			}
			return new RectangleInt(minX, minY, maxX - minX, maxY - minY);
		}

		/// <summary>
		/// Returns {minimum, maximum} content width. Nested tables add their own getMinMax, and
		/// their contents are skipped through isWithinTable.
		/// </summary>
		public virtual int[] getWidthMinMax(ITextMetricsHandler textHandler)
		{
			int[] retWidth = new int[2]
			{
				0,
				0
			};
			ElementChar runProps = null;
			int indentProp = 0;
			DocIterator it = new DocIterator(body);
			while (it.hasNext())
			{
				Element elem = it.next();
				if (elem is ElementTable)
				{
					int[] tret = ((ElementTable)elem).getMinMax();
					retWidth[0] = Math.max(retWidth[0], tret[0]);
					retWidth[1] = Math.max(retWidth[1], tret[1]);
				}
				else
				{
					if (it.isWithinTable())
					{
						continue;
					}
					if (elem is ElementChar)
					{
						// The last ElementChar seen stays in effect for later text, even text in a
						// following paragraph.
						runProps = (ElementChar)elem;
					}
					else if (elem is ElementPara)
					{
						ElementPara para = (ElementPara)elem;
						IndentProperty indent = para.getProps().getCalculatedIndent();
						// The indent is the largest of the first-line indent, the left indent and
						// 0, plus a non-negative right indent: first 200, left 100 and right 50
						// give 250.
						indentProp = Math.max(Math.max(0, indent.calculateFirst()), Math.max(0, indent.getLeft().intValue()));
						indentProp += Math.max(0, indent.getRight().intValue());
						if (runProps == null)
						{
							runProps = para.getProps().getBulletRunProps();
						}
					}
					else if (elem is ElementText)
					{
						int[] twret = textHandler.calculateWidth(runProps, ((ElementText)elem).getText());
						retWidth[0] = Math.max(retWidth[0], twret[0] + indentProp);
						retWidth[1] = Math.max(retWidth[1], twret[1] + indentProp);
					}
					else
					{
						// Pictures count toward the width only when their wrap type is not
						// TYPE_NONE, and then for both the minimum and the maximum.
						if (!(elem is ElementPict))
						{
							continue;
						}
						ElementPict epict = (ElementPict)elem;
						if (epict.getWrap().getType() == net.obteren.document.element.drawing.WrapProperty.TYPE_NONE)
						{
							continue;
						}
						retWidth[0] = Math.max(retWidth[0], epict.getWidth());
						retWidth[1] = Math.max(retWidth[1], epict.getWidth());
					}
				}
			}
			return retWidth;
		}

		public virtual void setCellType(byte cellType)
		{
			this.cellType = cellType;
		}

		public virtual void setIsConditionalFormatApplied(bool isConditionalFormatApplied)
		{
			this.isConditionalFormatApplied = isConditionalFormatApplied;
		}

		/// <summary>
		/// Requires type 2 as well as a non-empty formula string; a formula stored on a cell of
		/// another type is ignored here.
		/// </summary>
		public virtual bool hasFormula()
		{
			if (cellType != 2)
			{
				return false;
			}
			return formula != null && formula.Length > 0;
		}

		public virtual void setFormula(string formula)
		{
			this.formula = formula;
		}

		public virtual Range getRange()
		{
			return range;
		}

		public virtual void setRange(Range range)
		{
			this.range = range;
		}

		public virtual Hyperlink getHyperlink()
		{
			return hyperlink;
		}

		public virtual void setHyperlink(Hyperlink hyperlink)
		{
			this.hyperlink = hyperlink;
		}

		public virtual void setSourceCell(PointInt sourceCell)
		{
			if (sourceCell == null)
			{
				this.sourceCell = null;
				return;
			}
			this.sourceCell = new PointInt(sourceCell);
		}

		/// <summary>
		/// Decides whether this cell's border on side should be drawn rather than compareCell's
		/// border on compareSide. A neighbour with no border gives true, and a NONE or NIL border
		/// on this side gives false.
		/// </summary>
		public virtual bool isDisplayedBorder(string side, ElementCell compareCell, string compareSide)
		{
			BorderProperty compareBorderProp = compareCell.getProps().getCalculatedBorder();
			Border compareBorder = compareBorderProp.getBorder(compareSide);
			if (compareBorder.getType() == Border.NONE)
			{
				return true;
			}
			BorderProperty borderProp = getProps().getCalculatedBorder();
			Border border = borderProp.getBorder(side);
			if (border.getType() == Border.NONE || border.getType() == Border.NIL)
			{
				return false;
			}
			int thisSideExists = (getProps().getCalculatedBorder() != null && getProps().getCalculatedBorder().getBorder(side) != null) ? 1 : 0;
			int compareSideExists = (compareCell.getProps().getCalculatedBorder() != null && compareCell.getProps().getCalculatedBorder().getBorder(side) != null) ? 1 : 0;
			if (thisSideExists != compareSideExists)
			{
				return thisSideExists != 0;
			}
			// Finally the heavier border wins, using the document theme when the cell is inside a
			// Document; equal weights go to the neighbour because the test is strict.
			Document doc = (Document)getParentOfType(0);
			Theme theme = (doc != null) ? doc.getHeader().getTheme() : null;
			return border.getBorderWeight(theme, borderProp.getNumLines()) > compareBorder.getBorderWeight(theme, compareBorderProp.getNumLines());
		}

		/// <summary>
		/// Only a cell whose body is exactly one paragraph can answer true; the paragraph decides.
		/// </summary>
		public virtual bool canBeSingleLine()
		{
			ElementPara epara = getOnlyPara();
			if (epara != null && epara.canBeSingleLine())
			{
				return true;
			}
			return false;
		}

		public virtual bool isSingleLine()
		{
			ElementPara epara = getOnlyPara();
			if (epara != null && epara.isSingleLine())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Applies the same factor to the cell props and to every ElementChar at any depth of the
		/// body.
		/// </summary>
		public virtual void scaleBody(float scale)
		{
			props.setFontSizeScale(Float.valueOf(scale));
			DocIterator it = new DocIterator(body);
			while (it.hasNext())
			{
				Element inlelem = it.next();
				if (inlelem is ElementChar)
				{
					((ElementChar)inlelem).setFontSizeScale(Float.valueOf(scale));
				}
			}
		}

		public virtual ElementPara getFirstPara()
		{
			Iterator it = body.iterator();
			while (it.hasNext())
			{
				Element elem = (Element)it.next();
				if (elem is ElementPara)
				{
					return (ElementPara)elem;
				}
			}
			return null;
		}

		public virtual object getData()
		{
			return data;
		}

		public virtual void setData(object data)
		{
			this.data = data;
		}

		/// <summary>
		/// Keeps the value only for types 1 and 6, the numeric and date-like types that
		/// setChartData stores in value.
		/// </summary>
		public virtual void untouch()
		{
			if (cellType != 1 && cellType != 6)
			{
				value = null;
			}
		}

		/// <summary>
		/// Removes this cell from its vertical merge and repairs the cells that remain. The bottom
		/// cell only shrinks the top cell's count. The top cell hands the rest of the merge to the
		/// rows below it. A middle cell splits the merge in two.
		/// </summary>
		public virtual void unVerticallyMerge()
		{
			if (!isVertMerged())
			{
				return;
			}
			if (isLastVertMerged())
			{
				// With a three-row merge, removing the bottom cell leaves a count of 2; a count of
				// 1 or less unmerges the top cell as well.
				firstVertMerge.numVertMerge--;
				if (firstVertMerge.numVertMerge <= 1)
				{
					firstVertMerge.setNotVertMerged();
				}
				setNotVertMerged();
				return;
			}
			ElementRow thisRow = (ElementRow)getParent();
			ElementTable tbl = thisRow.getTable();
			int thisIndex = thisRow.getCalculatedRowIndex();
			if (isFirstVertMerged())
			{
				adjustVertMergeBelow(tbl, thisIndex + 1, numVertMerge - 1);
				setNotVertMerged();
				return;
			}
			int firstIndex = ((ElementRow)firstVertMerge.getParent()).getCalculatedRowIndex();
			// For example, with a five-row merge starting at row 2 and this cell at row 4, above
			// is 2: rows 5 and 6 form a new merge of 5 - 2 - 1 = 2, and the top cell's count
			// becomes 2.
			int above = thisIndex - firstIndex;
			adjustVertMergeBelow(tbl, thisIndex + 1, firstVertMerge.getNumVertMerged() - above - 1);
			if (above <= 1)
			{
				firstVertMerge.setNotVertMerged();
			}
			else
			{
				firstVertMerge.numVertMerge = unchecked((short)above);
			}
			setNotVertMerged();
		}

		/// <summary>
		/// Returns the tag's position in a depth-first count, or -1. For [P1(a, b), P2(tag)]: a and
		/// b count as 1 and 2, ret becomes 2 and then 3, and tag is 4.
		/// </summary>
		public virtual int getIndexOfTag(BaseTag tag)
		{
			int ret = 0;
			Iterator it = body.iterator();
			while (it.hasNext())
			{
				Element elem = (Element)it.next();
				if (elem is ElementPara && elem is IElementBody)
				{
					int res = findIndexOfTagInElementBody((IElementBody)elem, tag, ret);
					if (res != -1)
					{
						return res;
					}
					ret += ((IElementBody)elem).getElementBody().size();
				}
				ret++;
			}
			return -1;
		}

		public virtual bool containsTagOfType(int tagType)
		{
			return getTagOfType(new int[1] { tagType }) != null;
		}

		public virtual bool containsTagOfType(int[] tagTypes)
		{
			return getTagOfType(tagTypes) != null;
		}

		public virtual List getAllTags()
		{
			return getAllTagsOfType(new int[0]);
		}

		public virtual BaseTag getTagOfType(int tagType)
		{
			return getTagOfType(new int[1] { tagType });
		}

		/// <summary>
		/// Counts only tags that are direct children of top-level paragraphs, unlike getTagOfType,
		/// which also searches nested bodies.
		/// </summary>
		public virtual int getNumTagsOfType(int tagType)
		{
			int ret = 0;
			Iterator it = body.iterator();
			while (it.hasNext())
			{
				Element elem = (Element)it.next();
				if (!(elem is ElementPara))
				{
					continue;
				}
				Iterator lit = ((ElementPara)elem).getElementBody().iterator();
				while (lit.hasNext())
				{
					Element sub = (Element)lit.next();
					if (sub is BaseTag && ((BaseTag)sub).getXmlType() == tagType)
					{
						ret++;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// adjust holds a change for each column; the entries under this cell's span are summed. A
		/// span of 3 at start 2 with adjust[2..4] = {1, 0, 1} becomes a span of 5.
		/// </summary>
		public virtual void adjustHorizMerge(int[] adjust, int start)
		{
			int mergeCount = getNumHorzMerge();
			int totalAdjust = 0;
			int a = 0;
			while (a < mergeCount)
			{
				totalAdjust += adjust[start + a];
				a++;
			}
			setNumHorzMerge(mergeCount + totalAdjust);
		}

		public virtual bool isForceDelete()
		{
			return forceDelete;
		}

		public virtual void setForceDelete(bool force)
		{
			this.forceDelete = force;
		}

		/// <summary>
		/// Compares props, merge counts and flags, type, formula, range, value and hyperlink; the
		/// body, columnIndex and rectangles are not compared, and firstVertMerge only by whether it
		/// is null.
		/// </summary>
		public override bool equals(object obj)
		{
			if (!(obj is ElementCell))
			{
				return false;
			}
			ElementCell tcell = (ElementCell)obj;
			if (!tcell.props.equals(props))
			{
				return false;
			}
			if (tcell.numHorzMerge != numHorzMerge)
			{
				return false;
			}
			if (tcell.numVertMerge != numVertMerge)
			{
				return false;
			}
			if (tcell.lastVertMerged != lastVertMerged)
			{
				return false;
			}
			if (tcell.firstCell != firstCell)
			{
				return false;
			}
			if (tcell.lastCell != lastCell)
			{
				return false;
			}
			if (tcell.containsTags != containsTags)
			{
				return false;
			}
			if (tcell.firstVertMerge == null && firstVertMerge != null)
			{
				return false;
			}
			if (tcell.firstVertMerge != null && firstVertMerge == null)
			{
				return false;
			}
			if (tcell.cellType != cellType)
			{
				return false;
			}
			if (!safeStringCompare(tcell.formula, formula))
			{
				return false;
			}
			if ((range == null) != (tcell.range == null))
			{
				return false;
			}
			if (range != null && !range.equals(tcell.range))
			{
				return false;
			}
			if (tcell.value != null && value == null)
			{
				return false;
			}
			if (tcell.value == null && value != null)
			{
				return false;
			}
			if (tcell.value != null && value != null && !tcell.value.Equals(value))
			{
				return false;
			}
			if ((hyperlink == null) != (tcell.hyperlink == null))
			{
				return false;
			}
			if (hyperlink != null && !hyperlink.equals(tcell.hyperlink))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Uses the same fields as equals, apart from the firstVertMerge null check, so equal cells
		/// get equal hashes.
		/// </summary>
		public override int hashCode()
		{
			int ret = props.hashCode();
			ret = 31 * ret + numVertMerge;
			ret = 31 * ret + (lastVertMerged ? 1 : 0);
			ret = 31 * ret + numHorzMerge;
			ret = 31 * ret + (firstCell ? 1 : 0);
			ret = 31 * ret + (lastCell ? 1 : 0);
			ret = 31 * ret + (containsTags ? 1 : 0);
			ret = 31 * ret + cellType;
			ret = 31 * ret + ((formula == null) ? 0 : java.lang.String.instancehelper_hashCode(formula));
			ret = 31 * ret + ((range == null) ? 0 : range.hashCode());
			ret = 31 * ret + ((value == null) ? 0 : value.GetHashCode());
			return 31 * ret + ((hyperlink == null) ? 0 : hyperlink.hashCode());
		}

		public override string ToString()
		{
			return toString(0);
		}

		/// <summary>
		/// Adds colspan for a span above 1 and rowspan only on the top cell of a vertical merge;
		/// paragraphs inside nested tables are left to that table's own simpleHTML.
		/// </summary>
		public virtual string simpleHTML()
		{
			StringBuilder buf = new StringBuilder();
			buf.append("<td ");
			if (numHorzMerge > 1)
			{
				buf.append("colspan='" + numHorzMerge + "' ");
			}
			if (numVertMerge > 0)
			{
				buf.append("rowspan='" + numVertMerge + "' ");
			}
			buf.append(">");
			DocIterator it = new DocIterator(body);
			while (it.hasNext())
			{
				Element elem = it.next();
				if (elem is ElementPara && !it.isWithinTable())
				{
					buf.append(((ElementPara)elem).simpleHTML());
				}
				else
				{
					if (elem is ElementTable)
					{
						buf.append(((ElementTable)elem).simpleHTML());
					}
				}
			}
			buf.append("</td>");
			return buf.toString();
		}

		public override string queryableName()
		{
			return "cells";
		}

		/// <summary>
		/// The base class scales first, then the cell props are scaled by the same percentage.
		/// </summary>
		public override void scale(ElementSection section, double pct)
		{
			base.scale(section, pct);
			props.scale(pct);
		}

		public virtual void setAllCacheValues()
		{
			getProps().setAllCalculatedValues();
		}

		/// <summary>
		/// Stores the props' values and records the fact in cacheValuesSaved, which assign passes
		/// on to copies.
		/// </summary>
		public virtual void saveCacheValues()
		{
			getProps().saveCacheValues();
			cacheValuesSaved = true;
		}

		public virtual bool isCacheValuesSaved()
		{
			return cacheValuesSaved;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Goes through the two-argument duplicate, so the copy is registered with the
			// conditional-formatting rules.
			return duplicate(i1, i2);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Element __nc8c32b8d1338da9c3be045ca()
		{
			// Calls the virtual getNextPage, so an override also changes what the
			// IElementPageBreak implementation below returns.
			return getNextPage();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Element __n710a943375a560bbb979360d()
		{
			return getPreviousPage();
		}

		static ElementCell()
		{
			// The formatters are created once and shared by every cell.
			fmtNumber = new DecimalFormat("#.###############");
			fmtDate = DateFormat.getDateInstance();
			log = Logger.getLogger(ikvm.@internal.ClassLiteral<ElementCell>.Value);
		}

		/// <summary>
		/// The explicit IElementPageBreak methods forward through the helper methods above to
		/// getPreviousPage and getNextPage.
		/// </summary>
		Element IElementPageBreak.getPreviousPage()
		{
			return this.__n710a943375a560bbb979360d();
		}

		Element IElementPageBreak.getNextPage()
		{
			return this.__nc8c32b8d1338da9c3be045ca();
		}
	}
}
