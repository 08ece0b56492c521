/*
 * Models a text box in the document tree: a block whose ListBody holds paragraphs and text, with
 * inset, anchor, layout-flow and fit-to-text properties, links to the previous and next textbox in
 * a chain, and slide and spreadsheet hooks (ShapeTree, a TinyElement txBody, placeholder idx and
 * type). Each ElementTextbox is closed by an ElementTextboxEnd made through createElementEnd, and
 * that end marker points back to its textbox. Copies start in the copy constructor, which clones
 * the property wrappers but leaves the body empty and the shape hooks null. The copyMode
 * constructor then restores those hooks and fills the body through copyBody. The same unit also
 * holds HtmlChar, a character that records the HTML tag that created it, and the xlsx picture
 * wrappers that pin an element to a cell.
 */
using System;
using net.obteren.document.element.drawing;
using net.obteren.document.element;
using net.obteren.document;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format.pptx;
using net.obteren.util;

using IKVM.Attributes;
using java.lang;
using java.io;
using java.util;

namespace net.obteren.document.element.word
{


[Implements(new string[]{"net.obteren.document.IElementBody"})]
[Serializable]
public partial class ElementTextbox : ElementBlock, IElementBody
{
	// meta data on this element
	private ElementTextbox linkNextTextbox;
	// Neighbours in a chain of linked textboxes. Copies take the same references as their source
	// rather than copies of the neighbours, and the no-argument constructor sets both to null.
	private ElementTextbox linkPrevTextbox;
	// Set by callers through setTextPastEndOfBox. It is carried across copies, but equals does not
	// compare it.
	private bool textPastEndOfBox = false;
	public virtual ElementTextbox getLinkPrevTextbox()
	{
		return (ElementTextbox)linkPrevTextbox;
	}
	public virtual ElementTextbox getLinkNextTextbox()
	{
		return (ElementTextbox)linkNextTextbox;
	}
	public virtual BoolProperty getFitShapeToText()
	{
		return (BoolProperty)fitShapeToText;
	}
	// Copies id, nextTextbox, inset, insetModeAuto, fitShapeToText, idx and type into new property
	// wrappers. It starts with an empty body, a slideBreakNumber of -1, and null spTree and
	// txBody; use the copyMode overload to carry those over. Chain links, anchor, flow, _id,
	// firstInChainId and sequence are assigned straight from src.
	public ElementTextbox(ElementTextbox src) : base((ElementBlock)src, false)
	{
		processedEndElementEarly = false;
		this.slideBreakNumber = -1;
		this.body = new ListBody(this);
		this.id = new StringProperty(src.id);
		this.nextTextbox = new StringProperty(src.nextTextbox);
		this.inset = new EdgeProperty(src.inset);
		this.insetModeAuto = new BoolProperty(src.insetModeAuto);
		this.fitShapeToText = new BoolProperty(src.fitShapeToText);
		this.textAnchor = src.textAnchor;
		this.layoutFlow = src.layoutFlow;
		this.linkNextTextbox = src.linkNextTextbox;
		this.linkPrevTextbox = src.linkPrevTextbox;
		this.textPastEndOfBox = src.textPastEndOfBox;
		this._id = src._id;
		this.firstInChainId = src.firstInChainId;
		this.sequence = src.sequence;
		this.idx = new StringProperty(src.idx);
		this.type = new StringProperty(src.type);
		this.spTree = null;
		this.txBody = null;
	}
	// Runs the plain copy first, then puts back the shape tree, txBody and slide break number that
	// it cleared. It replaces the empty body with one built by copyBody according to copyMode,
	// with this new textbox as its owner.
	public ElementTextbox(ElementTextbox src, int copyMode) : this(src)
	{
		this.spTree = src.spTree;
		this.txBody = src.txBody;
		this.slideBreakNumber = src.slideBreakNumber;
		// create new Body
		this.body = copyBody(this, src.body, copyMode);
	}
	public virtual ListBody getElementBody()
	{
		return (ListBody)body;
	}
	public virtual LayoutFlowProperty getLayoutFlow()
	{
		// With no flow set, the shared DEFAULT_LAYOUT_FLOW is returned, so this getter never
		// returns null.
		if (layoutFlow == null)
			return DEFAULT_LAYOUT_FLOW;
		return (LayoutFlowProperty)layoutFlow;
	}
	/// <summary>
	/// Duplicate the current element.
	/// </summary>
	/// <param name="copyProps">0 to duplicate all, or Element.COPYMODE_</param>
	/// <param name="copyBody">0 to duplicate all, or Element.BODYMODE_</param>
	/// <returns>the duplicate</returns>
	[LineNumberTable(232)]
	public virtual ElementTextbox duplicate(int copyProps, int copyBody)
	{
		// Only copyBody reaches the new element, as its copyMode; properties are copied the way
		// the copy constructor copies them.
		return new ElementTextbox(this, copyBody);
	}
	// A new empty textbox starts with an inset built from 144, 72, 144, 72. Its chain links and
	// shape hooks are null, and slideBreakNumber is -1 until it is set.
	public ElementTextbox()
	{
		processedEndElementEarly = false;
		this.slideBreakNumber = -1;
		this.body = new ListBody(this);
		this.id = new StringProperty();
		this.nextTextbox = new StringProperty();
		this.inset = new EdgeProperty(Integer.valueOf(144), Integer.valueOf(72), Integer.valueOf(144), Integer.valueOf(72));
		this.insetModeAuto = new BoolProperty();
		this.fitShapeToText = new BoolProperty();
		linkPrevTextbox = linkNextTextbox = null;
		this.textPastEndOfBox = false;
		this.idx = new StringProperty();
		this.type = new StringProperty();
		spTree = null;
		txBody = null;
	}
	// Takes the block properties of src and adds a black border built from twips plus the same
	// default inset as the no-argument constructor. The body starts empty, and the chain links are
	// never assigned here.
	public ElementTextbox(ElementBlock src) : base(src, false)
	{
		processedEndElementEarly = false;
		this.slideBreakNumber = -1;
		this.border = Border.fromTwips(1, 15, ColorProperty.BLACK);
		this.inset = new EdgeProperty(Integer.valueOf(144), Integer.valueOf(72), Integer.valueOf(144), Integer.valueOf(72));
		this.body = new ListBody(this);
		this.id = new StringProperty();
		this.nextTextbox = new StringProperty();
		this.insetModeAuto = new BoolProperty();
		this.fitShapeToText = new BoolProperty();
		this.textPastEndOfBox = false;
		this.idx = new StringProperty();
		this.type = new StringProperty();
		this.spTree = null;
		this.txBody = null;
	}
	[LineNumberTable(187)]
	public virtual int get_Id()
	{
		// An unset id reads as 0; use has_Id to tell an unset id from an explicit 0.
		return _id == null?0:_id.intValue();
	}
	[LineNumberTable(new byte[] {
		160, 77, 108
	})]
	public virtual void set_Id(int id)
	{
		_id = Integer.valueOf(id);
	}
	public virtual bool has_Id()
	{
		return _id == null?false:true;
	}
	[LineNumberTable(199)]
	public virtual int getFirstInChainId()
	{
		// Reads 0 when unset, like get_Id; hasFirstInChainId separates the two cases.
		return firstInChainId == null?0:firstInChainId.intValue();
	}
	[LineNumberTable(new byte[] {
		160, 89, 108
	})]
	public virtual void setFirstInChainId(int id)
	{
		firstInChainId = Integer.valueOf(id);
	}
	public virtual bool hasFirstInChainId()
	{
		return firstInChainId == null?false:true;
	}
	[LineNumberTable(211)]
	public virtual int getSequence()
	{
		// An unset sequence also reads as 0.
		return sequence == null?0:sequence.intValue();
	}
	[LineNumberTable(new byte[] {
		160, 101, 108
	})]
	public virtual void setSequence(int seq)
	{
		sequence = Integer.valueOf(seq);
	}
	
