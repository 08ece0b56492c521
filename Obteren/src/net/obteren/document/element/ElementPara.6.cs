using System.ComponentModel;
using net.obteren;
using net.obteren.util;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.field;
using net.obteren.document.element.drawing;
using net.obteren.document.element.table;
using net.obteren.tags;
using net.obteren.document.atweb; 

namespace net.obteren.document.element {
[System.Serializable()]
[IKVM.Attributes.ImplementsAttribute(new string[] {"net.obteren.document.IElementBody", "net.obteren.document.element.IElementPageBreak"})]
public partial class  ElementPara : ElementLine, IElementBody, IElementPageBreak
{

public static  void  __clinit()
	{
	}
	public  ElementPara()
	{
		startAt = new IntProperty(1);
		ctor();
	}
	/// <summary> Returns the paragraph properties (left indent, font, etc) that are added to this Element.</summary>
	/// <returns> The paragraph properties that are attached to this Element.
	/// </returns>
	public virtual  net.obteren.document.element.ElementParaProps getProps()
	{
		return props;
	}
	/// <summary> Returns the contents of this paragraph as a list of Runs (collection of characters, marks, etc.).</summary>
	/// <returns> The list of Runs that make up the text in this paragraph.
	/// </returns>
	public virtual  ListBody getElementBody()
	{
		return (ListBody)body;
	}
	/// <summary> Return true if the paragraph has nothing in it - no characters, marks, etc. Note that a default font running characters
	/// (which are added when the paragraph is created) don't count as a character.
	/// 
	/// </summary>
	/// <returns> true if the paragraph has no content.
	/// </returns>
	public virtual  bool isEmpty()
	{
		if ((body == null) || (body.size() == 0))
			return true;
		if (body.size() > 1)
			return false;
		return body.getFirst() is ElementChar;
	}
	public  ElementPara(ElementPara src, int copyProps, int copyBody) : base(src)
	{
		startAt = new IntProperty(1);
		bullet = src.bullet;
		bulletX = src.bulletX;
		rect = new RectangleInt(src.rect);
		collapsed = src.collapsed;
		numLines = src.numLines;
		pageNum = src.pageNum;
		styleApplied = src.styleApplied;
		if (src.pPr != null)
			this.pPr = new net.obteren.env.xml.TinyElementProperty(src.pPr);
		if (src.endParaRPr != null)
			this.endParaRPr = new net.obteren.env.xml.TinyElementProperty(src.endParaRPr);

		switch (copyProps)
		{

		case 0: 
			this.props = new ElementParaProps(this);
			break;

		case 1: 
		case 2: 
		case 3: 
			ElementParaProps.__clinit();
			this.props = new ElementParaProps(this, src.props);
			break;

		}
		body = Element.copyBody(this, src.body, copyBody);
	}
	/// <summary> Returns the rectangle into which the paragraph is formatted. This is the rectangle that contains all
	/// the lines that are part of this paragraph. This is a "local" Element rectangle to the Section - it is not adjusted
	/// for page numbers, etc.
	/// </summary>
	/// <returns> The rectangle that encompasses all the lines in this paragraph.
	/// </returns>
	public virtual  RectangleInt getRect()
	{
		return rect;
	}
	/// <summary> Makes a copy of the Element, including all Elements beneath this one, This does NOT make a copy of the
	/// parents, siblings or add the Element to the parent (as it does not know where this Element should go) - those must
	/// be done manually.
	/// <p/>
	/// This copy CAN be copied THREAD SAFELY.
	/// 
	/// </summary>
	/// <param name="copyProps">COPY_NONE_PROPS, COPY_LOCAL_PROPS, COPY_UP_PROPS or COPY_DOWN_PROPS depending on what props should be copied.
	/// </param>
	/// <param name="copyBody">one of the COPY_BODY flags.
	/// @return the copied Element
	/// </param>
	public virtual  ElementPara duplicate(int copyProps, int copyBody)
	{
		return new ElementPara(this, copyProps, copyBody);
	}
	private  void  ctor()
	{

		body = new ListBody(this);
		this.props = new ElementParaProps(this);
		rect = new RectangleInt();

		reset();
	}
	/// <summary> Copies data from the source element to this element. This is a deep copy.</summary>
	/// <param name="src">Element to copy data from.
	/// </param>
	public virtual  void  assign(ElementPara src)
	{
		base.assign(src);
		assign(src, 47);
		bullet = src.bullet;
		bulletX = src.bulletX;
		numLines = src.numLines;
		pageNum = src.pageNum;
		styleApplied = src.styleApplied;
		collapsed = src.collapsed;
		rect = new RectangleInt(src.rect);
	}
	public virtual  void  reset()
	{
		resetLayout();
		this.props = new ElementParaProps(this);

		bullet = "*";
		bulletX = 0;
		numLines = 1;
		pageNum = 1;
		styleApplied = false;
		collapsed = false;
	}
	public override  void  resetLayout()
	{
		base.resetLayout();
		rect.zero();
		numLines = 1;
	}
	/// <summary>
	/// Copies formatting metadata from one paragraph the current one.
	/// </summary>
	/// <param name="src">original source element
	/// </param>
	/// <param name="mode">copy mode:  combination of bits described in COPY_xxx
	/// </param>
	public virtual  void  assign(ElementPara src, int mode)
	{
		props.assign(src.props);
		if (src.pPr != null)
			lazyCreatePropProp();
		if (src.pPr != null)
			pPr.assign(src.pPr, mode);
		if (src.endParaRPr != null)
			lazyCreatePropProp();
		if (src.endParaRPr != null)
			endParaRPr.assign(src.endParaRPr, mode);
	}
	/// <summary> If the user passes in properties that need to be created with queries we don't normally do, create them now.</summary>
	private  void  lazyCreatePropProp()
	{
		if (pPr == null)
			pPr = new net.obteren.env.xml.TinyElementProperty("a:pPr");
		if (endParaRPr == null)
			endParaRPr = new net.obteren.env.xml.TinyElementProperty("a:endParaRPr");
	}

