/*
 * Models a text box as a block element that owns a ListBody of child elements such as paragraphs
 * and tables. It also holds box settings: id, next-textbox name, inset, fit-to-shape, text anchor,
 * layout flow, links to neighbouring boxes, chain id and sequence, placeholder idx and type, and
 * slide data (spTree, txBody, slideBreakNumber). The one-argument copy constructor copies the
 * settings but starts with an empty body and no slide data. The two-argument constructor, which
 * duplicate uses, then adds the slide data and a copied body. getBodyRect and tightenBodyRects
 * work on the layout rectangles of the child paragraphs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.document.element.drawing;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format.pptx;

namespace net.obteren.document.element.word
{
  [Implements(new string[] {"net.obteren.document.IElementBody"})]
  [Serializable]
  public partial class ElementTextbox : ElementBlock, IElementBody
  {
    [SpecialName]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void __clinit()
    {
    }

    public virtual ElementTextbox getLinkPrevTextbox()
    {
      return this.linkPrevTextbox;
    }

    public virtual ElementTextbox getLinkNextTextbox()
    {
      return this.linkNextTextbox;
    }

    public virtual BoolProperty getFitShapeToText()
    {
      return this.fitShapeToText;
    }

    [LineNumberTable(new byte[] {65, 234, 30, 231, 100, 108, 113, 113, 118, 113, 113, 140, 140, 108, 108, 140, 108, 108, 140, 113, 113, 103, 103})]
    public ElementTextbox(ElementTextbox src)
      : base((ElementBlock) src, false)
    {
      // Starts at -1 here even when copying. Only the two-argument constructor carries over the
      // source's value.
      this.slideBreakNumber = -1;
      // Creates an empty body owned by this element. The two-argument constructor replaces it with
      // a copied body.
      this.body = new ListBody((Element) this);
      this.id = new StringProperty(src.id);
      this.nextTextbox = new StringProperty(src.nextTextbox);
      this.inset = new EdgeProperty(src.inset);
      this.insetModeAuto = new BoolProperty(src.insetModeAuto);
      this.fitShapeToText = new BoolProperty(src.fitShapeToText);
      // The anchor, layout flow and neighbour links are plain reference assignments. The copy
      // therefore points at the same neighbouring ElementTextbox objects as the source, not at
      // copies of them.
      this.textAnchor = src.textAnchor;
      this.layoutFlow = src.layoutFlow;
      this.linkNextTextbox = src.linkNextTextbox;
      this.linkPrevTextbox = src.linkPrevTextbox;
      this.textPastEndOfBox = src.textPastEndOfBox;
      // These three are boxed Integer values, and null means unset. Their getters report 0 for
      // null, so has_Id and hasFirstInChainId are the way to tell unset apart from an explicit 0.
      this._id = src._id;
      this.firstInChainId = src.firstInChainId;
      this.sequence = src.sequence;
      this.idx = new StringProperty(src.idx);
      this.type = new StringProperty(src.type);
      // The shape tree and text body are not carried over by this constructor. Only the
      // two-argument constructor copies them.
      this.spTree = null;
      this.txBody = null;
    }

    [LineNumberTable(new byte[] {97, 105, 108, 108, 108, 115})]
    public ElementTextbox(ElementTextbox src, int copyMode)
      : this(src)
    {
      this.spTree = src.spTree;
      this.txBody = src.txBody;
      this.slideBreakNumber = src.slideBreakNumber;
      // Runs after this(src) has set up every other field. It replaces the empty body with the
      // result of copyBody for the source body and the given copyMode.
      this.body = copyBody(this, src.body, copyMode);
    }

    public virtual LayoutFlowProperty getLayoutFlow()
    {
      // layoutFlow stays null unless it is copied or set, so callers receive DEFAULT_LAYOUT_FLOW
      // (value 0) instead of null.
      if ((object) this.layoutFlow == null)
        return  ElementTextbox.DEFAULT_LAYOUT_FLOW;
      return this.layoutFlow;
    }

    [LineNumberTable((ushort) 228)]
    public virtual ElementTextbox duplicate(int copyProps, int copyBody)
    {
      // copyBody is passed through as the copy mode for the child elements. copyProps does not
      // change the result.
      return  new ElementTextbox(this, copyBody);
    }

    [LineNumberTable(new byte[] {41, 232, 54, 231, 76, 108, 107, 107, 127, 19, 107, 139, 114, 135, 107, 107, 103, 103})]
    public ElementTextbox()
    {
      this.slideBreakNumber = -1;
      this.body = new ListBody((Element) this);
      this.id = new StringProperty();
      this.nextTextbox = new StringProperty();
      this.inset = new EdgeProperty(Integer.valueOf(144), Integer.valueOf(72), Integer.valueOf(144), Integer.valueOf(72));
      this.insetModeAuto = new BoolProperty();
      this.fitShapeToText = new BoolProperty();
      this.linkPrevTextbox = null;
      this.linkNextTextbox = null;
      this.textPastEndOfBox = false;
      this.idx = new StringProperty();
      this.type = new StringProperty();
      this.spTree = null;
      this.txBody = null;
    }

    // Turns an existing block into a text box. The base constructor receives the block, and this
    // constructor adds a default border and inset. The neighbour links, layout flow and text
    // anchor stay null, so the getters fall back to the static defaults.
    [LineNumberTable(new byte[] {110, 234, 159, 177, 231, 160, (byte) 82, 179, 159, 19, 108, 107, 107, 107, 139, 135, 107, 107, 103, 103})]
    public ElementTextbox(ElementBlock src)
      : base(src, false)
    {
      this.slideBreakNumber = -1;
      this.border = Border.fromTwips(1, 15, ColorProperty.BLACK);
      this.inset = new EdgeProperty(Integer.valueOf(144), Integer.valueOf(72), Integer.valueOf(144), Integer.valueOf(72));
      this.body = new ListBody((Element) this);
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

    [LineNumberTable((ushort) 183)]
    public virtual int get_Id()
    {
      // Reports 0 when no id has been set. Use has_Id to tell that case apart from a stored 0.
      if (this._id == null)
        return 0;
      return this._id.intValue();
    }

    [LineNumberTable(new byte[] {160, 73, 108})]
    public virtual void set_Id(int id)
    {
      this._id = Integer.valueOf(id);
    }

    public virtual bool has_Id()
    {
      return this._id != null;
    }

    [LineNumberTable((ushort) 195)]
    public virtual int getFirstInChainId()
    {
      if (this.firstInChainId == null)
        return 0;
      return this.firstInChainId.intValue();
    }

    [LineNumberTable(new byte[] {160, 85, 108})]
    public virtual void setFirstInChainId(int id)
    {
      this.firstInChainId = Integer.valueOf(id);
    }

    public virtual bool hasFirstInChainId()
    {
      return this.firstInChainId != null;
    }

    [LineNumberTable((ushort) 207)]
    public virtual int getSequence()
    {
      // Also reports 0 when unset. Unlike the id and chain id, the sequence has no has-method, so
      // an unset sequence cannot be told apart from 0 here.
      if (this.sequence == null)
        return 0;
      return this.sequence.intValue();
    }

    [LineNumberTable(new byte[] {160, 97, 108})]
    public virtual void setSequence(int seq)
    {
      this.sequence = Integer.valueOf(seq);
    }

    protected internal override WrapProperty defaultWrap()
    {
      // Text boxes default to the shared WRAP_NONE property built in the static constructor.
      return  ElementTextbox.WRAP_NONE;
    }

    [LineNumberTable((ushort) 237)]
    public virtual Element createElementEnd()
    {
      // The end marker keeps a reference back to this textbox as its start.
      return  (Element) new ElementTextboxEnd(this);
    }

    public virtual StringProperty getId()
    {
      return  this.id;
    }

    public virtual StringProperty getNextTextbox()
    {
      return  this.nextTextbox;
    }

    public virtual EdgeProperty getInset()
    {
      return  this.inset;
    }

    public virtual BoolProperty getInsetModeAuto()
    {
      return  this.insetModeAuto;
    }

    public virtual TextAnchorProperty getTextAnchor()
    {
      // Falls back to DEFAULT_TEXT_ANCHOR (value 0) when no anchor is stored.
      if ((object) this.textAnchor == null)
        return  ElementTextbox.DEFAULT_TEXT_ANCHOR;
      return this.textAnchor;
    }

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
      return this.textPastEndOfBox;
    }

    public virtual void setTextPastEndOfBox(bool textPastEndOfBox)
    {
      int num = textPastEndOfBox ? 1 : 0;
      this.textPastEndOfBox = num != 0;
    }

    public virtual void setTxBody(TinyElement _txBody)
    {
      this.txBody = _txBody;
    }

    public virtual TinyElement getTxBody()
    {
      return  this.txBody;
    }

    public virtual int getSlideBreakNumber()
    {
      return  this.slideBreakNumber;
    }

    public virtual void setSlideBreakNumber(int i)
    {
      this.slideBreakNumber = i;
    }

    public virtual void setSpTree(ShapeTree _spTree)
    {
      this.spTree = _spTree;
    }

    public virtual ShapeTree getSpTree()
    {
      return  this.spTree;
    }

    public virtual StringProperty getPHIdx()
    {
      return  this.idx;
    }

    public virtual StringProperty getPHType()
    {
      return  this.type;
    }

    public override int getType()
    {
      return  29;
    }

    public virtual ListBody getElementBody()
    {
      return  this.body;
    }

    public virtual bool isDynamic()
    {
      return  false;
    }

    [LineNumberTable((ushort) 436)]
    public override string toString()
    {
      // Reads the textAnchor field directly rather than calling getTextAnchor. An unset anchor
      // therefore prints as "null", not as the default.
      return new StringBuilder().append("textbox{vAlign:").append((object) this.textAnchor != null ? java.lang.Object.instancehelper_toString((object) this.textAnchor) : "null").append(", ").append(base.toString()).append("}").toString();
    }

    public override string queryableName()
    {
      return  "textboxes";
    }

    [LineNumberTable(new byte[] {161, 79, 109})]
    public virtual bool isLayoutVertical()
    {
      // Reads the effective flow, defaults included, so an unset flow (0) counts as not vertical.
      // Only the values 1 and 3 return true.
      int num = (sbyte) this.getLayoutFlow().getValue();
      return num == 1 || num == 3;
    }

    [LineNumberTable(new byte[] {161, 90, 130, 119, 108, 98, 152, 101, 108, 130, 172, 99, 101, 99, 132, 104, 133, 99, 162, 101, 103, 117, 117, 119})]
    public virtual RectangleInt getBodyRect()
    {
      RectangleInt rectangleInt1 = null;
      Iterator iterator = this.body.iterator();
      while (iterator.hasNext())
      {
        Element element = (Element) iterator.next();
        RectangleInt rectangleInt2 = null;
        // Only paragraphs (code 6) and tables (code 15) contribute a rectangle. Every other child
        // type, and any child whose rectangle is null, is skipped.
        switch (element.getType())
        {
          case 6:
            rectangleInt2 = ((ElementPara) element).getRect();
            break;
          case 15:
            TRAP.trap();
            rectangleInt2 = ((ElementTable) element).getRect();
            break;
        }
        if (rectangleInt2 != null)
        {
          // The first rectangle found seeds the result, and each later one is merged in with
          // union, giving the smallest box that covers all of them.
          if (rectangleInt1 == null)
            rectangleInt1 = rectangleInt2;
          else
            rectangleInt1 = rectangleInt1.union(rectangleInt2);
        }
      }
      if (rectangleInt1 != null)
        return rectangleInt1;
      TRAP.trap();
      // When no child supplies a rectangle, the result is a zero-size rectangle at the centre of
      // the textbox's own rect. For example, x=100, y=40, width=200, height=60 gives x=200, y=70,
      // width 0, height 0. Integer division rounds odd sizes down.
      RectangleInt rectangleInt5 = this.getRect();
      rectangleInt5.x += rectangleInt5.width / 2;
      rectangleInt5.y += rectangleInt5.height / 2;
      rectangleInt5.height = 0;
      rectangleInt5.width = 0;
      return rectangleInt5;
    }

    [LineNumberTable(new byte[] {161, 132, 116, 108, 105, 98, 103, 111, 127, 2, 101})]
    public virtual void tightenBodyRects()
    {
      // Only paragraphs are adjusted, and tables and other children are left alone.
      Iterator iterator = this.body.iterator();
      while (iterator.hasNext())
      {
        Element element = (Element) iterator.next();
        if (element.getType() == 6)
        {
          ElementPara elementPara = (ElementPara) element;
          // Measures the paragraph's content with calcRectangle, then moves the right edge to
          // whichever is smaller, the current or the measured one. The edge can therefore only
          // move left: a right edge of 500 measured at 420 becomes 420, but one measured at 600
          // stays 500.
          RectangleInt rectangleInt = elementPara.getElementBody().calcRectangle((Element) elementPara, 0, true);
          elementPara.getRect().setRight(java.lang.Math.min(elementPara.getRect().getRight(), rectangleInt.getRight()));
        }
      }
    }

    // Used by runtime serialization, which the [Serializable] attribute allows. It only forwards
    // to the base class.
    [HideFromJava]
    protected ElementTextbox(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    [LineNumberTable(new byte[] {159, 134, 165, 236, 112, 107})]
    static ElementTextbox()
    {
      ElementBlock.__clinit();
      // Builds the shared default objects that defaultWrap, getTextAnchor and getLayoutFlow
      // return. Every textbox that falls back to a default gets these same instances.
      ElementTextbox.WRAP_NONE = new WrapProperty((byte) 110);
      ElementTextbox.DEFAULT_TEXT_ANCHOR = new TextAnchorProperty((byte) 0);
      ElementTextbox.DEFAULT_LAYOUT_FLOW = new LayoutFlowProperty((byte) 0);
    }
  }
}