	// A single wrap value that defaultWrap returns for every textbox.
	internal static readonly WrapProperty WRAP_NONE = new WrapProperty((byte)110);
	protected internal override WrapProperty defaultWrap()
	{
		return WRAP_NONE;
	}
	[LineNumberTable(241)]
	public virtual Element createElementEnd()
	{
		// The end marker keeps a reference to this textbox, so its getStartElement returns this
		// box.
		return new ElementTextboxEnd(this);
	}
	public virtual StringProperty getId()
	{
		return (StringProperty)id;
	}
	public virtual StringProperty getNextTextbox()
	{
		return (StringProperty)nextTextbox;
	}
	public virtual EdgeProperty getInset()
	{
		return (EdgeProperty)inset;
	}
	public virtual BoolProperty getInsetModeAuto()
	{
		return (BoolProperty)insetModeAuto;
	}
	
	// A fallback anchor shared by all textboxes that have no textAnchor; getTextAnchor returns
	// this same instance each time.
	internal static readonly TextAnchorProperty DEFAULT_TEXT_ANCHOR = new TextAnchorProperty((byte)0);
	public virtual TextAnchorProperty getTextAnchor()
	{
		if (textAnchor == null)
			return DEFAULT_TEXT_ANCHOR;
		return (TextAnchorProperty)textAnchor;
	}
	// A fallback flow shared by all textboxes that have no layoutFlow; getLayoutFlow returns this
	// same instance.
	internal static readonly LayoutFlowProperty DEFAULT_LAYOUT_FLOW = new LayoutFlowProperty((byte)0);
	public virtual void setLayoutFlow(LayoutFlowProperty layoutFlow)
	{
		this.layoutFlow = layoutFlow;
	}
	public virtual void setLinkNextTextbox(ElementTextbox linkNextTextbox)
	{
		this.linkNextTextbox = linkNextTextbox;
	}
	public virtual void setLinkPrevTextbox(ElementTextbox linkPrevTextbox)
	{
		this.linkPrevTextbox = linkPrevTextbox;
	}
	public virtual bool isTextPastEndOfBox()
	{
		return textPastEndOfBox;
	}
	public virtual void setTextPastEndOfBox(bool textPastEndOfBox)
	{
		this.textPastEndOfBox = textPastEndOfBox;
	}