	/// <summary> Returns the paragraph that starts the next page and contains the contents for this page.</summary>
	/// <returns> The next page.
	/// </returns>
	public virtual  ElementPara getNextPage()
	{
		return nextPage;
	}

	/// <summary> Returns the paragraph that starts the previous page and contains the contents for this page.</summary>
	/// <returns> The previous page.
	/// </returns>
	public virtual  ElementPara getPreviousPage()
	{
		return previousPage;
	}
	/// <summary> Returns the starting character number that this paragraph takes (1 based) out of its parent section.  For example
	/// if the section contains only one paragraph, it would be 1; if it contains two paragraphs where the first has 100 bytes,
	/// it would be 101.</summary>
	/// <returns> The paragraph's starting character number.
	/// </returns>
	public virtual  net.obteren.document.element.IntProperty getStartAt()
	{
		return startAt;
	}

	/// <summary> Sets the starting character number that this paragraph takes (1 based) out of its parent section.  For example
	/// if the section contains only one paragraph, it would be 1; if it contains two paragraphs where the first has 100 bytes,
	/// it would be 101.</summary>
	/// <param name="i">The paragraph's starting character number.
	/// 
	/// </param>
	public virtual  void  setStartAt(int i)
	{
		startAt.setValue(i);
	}

	public  ElementPara(ElementPara src) : base(src)
	{
		startAt = new IntProperty(1);
		bullet = "*";
		numLines = 1;
		pageNum = 1;
		ListBody.__clinit();
		body = new ListBody(src.body.size(), this);
		rect = new RectangleInt();
		ElementParaProps.__clinit();
		props = new ElementParaProps(this, src.props);
		assign(src);
	}
	public  ElementPara(ElementParaProps paraProps)
	{
		startAt = new IntProperty(1);
		ctor();
		props = new ElementParaProps(this, paraProps);
		pageNum = 1;
	}
	public virtual  void  setPreviousPage(Element previous)
	{
		previousPage = (ElementPara)previous;
	}
	public virtual  void  setNextPage(Element next)
	{
		nextPage = (ElementPara)next;
	}

