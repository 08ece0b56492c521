/*
 * Models a textbox in the document tree. It holds a body of child elements, its box formatting
 * properties (inset, anchor, layout flow, fit-to-text), links to the previous and next textbox of
 * a chain, and presentation data (shape tree, raw txBody, placeholder idx and type, slide break
 * number). Constructors build it empty, copy another textbox with or without its body, convert a
 * plain block, or fill it from a fields object. Layout code reads the union of the body's
 * rectangles through getBodyRect and later trims paragraph widths with tightenBodyRects. The query
 * methods each scan the body in order.
 */
using System;
using System.Runtime.Serialization;
using net.obteren.document.element.drawing;
using net.obteren.env.xml;
using net.obteren.format.pptx;
using IKVM.Attributes;

namespace net.obteren.document.element.word {
	[Serializable]
	public partial class ElementTextbox : ElementBlock, IElementBody {
		// The textbox ids of a linked chain (null when unset) and whether its end element was handled before the layout reached it.
		internal java.lang.Integer _id;
		internal java.lang.Integer firstInChainId;
		internal java.lang.Integer sequence;
		internal bool processedEndElementEarly;

		/// <summary>
		/// Owned by this textbox: every constructor creates a fresh empty ListBody for it, and only
		/// the copy-mode constructor replaces it with a copy of the source body.
		/// </summary>
		internal global::net.obteren.document.ListBody body;
		internal global::net.obteren.document.BoolProperty fitShapeToText;
		internal global::net.obteren.document.StringProperty id;
		internal global::net.obteren.document.StringProperty idx;
		internal global::net.obteren.document.element.drawing.EdgeProperty inset;
		internal global::net.obteren.document.BoolProperty insetModeAuto;
		internal global::net.obteren.document.element.word.LayoutFlowProperty layoutFlow;
		internal global::net.obteren.document.StringProperty nextTextbox;
		/// <summary>
		/// Starts at -1 in every constructor. Only the copy-mode constructor and the fields
		/// constructor carry a value over.
		/// </summary>
		internal int slideBreakNumber;
		/// <summary>
		/// Like txBody, this is dropped by the plain copy constructor and kept by the copy-mode
		/// one.
		/// </summary>
		internal global::net.obteren.format.pptx.ShapeTree spTree;
		internal global::net.obteren.document.element.word.TextAnchorProperty textAnchor;
		internal global::net.obteren.env.xml.TinyElement txBody;
		internal global::net.obteren.document.StringProperty type;


		public virtual ElementTextbox getLinkPrevTextbox() {
			return linkPrevTextbox;
		}

		public virtual ElementTextbox getLinkNextTextbox() {
			return linkNextTextbox;
		}

		/// <summary>
		/// Plain copy with an empty body. String, bool and edge properties get new property
		/// objects, while anchor, flow, chain links and ids share the source's references. Shape
		/// tree, txBody and slideBreakNumber go back to their defaults, and
		/// processedEndElementEarly is not copied, so it is false.
		/// </summary>
		public ElementTextbox(ElementTextbox src) : base(src, false) {
			slideBreakNumber = -1;
			body = new ListBody(this);
			id = new StringProperty(src.id);
			nextTextbox = new StringProperty(src.nextTextbox);
			inset = new net.obteren.document.element.drawing.EdgeProperty(src.inset);
			insetModeAuto = new BoolProperty(src.insetModeAuto);
			fitShapeToText = new BoolProperty(src.fitShapeToText);
			textAnchor = src.textAnchor;
			layoutFlow = src.layoutFlow;
			linkNextTextbox = src.linkNextTextbox;
			linkPrevTextbox = src.linkPrevTextbox;
			textPastEndOfBox = src.textPastEndOfBox;
			_id = src._id;
			firstInChainId = src.firstInChainId;
			sequence = src.sequence;
			idx = new StringProperty(src.idx);
			type = new StringProperty(src.type);
			spTree = null;
			txBody = null;
		}

		/// <summary>
		/// Runs the plain copy first, then restores the presentation data and copies the body
		/// according to copyMode.
		/// </summary>
		public ElementTextbox(ElementTextbox src, int copyMode) : this(src) {
			spTree = src.spTree;
			txBody = src.txBody;
			slideBreakNumber = src.slideBreakNumber;
			body = net.obteren.document.element.Element.copyBody(this, src.body, copyMode);
		}

		public virtual LayoutFlowProperty getLayoutFlow() {
			if (layoutFlow == null)
				return DEFAULT_LAYOUT_FLOW;
			return layoutFlow;
		}

		/// <summary>
		/// copyProps is not used here; only copyBody decides how the body is copied.
		/// </summary>
		public virtual ElementTextbox duplicate(int copyProps, int copyBody) {
			return new ElementTextbox(this, copyBody);
		}