	/// <summary>
	/// set the xlsx tag from the drawing file that will be used when saving this to Excel, or null if none.
	/// </summary>
	/// <param name="_txBody">xlsx txBody</param>
	public virtual void setTxBody(TinyElement _txBody)
	{
		txBody = _txBody;
	}
	public virtual TinyElement getTxBody()
	{
		return txBody;
	}
	public virtual int getSlideBreakNumber()
	{
		return slideBreakNumber;
	}
	public virtual void setSlideBreakNumber(int i)
	{
		// The value is -1 after every constructor except the copyMode copy, which takes the value
		// from src.
		slideBreakNumber = i;
	}
	public virtual void setSpTree(ShapeTree _spTree)
	{
		// Only the copyMode constructor keeps a source's shape tree; every other constructor sets
		// it to null.
		spTree = _spTree;
	}
	public virtual ShapeTree getSpTree()
	{
		return spTree;
	}
	public virtual StringProperty getPHIdx()
	{
		return (StringProperty)idx;
	}
	public virtual StringProperty getPHType()
	{
		return (StringProperty)type;
	}
	/// <summary>
	/// The unique type of each class, and an attribute querying script can request.
	/// </summary>
	/// <returns>a unique number</returns>
	public override int getType()
	{
		return Element.TYPE_TEXTBOX;
	}
	public virtual bool isDynamic()
	{
		return false;
	}
	[LineNumberTable(new byte[] {
		161, 66, 127, 1, 104, 109,
		130, 104, 115, 130, 98
	})]
	public virtual bool isEmpty()
	{
		// Walks the body. A paragraph that is not empty, or a text element with at least one
		// character, makes the box non-empty. Other element types are ignored, so a body holding
		// only a table still counts as empty, and an empty body returns true.
		Iterator iter = getElementBody().iterator();
		while (iter.hasNext())
		{
			Element ele = (Element)iter.next();
			if ((object) ele is ElementPara)
			{
				if (!((ElementPara) ele).isEmpty())
					return false;
				continue;
			}
			if ((object) ele is ElementText && java.lang.String.instancehelper_length(((ElementText) ele).getText()) > 0)
				return false;
		}
		return true;
	}
	[LineNumberTable(new byte[] {
		161, 80, 127, 1, 104, 115,
		130, 104, 115, 130, 98
	})]
	public virtual bool containsText()
	{
		// Paragraphs are tested on their full text from getAllText rather than on
		// ElementPara.isEmpty, so this is not the exact negation of isEmpty. An empty body gives
		// false.
		Iterator iter = getElementBody().iterator();
		while (iter.hasNext())
		{
			Element ele = (Element)iter.next();
			if ((object) ele is ElementPara)
			{
				if (java.lang.String.instancehelper_length(((ElementPara) ele).getAllText()) > 0)
					return true;
				continue;
			}
			if ((object) ele is ElementText && java.lang.String.instancehelper_length(((ElementText) ele).getText()) > 0)
				return true;
		}
		return false;
	}
	[LineNumberTable(new byte[] {
		161, 94, 127, 1, 105, 98,
		98
	})]
	public virtual bool containsElementOfType(int type)
	{
		// Returns true at the first element whose type matches, and false for an empty body.
		Iterator iter = getElementBody().iterator();
		while (iter.hasNext())
		{
			if (((Element) iter.next()).getType() == type)
				return true;
		}
		return false;	
	}