	public override  int hashCode()
	{
		return base.hashCode() ^ props.hashCode();
	}
	/// <summary> Recalculates the squared-off rectangle area for this paragraph.
	/// 
	/// </summary>
	/// <param name="calculateX">true if the X value should be recalculated (false uses existing values).
	/// </param>
	public virtual  void  recalcRect(bool calculateX)
	{
		RectangleInt rectNew = body.calcRectangle(this, 0, false);
		if (calculateX)
			rect = rectNew;
		else
		{
			rect.y = rectNew.y;
			rect.height = rectNew.height;
		}
	}
	public  override bool equals(object obj)
	{

		if (!(obj is ElementPara))
			return false;
		ElementPara ep = (ElementPara)obj;

		if (!base.equals(obj))
			return false;

		if (!props.equals(ep.props))
			return false;
		if (ep.numLines != numLines)
			return false;
		if (!(rect.equals(ep.rect)))
			return false;

		return true;
	}
	public override  int getType()
	{
		return 6;
	}

	/// <summary> Returns the width of the paragraph text minus the indents. If the parent element (section or cell) is set to force columns,
	/// the width will be the width of the current column; otherwise it is the entire width of the parent element. This will
	/// not necessarily be the width of a specific line in the paragraph.
	/// 
	/// </summary>
	/// <param name="sect">section we are calculating layout for
	/// </param>
	/// <param name="isColumnable">true if this paragraph can appear in columns, false if it must go across a non-columnadble
	/// part of a page (like a full width table).
	/// </param>
	/// <param name="colOn">column we are formatting for (ignored if columns not enabled).
	/// </param>
	/// <param name="table">If paragraph is in a table, this is the table it is in; if not this is null.
	/// </param>
	/// <param name="row">If paragraph is in a table, this is the table row it is in; if not this is null.
	/// </param>
	/// <param name="cell">If paragraph is in a table, this is the table cell it is in; if not this is null.
	/// </param>
	/// <param name="firstLine">True if it is the first line of the paragraph (is affected by hanging indent).
	/// </param>
	/// <returns> The width in twips that is available for text. Returned value is never 0.
	/// </returns>
	public virtual  int getLineWidth(ElementSection sect, bool isColumnable,
		int colOn, ElementTable table,
		ElementRow row, ElementCell cell,
		bool firstLine)
	{

		int width;
		if (cell == null)
		{
			if (isColumnable && sect.getColumns().isColumns())
				width = sect.getColumns().getColumn(System.Math.Min(colOn, sect.getColumns().getNumColumns() - 1)).getWidth();
			else
				width = sect.getTextWidth();
		}
		else if (cell.getProps().getCalculatedTextDirection().isVertical())
		{
			TRAP.trap(cell.isFirstVertMerged() && cell.getRect() != null);
			TRAP.trap(!cell.isFirstVertMerged() || cell.getRect() == null);
			RectangleInt rect = !cell.isFirstVertMerged() || (cell.getRect() == null)?table.getCellRect(table.rowToInd(row), row.cellToInd(cell), ElementTable.RECT_AREA.acva):cell.getRect();
			width = rect.height;
		}
		else
		{
			width = cell.getProps().getWidthTwips() - cell.getProps().getCalculatedPadding().getLeft() - cell.getProps().getCalculatedPadding().getRight();
			if (!cell.getProps().getCalculatedBorder().getLeft().isNil())
				width -= cell.getProps().getCalculatedBorder().getLeft().getTrueWidthTwips();
			if (!cell.getProps().getCalculatedBorder().getRight().isNil())
				width -= cell.getProps().getCalculatedBorder().getRight().getTrueWidthTwips();
		}

		return width - props.getCalculatedIndent().getLineIndentWidth(firstLine);
	}