		public ElementTextbox() {
			slideBreakNumber = -1;
			body = new ListBody(this);
			id = new StringProperty();
			nextTextbox = new StringProperty();
			// The same four inset values as the block-converting constructor. The fields
			// constructor does not set them.
			inset = new net.obteren.document.element.drawing.EdgeProperty(java.lang.Integer.valueOf(144), java.lang.Integer.valueOf(72), java.lang.Integer.valueOf(144), java.lang.Integer.valueOf(72));
			insetModeAuto = new BoolProperty();
			fitShapeToText = new BoolProperty();
			linkPrevTextbox = null;
			linkNextTextbox = null;
			textPastEndOfBox = false;
			idx = new StringProperty();
			type = new StringProperty();
			spTree = null;
			txBody = null;
		}

		/// <summary>
		/// Converts a block into a textbox. It is the only constructor that sets a border, and it
		/// leaves layoutFlow and textAnchor null so their getters fall back to the defaults.
		/// </summary>
		public ElementTextbox(ElementBlock src) : base(src, false) {
			slideBreakNumber = -1;
			border = Border.fromTwips(1, 15, ColorProperty.BLACK);
			inset = new net.obteren.document.element.drawing.EdgeProperty(java.lang.Integer.valueOf(144), java.lang.Integer.valueOf(72), java.lang.Integer.valueOf(144), java.lang.Integer.valueOf(72));
			body = new ListBody(this);
			id = new StringProperty();
			nextTextbox = new StringProperty();
			insetModeAuto = new BoolProperty();
			fitShapeToText = new BoolProperty();
			textPastEndOfBox = false;
			idx = new StringProperty();
			type = new StringProperty();
			spTree = null;
			txBody = null;
		}

		/// <summary>
		/// Returns 0 both when unset and when set to 0. Call has_Id to tell these two apart.
		/// getFirstInChainId and getSequence follow the same rule.
		/// </summary>
		public virtual int get_Id() {
			return _id == null ? 0 : _id.intValue();
		}

		public virtual void set_Id(int id) {
			_id = java.lang.Integer.valueOf(id);
		}

		public virtual bool has_Id() {
			return _id != null;
		}

		public virtual int getFirstInChainId() {
			return firstInChainId == null ? 0 : firstInChainId.intValue();
		}

		public virtual void setFirstInChainId(int id) {
			firstInChainId = java.lang.Integer.valueOf(id);
		}

		public virtual bool hasFirstInChainId() {
			return firstInChainId != null;
		}

		public virtual int getSequence() {
			return sequence == null ? 0 : sequence.intValue();
		}

		public virtual void setSequence(int seq) {
			sequence = java.lang.Integer.valueOf(seq);
		}

		protected internal override net.obteren.document.element.drawing.WrapProperty defaultWrap() {
			return WRAP_NONE;
		}

		public virtual Element createElementEnd() {
			return new ElementTextboxEnd(this);
		}

		public virtual StringProperty getId() {
			return id;
		}

		public virtual StringProperty getNextTextbox() {
			return nextTextbox;
		}

		public virtual net.obteren.document.element.drawing.EdgeProperty getInset() {
			return inset;
		}

		public virtual BoolProperty getInsetModeAuto() {
			return insetModeAuto;
		}

		public virtual TextAnchorProperty getTextAnchor() {
			if (textAnchor == null)
				return DEFAULT_TEXT_ANCHOR;
			return textAnchor;
		}

		public virtual void setLayoutFlow(LayoutFlowProperty layoutFlow) {
			this.layoutFlow = layoutFlow;
		}

		public virtual void setLinkNextTextbox(ElementTextbox linkNextTextbox) {
			this.linkNextTextbox = linkNextTextbox;
		}

		public virtual void setLinkPrevTextbox(ElementTextbox linkPrevTextbox) {
			this.linkPrevTextbox = linkPrevTextbox;
		}

		public virtual bool isTextPastEndOfBox() {
			return textPastEndOfBox;
		}

		public virtual void setTextPastEndOfBox(bool textPastEndOfBox) {
			this.textPastEndOfBox = textPastEndOfBox;
		}

		public virtual void setTxBody(TinyElement _txBody) {
			txBody = _txBody;
		}

		public virtual TinyElement getTxBody() {
			return txBody;
		}

		public virtual int getSlideBreakNumber() {
			return slideBreakNumber;
		}

		public virtual void setSlideBreakNumber(int i) {
			slideBreakNumber = i;
		}

		public virtual void setSpTree(ShapeTree _spTree) {
			spTree = _spTree;
		}