	[LineNumberTable(new byte[] {
		161, 102, 98, 127, 1, 105,
		98, 98
	})]
	public virtual Element getLastElementOfType(int type)
	{
		// Keeps overwriting last, so the result is the final match in iteration order, or null
		// when nothing matches.
		Element last = null;
		Iterator iter = getElementBody().iterator();
		while (iter.hasNext())
		{
			Element e = (Element)iter.next();
			if (e.getType() == type)
				last = e;
		}
		return last;
	}
	[LineNumberTable(485)]
	public override string toString()
	{
		// Produces textbox{vAlign:<anchor>, <base text>}, and writes null when no anchor is set.
		return(new StringBuilder()).append("textbox{vAlign:").append((textAnchor != null?java.lang.Object.instancehelper_toString(textAnchor):"null")).append(", ").append(base.toString()).append("}").toString();
	}
	/// <summary>
	/// The xml key that is used by scripts to query this object type.
	/// </summary>
	/// <returns>the key, or null if none</returns>
	public override string queryableName()
	{
		return "textboxes";
	}
	
	[LineNumberTable(new byte[] {
		161, 128, 109
	})]
	public virtual bool isLayoutVertical()
	{
		// True only for the VERTICAL and VERTICAL_270 flows. With no flow set, the shared default
		// is tested.
		int n = (sbyte) getLayoutFlow().getValue();
		return n == ((int) LayoutFlowProperty.VERTICAL) || n == ((int) LayoutFlowProperty.VERTICAL_270);
	}
	