	/// <summary> Returns the height for a paragraph with no text. This is the largest font size that could be used for text.
	/// 
	/// </summary>
	/// <returns> Returned value is in 1/200 points.
	/// </returns>
	public virtual  int getEmptyHeight()
	{

		ElementChar fp = body.size() > 0 && (body.getFirst() is ElementChar)?(ElementChar)body.getFirst():props.getBulletRunProps();
		if (fp == null)
			return 0;

		return fp.getCalculatedFontSize() * 10;
	}

	/// <summary> Sets the XML element for the pPr property of the paragraph.</summary>
	/// <param name="pPr">The TinyElement to add as the pPr property; null to remove property.
	/// </param>
	public virtual  void  setPPr(TinyElement pPr)
	{
		lazyCreatePropProp();
		this.pPr.setValue(pPr);
	}

	/// <summary> Returns the XML element for the pPr property of the paragraph.</summary>
	/// <returns> The TinyElement for the pPr property (or null if the property is not defined).
	/// </returns>
	public virtual  TinyElementProperty getPPr()
	{
		lazyCreatePropProp();
		return pPr;
	}

	/// <summary> Sets the XML element for the endParaRPr property of the paragraph.</summary>
	/// <param name="pPr">The TinyElement to add as the endParaRPr property; null to remove property.
	/// </param>
	public virtual  void  setEndParaRPr(TinyElement pPr)
	{
		lazyCreatePropProp();
		endParaRPr.setValue(pPr);
	}

	/// <summary> Returns the XML element for the endParaRPr property of the paragraph.</summary>
	/// <returns> The TinyElement for the endParaRPr property (or null if the property is not defined).
	/// </returns>
	public virtual  TinyElementProperty getEndParaRPr()
	{
		lazyCreatePropProp();
		return endParaRPr;
	}

	/// <summary> Returns the starting position for text in the paragraph in the first section's tab list.</summary>
	/// <param name="bulletTwips">0 if no bullet; otherwise get the width of the bullet.
	/// </param>
	/// <returns> Position (twips).
	/// </returns>
	public virtual  int getLineStart(int bulletTwips)
	{

		return getProps().getCalculatedTabList(null).getNextTabOrDefault(getProps().getCalculatedIndent().calculateFirst() + bulletTwips).getPosition();
	}

	public virtual  bool isCollapsed()
	{
		return collapsed;
	}

	public virtual  void  setCollapsed(bool collapsed)
	{
		this.collapsed = collapsed?true:false;
	}

	public virtual  int getNumLines()
	{
		return numLines;
	}

	public virtual  void  setNumLines(int numLines)
	{
		this.numLines = numLines;
	}

	public virtual  int getPageNum()
	{
		return pageNum;
	}
	public override  void  stripSoftElements()
	{
		body.stripSoftElements();
	}


	/// <summary> Sets the data for a field in a paragraph.
	/// 
	/// </summary>
	/// <param name="fd">field data holding the section page number
	/// </param>
	public virtual  void  setResult(ElementField.FieldData fd, ElementChar elem)
	{
		pageNum = fd.getSectionPageOn();
	}

	public virtual  bool isStyleApplied()
	{
		return styleApplied;
	}

	public virtual  void  setStyleApplied(bool styleApplied)
	{
		this.styleApplied = styleApplied?true:false;
	}

	public virtual  System.String getBullet()
	{
		return bullet;
	}

	public virtual  void  setBullet(System.String bullet)
	{
		this.bullet = bullet;
	}

	public virtual  int getBulletX()
	{
		return bulletX;
	}

	public virtual  void  setBulletX(int xPos)
	{
		bulletX = xPos;
	}