		public virtual ShapeTree getSpTree() {
			return spTree;
		}

		public virtual StringProperty getPHIdx() {
			return idx;
		}

		public virtual StringProperty getPHType() {
			return type;
		}

		public override int getType() {
			return TYPE_TEXTBOX;
		}

		public virtual ListBody getElementBody() {
			return body;
		}

		public virtual bool isDynamic() {
			return false;
		}

		public virtual BoolProperty getFitShapeToText() {
			return fitShapeToText;
		}

		public override string toString() {
			return "textbox{vAlign:" + (textAnchor != null ? textAnchor.ToString() : "null") + ", " + base.toString() + "}";
		}

		public override string queryableName() {
			return "textboxes";
		}

		public virtual bool isLayoutVertical() {
			// Only flow values 1 and 3 count as vertical. The default flow has value 0, so a
			// textbox with no flow set reads as horizontal.
			int _val = (sbyte)getLayoutFlow().getValue();
			return _val == 1 || _val == 3;
		}

		/// <summary> 
		/// This will look through the body to see the min/max of their rectangles. It then returns the union of those rectangles. 
		/// If we have no body we return the middle of our rectangle. 
		/// 
		/// </summary>
		/// <returns> This will never return null. 
		/// </returns>
		public virtual RectangleInt getBodyRect() {
			// Builds the union of child rectangles. For example, paragraphs at x 0–100 and x
			// 50–300 give a union spanning 0–300, assuming union covers both operands.
			RectangleInt rct = null;
			java.util.Iterator it = body.iterator();
			while (it.hasNext()) {
				Element rec = (Element)it.next();
				RectangleInt rct2 = null;
				// Only paragraphs and tables contribute a rectangle. Any other child type leaves
				// rct2 null and is skipped.
				switch (rec.getType()) {
				case TYPE_PARA:
					rct2 = ((ElementPara)rec).getRect();
					break;
				case TYPE_TABLE:
					net.obteren.env.TRAP.trap();
					rct2 = ((net.obteren.document.element.table.ElementTable)rec).getRect();
					break;
				}
				// A paragraph or table whose getRect returns null is skipped too, so it cannot
				// reset the union.
				if (rct2 == null)
					continue;
				if (rct == null) {
					rct = rct2;
				} else {
					rct = rct.union(rct2);
				}
			}

			if (rct != null)
				return rct;
			net.obteren.env.TRAP.trap();
			// With no contributing children, the box's own rectangle is collapsed to a zero-size
			// point at its centre. For example, x 100 and width 400 give x 300 and width 0.
			rct = getRect();
			rct.x += rct.width / 2;
			rct.y += rct.height / 2;
			rct.width = rct.height = 0;
			return rct;
		}

		/// <summary> 
		/// This is called at the end of the document. For each para in the body it limits the right of the para's rectangle to the right of its computed rectangle. 
		/// 
		/// </summary>
		public virtual void tightenBodyRects() {
			// Tables and other non-paragraph children keep their rectangles unchanged.
			java.util.Iterator it = body.iterator();
			while (it.hasNext()) {
				Element el = (Element)it.next();
				if (el.getType() != TYPE_PARA)
					continue;
				ElementPara para = (ElementPara)el;
				// We never had the relative right computed correctly, so at this point all we know is an estimate. We do know the left. So take the distance the para is away from the 
				// textbox left and limit it to the right of the textbox. 
				RectangleInt rctCalc = para.getElementBody().calcRectangle(para, 0, true);
				// Taking the minimum means a paragraph can only narrow, never widen. A right edge
				// of 5000 with a computed right of 4200 becomes 4200, while a computed right of
				// 6000 leaves it at 5000.
				para.getRect().setRight(java.lang.Math.min(para.getRect().getRight(), rctCalc.getRight()));

			}
		}

		/// <summary>
		/// Only non-null entries of the fields object are applied. Property fields without an entry
		/// here (such as id, inset or idx) stay null, unlike in the other constructors. The body
		/// always starts empty.
		/// </summary>
		public ElementTextbox(net.obteren.document.atweb.ElementTextboxFields fields) : base(fields) {
			slideBreakNumber = -1;
			if (fields.id != null) {
				id = fields.id;
			}
			if (fields.inset != null) {
				inset = fields.inset;
			}
			if (fields.insetModeAuto != null) {
				insetModeAuto = fields.insetModeAuto;
			}
			if (fields.fitShapeToText != null) {
				fitShapeToText = fields.fitShapeToText;
			}
			if (fields.textAnchor != null) {
				textAnchor = fields.textAnchor;
			}
			if (fields.layoutFlow != null) {
				layoutFlow = fields.layoutFlow;
			}
			if (fields.nextTextbox != null) {
				nextTextbox = fields.nextTextbox;
			}
			if (fields.linkNextTextbox != null) {
				linkNextTextbox = fields.linkNextTextbox;
			}
			if (fields.linkPrevTextbox != null) {
				linkPrevTextbox = fields.linkPrevTextbox;
			}
			if (fields.textPastEndOfBox != null) {
				textPastEndOfBox = fields.textPastEndOfBox.booleanValue();
			}
			if (fields.idx != null) {
				idx = fields.idx;
			}
			if (fields.type != null) {
				type = fields.type;
			}
			if (fields.spTree != null) {
				spTree = fields.spTree;
			}
			if (fields.txBody != null) {
				txBody = fields.txBody;
			}
			if (fields.slideBreakNumber != null) {
				slideBreakNumber = fields.slideBreakNumber.intValue();
			}
			body = new ListBody(this);
		}