	[LineNumberTable(new byte[] {
		161, 139, 130, 119, 108, 98,
		152, 101, 108, 130, 172, 99,
		101, 99, 132, 104, 133, 99,
		162, 101, 103, 117, 117, 119
	})]
	public virtual RectangleInt getBodyRect()
	{
		// Joins the rectangles of paragraphs and tables in the body. Other element types and null
		// rectangles are skipped, and the first rectangle found seeds the union.
		RectangleInt union = null;
		Iterator iter = body.iterator();
		while (iter.hasNext())
		{
			Element ele = (Element)iter.next();
			RectangleInt rtele = null;
			switch (ele.getType())
			{
				case Element.TYPE_PARA:
					rtele = ((ElementPara) ele).getRect();
					break;
				case Element.TYPE_TABLE:
					TRAP.trap();
                    rtele = ((net.obteren.document.element.table.ElementTable) ele).getRect();
					break;
			}
			if (rtele != null)
			{
				if (union == null)
					union = rtele;
				else
					union = union.union(rtele);
			}
		}

		// If any child supplied a rectangle, that union is the result.
		if (union != null)
			return union;

		// nothing there. return an empty rectangle in the middle of the element.
		TRAP.trap();
		// The centre is computed before width and height are zeroed, because the shift needs the
		// full size. Example: a box rect at x 100, y 200 with width 40 and height 60 becomes a
		// zero-size rectangle at x 120, y 230.
		union = getRect().union(getRect());
		union.x += union.width / 2;
		union.y += union.height / 2;
		union.height = union.width = 0;
		return union;
	}
	
	[LineNumberTable(new byte[] {
		161, 181, 116, 108, 105, 98,
		103, 111, 127, 2, 101
	})]
	public virtual void tightenBodyRects()
	{
		// Only paragraphs are tightened. For each one, calcRectangle measures the smallest
		// rectangle for its content, and the right edge moves in only when that measure is
		// smaller; it never moves out, and the left edge is untouched. Example: a right edge of
		// 500 with a measured right of 320 becomes 320, while a measured 600 leaves 500.
		Iterator iter = body.iterator();
		while (iter.hasNext())
		{
			Element ele = (Element) iter.next();
			if (ele.getType() != Element.TYPE_PARA)
				continue;
			ElementPara para = (ElementPara) ele;
			RectangleInt minRect = para.getElementBody().calcRectangle(para, 0, true);
			para.getRect().setRight(java.lang.Math.min(para.getRect().getRight(), minRect.getRight()));
		}
	}
	[LineNumberTable(565)]
	public virtual bool isInHeader()
	{
		// True when getParentOfType finds either a header or a footer above this box.
		return getParentOfType(Element.TYPE_HEADER)!=null || getParentOfType(Element.TYPE_FOOTER)!=null;
	}
	