	/// <summary> Returns true if the paragraph consists of one line containing only characters.</summary>
	/// <returns> true if single line and only chars
	/// </returns>
	public virtual  bool canBeSingleLine()
	{
		java.util.Iterator iter = body.iterator();
		while (iter.hasNext())
		{
			Element e = (Element) iter.next();
			switch (e.getType())
			{

			case 3: 
				continue;

			case 4: 
				continue;

			case 8: 
				continue;

			case 9: 
				continue;

			case 12: 
				continue;

			case 13: 
				continue;

			case 55: 
				continue;
			}
			TRAP.trap();
			return false;
		}

		return true;
	}

	/// <summary> Returns true if the paragraph consists of only one line.</summary>
	/// <returns> true if single line.
	/// </returns>
	public virtual  bool isSingleLine()
	{
		java.util.Iterator iter = body.iterator();
		while (iter.hasNext())
		{
			Element e = (Element) iter.next();
			switch (e.getType())
			{

			case 3: 
				continue;

			case 8: 
				continue;

			case 9: 
				continue;

			case 12: 
				continue;

			case 13: 
				continue;

			case 55: 
				continue;
			}
			TRAP.trap();
			return false;
		}

		return true;
	}

	/// <summary> Returns the first characters properties defined for paragraph, or if no properties are defined, that of the paragraph.</summary>
	/// <returns> The Characters object.
	/// </returns>
	public virtual  ElementChar getInitialRunProps()
	{
		if ((body.size() > 0) && (body.getFirst() is ElementChar))
			return (ElementChar)body.getFirst();
		TRAP.trap();

		java.util.Iterator iter = body.iterator();
		while (iter.hasNext())
		{
			Element el = (Element) iter.next();
			if (el is ElementChar)
				return (ElementChar)el;
		}

		return props.getBulletRunProps();
	}

	/// <summary> Returns true if two paragraphs have the same borders.</summary>
	/// <param name="paraBrdr">Paragraph to compare to.
	/// </param>
	/// <returns> true if match.
	/// </returns>
	public virtual  bool matchingBorders(ElementPara paraBrdr)
	{
		return ((getProps().getCalculatedBorder().getBottom().equals(paraBrdr.getProps().getCalculatedBorder().getBottom())) && (getProps().getCalculatedBorder().getLeft().equals(paraBrdr.getProps().getCalculatedBorder().getLeft())) && (getProps().getCalculatedBorder().getRight().equals(paraBrdr.getProps().getCalculatedBorder().getRight())) && (getProps().getCalculatedBorder().getTop().equals(paraBrdr.getProps().getCalculatedBorder().getTop())));
	}

	public override  System.String toString()
	{

		java.lang.StringBuffer sb = new java.lang.StringBuffer("para:" + getReferenceId() + props.toString() + ((numLines == 0)?"":",nLines:" + numLines));
		if (rect != null)
			sb.append(",rect[" + rect.toString() + ']');
		return sb.toString();
	}

	/// <summary> Return this paragraph as a simple HTML paragraph for use in field callbacks (generally for tocs). Only
	/// BaseTags and possibly line ends will be represented, and no formatting is supported.
	/// 
	/// </summary>
	/// <returns> Contents of paragraph in simple HTML.
	/// </returns>
	public virtual  System.String simpleHTML()
	{
		System.Text.StringBuilder buf = new System.Text.StringBuilder();
		buf.Append("<p>");
		DocIterator.__clinit();
		DocIterator iter = new DocIterator(body);
		while (iter.hasNext())
		{
			Element elem = (Element)iter.next();
			if (elem is ElementText)
				buf.Append(net.obteren.format.htm.BaseOutputBuilder.escape(((ElementText)elem).getText()));
			else if (elem is ElementEoln)
				buf.Append("<br/>");
			else if (elem is BaseTag)
				buf.Append(net.obteren.util.XmlParser.encode(((BaseTag)elem).safeToText(), true));
		}

		buf.Append("</p>");
		return buf.ToString();
	}