		/// <summary>
		/// Forwards both copy arguments unchanged to duplicate.
		/// </summary>
		public override Element __nc300ce21ddeb9bdf232e1829(int i1,int i2) { return duplicate(i1,i2); }
		protected ElementTextbox(SerializationInfo info, StreamingContext context) : base(info, context) {}
		static ElementTextbox() {
			WRAP_NONE = new net.obteren.document.element.drawing.WrapProperty(110);
			DEFAULT_TEXT_ANCHOR = new TextAnchorProperty(0);
			DEFAULT_LAYOUT_FLOW = new LayoutFlowProperty(0);
		}

		// meta data on this element
		private ElementTextbox linkNextTextbox;

		private ElementTextbox linkPrevTextbox;

		private bool textPastEndOfBox = false;

		internal static readonly WrapProperty WRAP_NONE = new WrapProperty(110);

		internal static readonly TextAnchorProperty DEFAULT_TEXT_ANCHOR = new TextAnchorProperty(0);

		internal static readonly LayoutFlowProperty DEFAULT_LAYOUT_FLOW = new LayoutFlowProperty(0);

		[LineNumberTable(new byte[] {
			161, 66, 127, 1, 104, 109,
			130, 104, 115, 130, 98
		})]
		public virtual bool isEmpty()
		{
			// Paragraphs count as empty according to their own isEmpty test, and ElementText
			// children count as empty when their text has length zero. Every other child type is
			// ignored, so a body holding only such children, or no children at all, is empty.
			java.util.Iterator iter = getElementBody().iterator();
			while (iter.hasNext())
			{
				Element ele = (Element)iter.next();
				if (ele is ElementPara)
				{
					if (!((ElementPara) ele).isEmpty())
						return false;
					continue;
				}
				// Reached only for non-paragraph children, because the paragraph branch always
				// returns or continues.
				if (ele is ElementText && java.lang.String.instancehelper_length(((ElementText) ele).getText()) > 0)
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
			// Paragraphs are judged by the length of getAllText, not by their isEmpty test as in
			// isEmpty. An empty body returns false.
			java.util.Iterator iter = getElementBody().iterator();
			while (iter.hasNext())
			{
				Element ele = (Element)iter.next();
				if (ele is ElementPara)
				{
					if (java.lang.String.instancehelper_length(((ElementPara) ele).getAllText()) > 0)
						return true;
					continue;
				}
				if (ele is ElementText && java.lang.String.instancehelper_length(((ElementText) ele).getText()) > 0)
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
			// Returns at the first child whose type matches; an empty body gives false.
			java.util.Iterator iter = getElementBody().iterator();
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
			// Scans the whole body so that the final match wins. It returns null when no child has
			// that type.
			Element last = null;
			java.util.Iterator iter = getElementBody().iterator();
			while (iter.hasNext())
			{
				Element e = (Element)iter.next();
				if (e.getType() == type)
					last = e;
			}
			return last;
		}

		[LineNumberTable(565)]
		public virtual bool isInHeader()
		{
			// A box inside a footer counts as well as one inside a header: footers are header
			// elements too (type TYPE_HEADER), told apart by their index.
			return getParentOfType(Element.TYPE_HEADER)!=null;
		}

		public virtual bool isProcessedEndElementEarly()
		{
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
			// The type check comes first, so null and objects of other types return false before
			// the identity check.
			if (!(obj is ElementTextbox))
				return false;
			if (this == obj)
				return true;
			ElementTextbox other = (ElementTextbox) obj;
			// Equality covers the body plus inset, insetModeAuto, fitShapeToText, textAnchor and
			// layoutFlow, with two nulls counting as equal. Ids, chain links, placeholder data and
			// base-class state are not compared.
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
			// Starts from the base hash and folds in the body and the same five properties, each
			// step multiplying by 31. A null property adds 0.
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