	public virtual bool isProcessedEndElementEarly()
	{
		// Each constructor sets this to false, so it is never carried over from a source textbox.
		return processedEndElementEarly;
	}
	public virtual void setProcessedEndElementEarly(bool processedEndElementEarly)
	{
		this.processedEndElementEarly = processedEndElementEarly;
	}
	[LineNumberTable(new byte[] {
		161, 208, 104, 130, 100, 130,
		103, 115, 98, 104, 104, 98,
		115, 98, 104, 104, 98, 115,
		98, 104, 104, 98, 115, 98,
		104, 104, 98, 115, 98, 104,
		104, 98, 115, 98
	})]
	public override bool equals(object obj)
	{
		// The type check comes first, so null is rejected before the identity test. Two textboxes
		// are equal when their bodies and their inset, insetModeAuto, fitShapeToText, textAnchor
		// and layoutFlow all match, and a null field matches only null. Ids, chain links, sequence
		// and shape hooks are not compared.
		if (!(obj is ElementTextbox))
			return false;
		if (this == obj)
			return true;
		ElementTextbox other = (ElementTextbox) obj;
		if (!body.equals(other.body))
			return false;
		if (inset == null)
		{
			if (other.inset != null)
				return false;
		}
		else if (!inset.equals(other.inset))
			return false;
		if (insetModeAuto == null)
		{
			if (other.insetModeAuto != null)
				return false;
		}
		else if (!insetModeAuto.equals(other.insetModeAuto))
			return false;
		if (fitShapeToText == null)
		{
			if (other.fitShapeToText != null)
				return false;
		}
		else if (!fitShapeToText.equals(other.fitShapeToText))
			return false;
		if (textAnchor == null)
		{
			if (other.textAnchor != null)
				return false;
		}
		else if (!java.lang.Object.instancehelper_equals(textAnchor, other.textAnchor))
			return false;
		if (layoutFlow == null)
		{
			if (other.layoutFlow != null)
				return false;
		}
		else if (!java.lang.Object.instancehelper_equals(layoutFlow, other.layoutFlow))
			return false;
		return true;
	}
	[LineNumberTable(new byte[] {
		161, 247, 103, 113, 124, 124,
		124, 124, 124
	})]
	public override int hashCode()
	{
		// Combines the base hash with the body and the same five fields that equals compares,
		// multiplying by 31 at each step and using 0 for a null field.
		int result = base.hashCode();
		result = 31 * result + body.hashCode();
		result = 31 * result + (inset == null?0:inset.hashCode());
		result = 31 * result + (insetModeAuto == null?0:insetModeAuto.hashCode());
		result = 31 * result + (fitShapeToText == null?0:fitShapeToText.hashCode());
		result = 31 * result + (textAnchor == null?0:java.lang.Object.instancehelper_hashCode(textAnchor));
		result = 31 * result + (layoutFlow == null?0:java.lang.Object.instancehelper_hashCode(layoutFlow));
		return result;
	}
}
}

namespace net.obteren.document.element.word
{


[Serializable]
public partial class ElementTextboxEnd : ElementPsuedoEnd
{
	public virtual ElementTextbox getTextbox()
	{
		return (ElementTextbox) textbox;
	}
	/// <summary>
	/// Construct a copy of the element.
	/// </summary>
	/// <param name="src">the element to copy</param>
	[LineNumberTable(new byte[] {
		159, 183, 105, 108
	})]
	public ElementTextboxEnd(ElementTextboxEnd src) : base((Element) src)
	{
		// The copy points at the same textbox as src.
		this.textbox = src.textbox;
	}

	/// <summary>
	/// Construct the element.
	/// </summary>
	/// <param name="textbox">the textbox hidden within it</param>
	[LineNumberTable(new byte[] {
		159, 173, 104, 103
	})]
	public ElementTextboxEnd(ElementTextbox textbox)
	{
		this.textbox = textbox;
	}

	/// <summary>
	/// Duplicate the current element.
	/// </summary>
	/// <param name="copyProps">0 to duplicate all, or Element.COPYMODE_</param>
	/// <param name="copyBody">0 to duplicate all, or Element.BODYMODE_</param>
	/// <returns>the duplicate</returns>
	[LineNumberTable(54)]
	public virtual ElementTextboxEnd duplicate(int copyProps, int copyBody)
	{
		return new ElementTextboxEnd(this);
	}
	[LineNumberTable(68)]
	public override bool equals(object obj)
	{
		// Any two end markers are equal, whichever textbox they close.
		return obj is ElementTextboxEnd;
	}
	
	public override Element getStartElement()
	{
		
		return (Element)textbox;
	}
	/// <summary>
	/// The unique type of each class, and an attribute querying script can request.
	/// </summary>
	/// <returns>a unique number</returns>
	public override int getType()
	{
		return Element.TYPE_TEXTBOX_END;
	}
	public override string toString()
	{
		return "textBoxEnd";
	}
}
}

namespace net.obteren.format.htm.parse
{


[Serializable]
public class HtmlChar : net.obteren.document.element.ElementChar
{
	// meta data
	private HtmlTag creatorTag;
	/// <summary>
	/// The character this one was copied from, set by the copying constructor.
	/// </summary>
	private ElementChar prevChar;