	/// <summary> Returns true if the paragraph has any blocks attached to it.</summary>
	/// <returns> true if it contains blocks.
	/// </returns>
	public virtual  bool hasBlocks()
	{

		if (body == null || body.size() == 0)
			return false;
		DocIterator.__clinit();
		DocIterator iter = new DocIterator(body);
		while (iter.hasNext())
		{
			Element e = iter.next();
			if (e is ElementBlock)
				return true;
		}

		return false;
	}

	public virtual  bool hasTextFlowBlocks()
	{

		if (body == null || body.size() == 0)
			return false;
		DocIterator.__clinit();
		DocIterator iter = new DocIterator(body);
		while (iter.hasNext())
		{
			Element e = iter.next();
			if (e is ElementBlock)
			{
				WrapProperty wrap = ((ElementBlock)e).getWrap();
				if (wrap != null && wrap.hasType() && wrap.getType() != 'n')
					return true;
			}
		}

		return false;
	}

	public virtual  ElementBlock getTopBottomBlock()
	{

		if (body == null || body.size() == 0)
			return null;
		ElementBlock best = null;
		DocIterator.__clinit();
		DocIterator iter = new DocIterator(body);
		while (iter.hasNext())
		{
			Element e = iter.next();
			if (e is ElementBlock)
			{
				ElementBlock block = (ElementBlock)e;
				WrapProperty wrap = block.getWrap();
				if (wrap == null || !wrap.hasType() || wrap.getType() != 'b')
					continue;
				if (best == null)
					best = block;
				else if ((block.getYPos() + block.getExtent().getHeight()) > (best.getYPos() + best.getExtent().getHeight()))
					best = block;
			}
		}

		return best;
	}

	public virtual  bool isEmptyHTML()
	{
		if (body == null || body.size() == 0)
			return true;

		if (body.size() > 1)
		{
			bool ok = false;
			for (int i = 1; i < body.size(); ++i)
			{
				if (body.get(i) is ElementText)
				{
					ElementText et = (ElementText)body.get(i);
					System.String str = et.getText();
					System.String regex = " ";
					System.String replacement = "";
					if (str.Replace(regex, replacement).Equals(""))
						ok = true;
					else
					{
						ok = false;
						break;
					}
				}
				else
				{
					ok = false;
					break;
				}
			}

			return ok;
		}

		return body.getFirst() is ElementChar;
	}

	/// <summary> Returns true if this paragraph only has elements that are not 'rendered' - there is 'meta' data only.</summary>
	/// <returns> true if meta only.
	/// </returns>
	public virtual  bool isMetaOnly()
	{

		if (body == null || body.size() == 0)
			return false;
		bool metaOnly = false;
		java.util.Iterator iter = body.iterator();
		while (iter.hasNext())
		{
			Element elem = (Element)iter.next();
			if ((elem is ElementBreak) || (elem is ElementMark) || (elem is ElementMarkEnd) || (elem is ElementImportStart) || (elem is ElementImportEnd))
				metaOnly = true;
			else if (!(elem is ElementChar))
			{
				// meta may have any number of normal, default props chars to it
				return false;
			}
		}

		return metaOnly;
	}

	/// <summary> When properties have been defined in an 'overwrite' mode, convert everything that changed to exact definitions and
	/// set the ignore bit. This makes sure the properties are exactly as defined.
	/// 
	/// </summary>
	/// <param name="desiredProperties">Desired properties to base this on (exact definitions).
	/// </param>
	public override  void  setDiffAsExplicit(Element desiredProperties)
	{
		getProps().setDiffAsExplicit(((ElementPara)desiredProperties).getProps());
	}

	/// <summary> Create an 'eop' element of the correct type. Each element must create their own EOP.
	/// 
	/// </summary>
	/// <returns> The new EOP.
	/// </returns>
	public virtual  Element createElementEnd()
	{
		return new ElementParaEnd(this);
	}

	public virtual  bool isDynamic()
	{
		return false;
	}

	public virtual  System.String getAllText()
	{
		System.Text.StringBuilder buf = new System.Text.StringBuilder();
		DocIterator.__clinit();
		DocIterator iter = new DocIterator(body);
		while (iter.hasNext())
		{
			Element elem = (Element)iter.next();
			if (elem is ElementText)
				buf.Append(((ElementText)elem).getText());
			else if (elem is BaseTag)
				buf.Append(net.obteren.util.XmlParser.encode(((BaseTag)elem).safeToText(), true));
		}

		return buf.ToString();
	}
	public override  System.String queryableName()
	{
		return "paras";
	}

	public override  void  clearCache()
	{
		props.clearCache();
	}

	/// <summary> Scale the placement of all elements in the tree.</summary>
	/// <param name="pct">Amount to scale (eg. 80=80% the size it was).
	/// </param>
	public override  void  scale(ElementSection section, double pct)
	{
		base.scale(section, pct);
		Element.scaleRect(section, rect, pct);
		this.bulletX = Element.scaleX(section, this.bulletX, pct);
		props.scale(pct);
	}

	/// <summary> Constructs a paragraph using the fields that have been set. Not normally called by WR users. </summary>
	/// <param name="fields">Passed in fields. Any that are undefined (null) are treated the same as if they were not defined.
	/// </param> 
	public  ElementPara(ElementParaFields fields) : base(fields)
	{
		startAt = new IntProperty(1);

		this.body = new ListBody(this);
		if (fields.props != null)
		{
			ElementParaProps.__clinit();
			this.props = new ElementParaProps(this, fields.props);
		}
		else
			this.props = new ElementParaProps(this);
		if (fields.bullet != null)
			bullet = fields.bullet;
		else
			bullet = "*";

		if (fields.pPr != null)
		{
			lazyCreatePropProp();
			pPr.setValue(fields.pPr.getValue().toTiny());
		}
		else
			pPr = null;
		if (fields.endParaRPr != null)
		{
			lazyCreatePropProp();
			endParaRPr.setValue(fields.endParaRPr.getValue().toTiny());
		}
		else
			endParaRPr = null;
		if (fields.numLines != null)
			numLines = fields.numLines.intValue();
		else
			numLines = 1;
		if (fields.pageNum != null)
			pageNum = fields.pageNum.intValue();
		else
			pageNum = 1;
		if (fields.rect != null)
			rect = fields.rect;
		else
			rect = new RectangleInt();
		if (fields.styleApplied != null)
			styleApplied = fields.styleApplied.booleanValue();
		else
			styleApplied = false;
		if (fields.bulletX != null)
			bulletX = fields.bulletX.intValue();
		if (fields.collapsed != null)
			collapsed = fields.collapsed.booleanValue();
		if (fields.previousPage != null)
			previousPage = fields.previousPage;
		if (fields.nextPage != null)
			nextPage = fields.nextPage;
	}

	[EditorBrowsable(EditorBrowsableState.Never)][IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
	public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2) { return duplicate(i1, i2); }
	[EditorBrowsable(EditorBrowsableState.Never)][IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
	public virtual Element __nc8c32b8d1338da9c3be045ca() { return getNextPage(); }
	[EditorBrowsable(EditorBrowsableState.Never)][IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
	public virtual Element __n710a943375a560bbb979360d() { return getPreviousPage(); }
	Element IElementPageBreak.getPreviousPage() { return __n710a943375a560bbb979360d(); }
	Element IElementPageBreak.getNextPage() { return __nc8c32b8d1338da9c3be045ca(); }

	protected ElementPara(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

	static ElementPara()
	{
		log = net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<ElementPara>.Value);
	}
}
}