	public virtual void setCreatorTag(HtmlTag tag){creatorTag = tag;}
	public virtual void setPrevChar(ElementChar prevChar){this.prevChar = prevChar;}
	[LineNumberTable(new byte[]{ 159, 156, 104, 105})]
	public HtmlChar(ElementPara para, HtmlTag creatorTag)
	{
		setCreatorTag(creatorTag);
	}
	[LineNumberTable(new byte[]{ 159, 161, 169, 103, 105})]
	public HtmlChar(ElementChar srcAndPrevChar, HtmlTag creatorTag) : base(srcAndPrevChar)
	{
		setCreatorTag(creatorTag);
		// The source is both copied by the base constructor and kept as the previous character.
		setPrevChar(srcAndPrevChar);
	}
	public virtual HtmlTag getCreatorTag()
	{
		return creatorTag;
	}
	public virtual ElementChar getPrevChar()
	{
		return prevChar;
	}
	[LineNumberTable(new byte[]{ 159, 185, 103, 104, 98, 112, 127, 22})]
	public override string toString()
	{
		string rVal = base.toString();
		if (creatorTag == null)
			return rVal;
		// Drops the last character of the base text and closes it again after adding the level.
		// Example: a base text x{a} with a tag at level 2 becomes x{a, level:2}. Without a creator
		// tag, the base text is returned unchanged.
		rVal = (java.lang.String.instancehelper_substring(rVal, 0, (java.lang.String.instancehelper_length(rVal) - 1)));
		rVal = ((new StringBuilder()).append(rVal).append(", level:").append(creatorTag.getLevel())).append("}").toString();
		return rVal;
	}
}
}

namespace net.obteren.format.xlsx
{


public partial class XlsxOutputBuilder : OpenXmlOutputBuilder
{
	[InnerClass(null, Modifiers.Private | Modifiers.Static)]
	internal partial class ExcelPict : XlsxOutputBuilder.ExcelDrawingBase
	{
		/// <summary>
		/// Return the OLE Object XML - used to save out chart objects.
		/// </summary>
		[LineNumberTable(3193)]
		public virtual string getOleObjectXml()
		{
			// Casts pict to ElementObject, so this applies only when the stored picture is one;
			// any other picture fails the cast.
			return ((net.obteren.document.element.ElementObject) pict).getXmlObject();
		}
		[LineNumberTable(new byte[] {
			172, 0, 105, 103, 109, 109
		})]
		public ExcelPict(net.obteren.document.element.ElementPict pict, int col, int row, net.obteren.document.PointInt orig)
		{
			this.pict = pict;
			// cellFrom holds the anchor cell as (column, row), and cellOrig is a new PointInt
			// built from orig.
			cellFrom = new net.obteren.document.PointInt(col, row);
			cellOrig = new net.obteren.document.PointInt(orig);
		}
	}
	[InnerClass(null, Modifiers.Private | Modifiers.Static)]
	internal class ExcelPicture : XlsxOutputBuilder.ExcelPict
	{
		/// <summary>
		/// Adds nothing to ExcelPict; only the class differs.
		/// </summary>
		[LineNumberTable(new byte[] {
			172, 15, 109
		})]
		public ExcelPicture(net.obteren.document.element.ElementPict pict, int col, int row, net.obteren.document.PointInt orig) : base(pict, col, row, orig)
		{
		}
	}
	[InnerClass(null, Modifiers.Private | Modifiers.Static)]
	internal class ExcelChart : XlsxOutputBuilder.ExcelPict
	{
		/// <summary>
		/// Adds nothing to ExcelPict; only the class differs.
		/// </summary>
		[LineNumberTable(new byte[] {
			172, 21, 109
		})]
		public ExcelChart(net.obteren.document.element.ElementPict pict, int col, int row, net.obteren.document.PointInt orig) : base(pict, col, row, orig)
		{
		}
	}
}
}
