/*
 * Models a paragraph in the document tree as a body list of child elements, a paragraph property
 * set, a layout rectangle, and bullet, line-count and page-number state, plus optional pPr and
 * endParaRPr property holders that are only created when first needed. Every constructor sets
 * startAt to 1 and leaves body, props and rect in place, either fresh from ctor or copied from a
 * source paragraph, with the (src, copyProps, copyBody) form choosing how properties and body are
 * copied. Layout code sizes lines through getLineWidth and getLineStart, refreshes the rectangle
 * from the body with recalcRect, and clears layout state with reset or resetLayout. Queries such
 * as isEmpty, isMetaOnly, hasBlocks and getTopBottomBlock walk the body to classify its content,
 * while getAllText and simpleHTML flatten it into strings. nextPage and previousPage link a
 * paragraph to the neighbouring ElementPara pieces used by the IElementPageBreak methods.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using net.obteren;
using net.obteren.document.element.@field;
using net.obteren.document.element.drawing;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.tags;
using net.obteren.util;
using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using StreamingContext = System.Runtime.Serialization.StreamingContext;

namespace net.obteren.document.element
{
	[Serializable()]
	[Implements(new string[]{"net.obteren.document.IElementBody", "net.obteren.document.element.IElementPageBreak"})]
	public partial class ElementPara : ElementLine, IElementBody, IElementPageBreak
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		new public static void __clinit()
		{
		}
		
		[LineNumberTable(new byte[]{45, 232, 32, 236, 97, 104})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementPara() : base()
		{
			// startAt is created before anything else in each constructor; setStartAt writes
			// through this object, so it must never be null.
			startAt = new IntProperty(1);
			// ctor builds the body, props and rect and then calls reset(), which gives bullet "*",
			// numLines 1 and pageNum 1.
			ctor();
		}
		
		public virtual ElementParaProps getProps()
		{
			return props;
		}
		
		public virtual ListBody getElementBody()
		{
			return body;
		}
		
		[LineNumberTable(new byte[]{162, 134, 117, 98, 110, 98})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isEmpty()
		{
			// A null or empty body counts as empty. A single element counts as empty only when it
			// is an ElementChar, which this class otherwise reads only for run properties such as
			// font size. For example, [ElementChar] gives true, while [ElementChar, ElementText]
			// gives false even when the text is blank.
			if (body == null || body.size() == 0)
			{
				return true;
			}
			if (body.size() > 1)
			{
				return false;
			}
			return body.getFirst() is ElementChar;
		}
		
		[LineNumberTable(new byte[]
								{
									92, 233, 159, 177, 236, 160, 80, 108, 108, 113, 108, 108, 108, 108, 104, 113, 
									104, 145, 152, 108, 194, 215 ,115
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementPara(ElementPara src, int copyProps, int copyBody) : base((ElementLine) src)
							{
								// Scalar fields are copied directly. The rectangle is a new
								// RectangleInt built from the source, so later layout changes to
								// one paragraph's rect do not move the other's.
								this.startAt = new IntProperty(1);
								this.bullet = src.bullet;
								this.bulletX = src.bulletX;
								this.rect = new RectangleInt(src.rect);
								this.collapsed = src.collapsed;
								this.numLines = src.numLines;
								this.pageNum = src.pageNum;
								this.styleApplied = src.styleApplied;
								// The property holders are copied only when the source has them;
								// otherwise they stay null until lazyCreatePropProp makes them on
								// first access.
								if (src.pPr != null)
								{
									this.pPr = new TinyElementProperty(src.pPr);
								}
								if (src.endParaRPr != null)
								{
									this.endParaRPr = new TinyElementProperty(src.endParaRPr);
								}
								// Copy modes 1, 2 and 3 clone the source properties and mode 0
								// creates fresh defaults. For any other value props keeps whatever
								// the base constructor left.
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
								// The body is copied last, with this paragraph passed to
								// Element.copyBody together with the copyBody mode from the
								// caller.
								this.body = Element.copyBody(this, src.body, copyBody);
							}

        [LineNumberTable(178), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ElementPara duplicate(int copyProps, int copyBody)
							{
								// Passes both modes straight to the copy constructor, so the
								// switch on copyProps applies here too.
								return new ElementPara(this, copyProps, copyBody);
							}

        public virtual RectangleInt getRect()
							{
								return this.rect;
							}

        [LineNumberTable(new byte[]
								{
									163, 45, 102, 121, 103, 104, 116, 104, 152, 130
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getAllText()
							{
								// DocIterator walks the body. Text elements add their raw text,
								// BaseTag elements add safeToText() encoded by XmlParser.encode,
								// and every other element adds nothing. For example, a body of
								// ElementChar, text "Hi" and a tag gives "Hi" followed by the
								// encoded tag text.
								java.lang.StringBuilder stringBuilder=new java.lang.StringBuilder();
								DocIterator.__clinit();
								DocIterator docIterator=new DocIterator(this.body);
								while (docIterator.hasNext())
								{
									Element element=docIterator.next();
									if (element is ElementText)
									{
										stringBuilder.append(((ElementText) element).getText());
									}
									else
									{
										if (element is BaseTag)
										{
											stringBuilder.append(XmlParser.encode(((BaseTag) element).safeToText(), true));
										}
									}
								}
								return stringBuilder.toString();
							}

        [LineNumberTable(new byte[]
								{
									160, 131, 108, 108, 107, 104
								}), MethodImpl(MethodImplOptions.NoInlining)]
		private void ctor()
							{
								// rect has to exist before reset() runs, because reset calls
								// resetLayout, which calls rect.zero(); with rect still null that
								// call would throw.
								this.body = new ListBody(this);
								this.props = new ElementParaProps(this);
								this.rect = new RectangleInt();
								this.reset();
							}

        [LineNumberTable(new byte[]
								{
									160, 185, 103, 137, 108, 140, 108, 108, 108, 140, 
									113
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void assign(ElementPara src)
							{
								// The base class state is assigned first. assign(src, 47) then
								// copies props and the two property holders, and the remaining
								// lines copy the scalar fields and give this paragraph its own
								// copy of the rectangle. startAt, the body elements and the page
								// links are not touched here.
								base.assign(src);
								this.assign(src, 47);
								this.bullet = src.bullet;
								this.bulletX = src.bulletX;
								this.numLines = src.numLines;
								this.pageNum = src.pageNum;
								this.styleApplied = src.styleApplied;
								this.collapsed = src.collapsed;
								this.rect = new RectangleInt(src.rect);
							}

        [LineNumberTable(new byte[]
								{
									160, 157, 102, 140, 107, 103, 103, 103, 135, 103
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void reset()
							{
								// resetLayout runs first and zeroes the rectangle and numLines.
								// props is then replaced with a fresh default set, which discards
								// any properties set before. body, startAt, pPr and endParaRPr
								// keep their contents.
								this.resetLayout();
								this.props = new ElementParaProps(this);
								this.bullet = "*";
								this.bulletX = 0;
								this.numLines = 1;
								this.pageNum = 1;
								this.styleApplied = false;
								this.collapsed = false;
							}

        [LineNumberTable(new byte[]
								{
									160, 111, 102, 107, 103
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public override void resetLayout()
							{
								// The existing rectangle is zeroed in place rather than replaced,
								// so any caller holding the object from getRect sees the change.
								base.resetLayout();
								this.rect.zero();
								this.numLines = 1;
							}

        [LineNumberTable(new byte[]
								{
									160, 208, 145, 104, 102, 146, 104, 102, 148
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void assign(ElementPara src, int mode)
							{
								// props is assigned unconditionally, so src.props must not be
								// null. lazyCreatePropProp makes both holders at once, so copying
								// only a pPr still leaves this paragraph with an endParaRPr
								// holder. mode is passed unchanged to each
								// TinyElementProperty.assign.
								this.props.assign(src.props);
								if (src.pPr != null)
								{
									this.lazyCreatePropProp();
									this.pPr.assign(src.pPr, mode);
								}
								if (src.endParaRPr != null)
								{
									this.lazyCreatePropProp();
									this.endParaRPr.assign(src.endParaRPr, mode);
								}
							}

        [LineNumberTable(new byte[]
								{
									160, 170, 104, 112, 104, 112
								}), MethodImpl(MethodImplOptions.NoInlining)]
		private void lazyCreatePropProp()
							{
								// Each holder is created only if missing and is tagged "a:pPr" or
								// "a:endParaRPr". Existing holders are kept, so repeated calls
								// change nothing.
								if (this.pPr == null)
								{
									this.pPr = new TinyElementProperty("a:pPr");
								}
								if (this.endParaRPr == null)
								{
									this.endParaRPr = new TinyElementProperty("a:endParaRPr");
								}
							}

        [LineNumberTable(new byte[]
								{
									162, 244, 117, 98, 98, 127, 1, 191, 9, 98, 
									130, 104, 98, 130
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isMetaOnly()
							{
								// Unlike isEmpty, an empty body gives false here, because there is
								// no meta element in it.
								if (this.body == null || this.body.size() == 0)
								{
									return false;
								}
								// Breaks, marks, mark ends and import start and end elements set
								// hasMeta, and ElementChar is passed over. Any other element ends
								// the check with false. For example, [ElementChar, ElementBreak]
								// gives true, [ElementChar] gives false because hasMeta stays
								// false, and [ElementBreak, ElementText] gives false.
								bool hasMeta=false;
								java.util.Iterator iterator=this.body.iterator();
								while (iterator.hasNext())
								{
									Element element=(Element) iterator.next();
									if (element is ElementBreak || element is ElementMark || element is ElementMarkEnd || element is ElementImportStart || element is ElementImportEnd)
									{
										hasMeta = true;
									}
									else
									{
										if (!(element is ElementChar))
										{
											return false;
										}
									}
								}
								return hasMeta;
							}

        public virtual ElementPara getNextPage()
							{
								return this.nextPage;
							}

        public virtual ElementPara getPreviousPage()
							{
								return this.previousPage;
							}

        public virtual IntProperty getStartAt()
							{
								return this.startAt;
							}

        [LineNumberTable(new byte[]{10, 110})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setStartAt(int i)
		{
			// The value is written into the existing IntProperty instead of replacing it, so an
			// object obtained earlier from getStartAt sees the new value.
			this.startAt.setValue(i);
		}
		
		[LineNumberTable(new byte[]
								{
									58, 233, 19, 236, 111, 107, 103, 135, 124, 139, 
									151, 105
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementPara(ElementPara src) : base((ElementLine) src)
							{
								// This copy constructor starts from the same defaults as reset and
								// creates a new, separate ListBody built from the source body's
								// size. Nothing in this constructor copies the source's body
								// elements itself.
								this.startAt = new IntProperty(1);
								this.bullet = "*";
								this.numLines = 1;
								this.pageNum = 1;
								ListBody.__clinit();
								this.body = new ListBody(src.body.size(), this);
								this.rect = new RectangleInt();
								ElementParaProps.__clinit();
								this.props = new ElementParaProps(this, src.props);
								// assign(src) runs last, so the scalar fields, the property
								// holders and a fresh copy of the rectangle come from the source.
								this.assign(src);
							}

        [LineNumberTable(new byte[]
								{
									77, 232, 0, 236, 160, 65, 102, 109, 103
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementPara(ElementParaProps paraProps)
							{
								// ctor creates default props first; they are then replaced by a
								// set built from the given paraProps.
								this.startAt = new IntProperty(1);
								this.ctor();
								this.props = new ElementParaProps(this, paraProps);
								this.pageNum = 1;
							}

        [LineNumberTable(new byte[]{160, 84, 108})]
        public virtual void setPreviousPage(Element previous)
							{
								// The argument is cast to ElementPara. null is accepted, but any
								// other Element type throws InvalidCastException. setNextPage
								// follows the same rule.
								this.previousPage = (ElementPara) previous;
							}

        [LineNumberTable(new byte[]{160, 104, 108})]
        public virtual void setNextPage(Element next)
							{
								this.nextPage = (ElementPara) next;
							}

        [LineNumberTable(239), MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode()
							{
								// Combines the base hash with the props hash by XOR.
								return base.hashCode() ^ this.props.hashCode();
							}

        [LineNumberTable(new byte[]
								{
									159, 78, 98, 111, 99, 137, 113, 145
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void recalcRect(bool calculateX)
							{
								// body.calcRectangle measures the body. With calculateX, the whole
								// rectangle is replaced by the result. Otherwise only y and height
								// are taken, so x and width are kept. For example, rect {x 100,
								// width 5000} and a result of {x 0, y 720, width 4000, height 240}
								// give {x 100, y 720, width 5000, height 240}.
								RectangleInt rectangleInt=this.body.calcRectangle(this, 0, false);
								if (calculateX)
								{
									this.rect = rectangleInt;
								}
								else
								{
									this.rect.y = rectangleInt.y;
									this.rect.height = rectangleInt.height;
								}
							}

        [LineNumberTable(new byte[]
								{
									160, 231, 104, 130, 135, 105, 130, 115, 130, 110, 
									162, 115, 226, 72
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
							{
								// The type test comes before the cast so that the cast cannot
								// fail. Only the base state, props, numLines and rect are compared
								// here; bullet, bulletX, pageNum, collapsed and styleApplied play
								// no part.
								if (!(obj is ElementPara))
								{
									return false;
								}
								ElementPara elementPara=(ElementPara) obj;
								if (!base.equals(obj))
								{
									return false;
								}
								if (!this.props.equals(elementPara.props))
								{
									return false;
								}
								if (elementPara.numLines != this.numLines)
								{
									return false;
								}
								if (!this.rect.equals(elementPara.rect))
								{
									return false;
								}
								return true;
							}

        public override int getType()
							{
								return 6;
							}

        [LineNumberTable(new byte[]
								{
									159, 43, 133, 100, 112, 140, 191, 10, 118, 123, 
									123, 127, 2, 121, 103, 133, 127, 18, 120, 121, 
									120, 217
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLineWidth(ElementSection sect, bool isColumnable, int colOn, ElementTable table, ElementRow row, ElementCell cell, bool firstLine)
							{
								// Three cases set the available width. Outside a cell, it is the
								// section's text width, or a column width when the paragraph is
								// columnable and the section has columns. In a cell with vertical
								// text, it is the cell's height, returned at once. Otherwise it is
								// the cell's width less its padding and any non-nil side borders.
								// The first two and the last case then subtract the paragraph's
								// line indent for the first or a following line.
								int width;
								if (cell == null)
								{
									if (!isColumnable || !sect.getColumns().isColumns())
									{
										width = sect.getTextWidth();
									}
									else
									{
										// colOn is clamped to the last column. For example, with 3
										// columns and colOn 5, min(5, 2) selects column 2.
										width = sect.getColumns().getColumn(java.lang.Math.min(colOn, sect.getColumns().getNumColumns() - 1)).getWidth();
									}
								}
								else
								{
									if (cell.getProps().getCalculatedTextDirection().isVertical())
									{
										TRAP.trap(cell.isFirstVertMerged() && cell.getRect() != null);
										TRAP.trap(!cell.isFirstVertMerged() || cell.getRect() == null);
										// A first vertically merged cell that already has a rect
										// uses it directly. Otherwise the rect comes from the
										// table, looked up by row index and cell index.
										RectangleInt cellRect=(cell.isFirstVertMerged() && cell.getRect() != null) ? cell.getRect() : table.getCellRect(table.rowToInd(row), row.cellToInd(cell), ElementTable.RECT_AREA.akxg);
										// For vertical text the line runs along the cell's height,
										// so height takes the place of width.
										return cellRect.height - this.props.getCalculatedIndent().getLineIndentWidth(firstLine);
									}
									// For example, width 3000, padding 100 on each side, a left
									// border of 20 and a nil right border give 2780 before the
									// indent is subtracted.
									width = cell.getProps().getWidthTwips() - cell.getProps().getCalculatedPadding().getLeft() - cell.getProps().getCalculatedPadding().getRight();
									if (!cell.getProps().getCalculatedBorder().getLeft().isNil())
									{
										width -= cell.getProps().getCalculatedBorder().getLeft().getTrueWidthTwips();
									}
									if (!cell.getProps().getCalculatedBorder().getRight().isNil())
									{
										width -= cell.getProps().getCalculatedBorder().getRight().getTrueWidthTwips();
									}
								}
								return width - this.props.getCalculatedIndent().getLineIndentWidth(firstLine);
							}

        [LineNumberTable(new byte[]
								{
									161, 59, 127, 31, 99, 98
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getEmptyHeight()
							{
								// The run properties come from the first body element when it is
								// an ElementChar, otherwise from the bullet run properties. If
								// neither exists, the height is 0. Otherwise a calculated font
								// size of 24 gives 240.
								ElementChar elementChar=(this.body.size() > 0 && this.body.getFirst() is ElementChar) ? ((ElementChar) this.body.getFirst()) : this.props.getBulletRunProps();
								if (elementChar == null)
								{
									return 0;
								}
								return elementChar.getCalculatedFontSize() * 10;
							}

        [LineNumberTable(new byte[]{161, 69, 102, 110}), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setPPr(TinyElement pPr)
							{
								// The holder is created first so that setValue always has an
								// object to write into.
								this.lazyCreatePropProp();
								this.pPr.setValue(pPr);
							}

        [LineNumberTable(new byte[]{161, 76, 102}), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TinyElementProperty getPPr()
							{
								// Reading a holder creates both of them, so a simple get leaves
								// non-null pPr and endParaRPr, which the copy constructors and
								// assign then carry over. getEndParaRPr works the same way.
								this.lazyCreatePropProp();
								return this.pPr;
							}

        [LineNumberTable(new byte[]{161, 83, 102, 110}), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setEndParaRPr(TinyElement pPr)
							{
								this.lazyCreatePropProp();
								this.endParaRPr.setValue(pPr);
							}

        [LineNumberTable(new byte[]{161, 90, 102}), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TinyElementProperty getEndParaRPr()
							{
								this.lazyCreatePropProp();
								return this.endParaRPr;
							}

        [LineNumberTable(488), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getLineStart(int bulletTwips)
							{
								// Adds bulletTwips to the calculated first-line indent and returns
								// the position of the tab that getNextTabOrDefault gives for that
								// point. For example, an indent of 360 and a bullet of 200 look up
								// the tab for position 560.
								int position=this.getProps().getCalculatedTabList(null).getNextTabOrDefault(this.getProps().getCalculatedIndent().calculateFirst() + bulletTwips).getPosition();
								return position;
							}

        public virtual bool isCollapsed()
							{
								return this.collapsed;
							}

        public virtual void setCollapsed(bool collapsed)
							{
								this.collapsed = collapsed;
							}

        public virtual int getNumLines()
							{
								return this.numLines;
							}

        public virtual void setNumLines(int numLines)
							{
								this.numLines = numLines;
							}

        public virtual int getPageNum()
							{
								return this.pageNum;
							}

        [LineNumberTable(new byte[]{161, 182, 109}), MethodImpl(MethodImplOptions.NoInlining)]
        public override void stripSoftElements()
		{
			this.body.stripSoftElements();
		}
		
		[LineNumberTable(new byte[]{161, 193, 108}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setResult(ElementField.FieldData fd, ElementChar elem)
		{
			// Stores the section page number from the field data in pageNum, where getPageNum
			// reads it.
			this.pageNum = fd.getSectionPageOn();
		}
		
		public virtual bool isStyleApplied()
		{
			return this.styleApplied;
		}
		
		public virtual void setStyleApplied(bool styleApplied)
		{
			this.styleApplied = styleApplied;
		}
		
		public virtual string getBullet()
		{
			return this.bullet;
		}
		
		public virtual void setBullet(string bullet)
		{
			this.bullet = bullet;
		}
		
		public virtual int getBulletX()
		{
			return this.bulletX;
		}
		
		public virtual void setBulletX(int xPos)
		{
			this.bulletX = xPos;
		}

        [LineNumberTable(new byte[]
								{
									161, 254, 119, 108, 255, 31, 72, 130, 101, 130, 
									101
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool canBeSingleLine()
							{
								// Every body element must have one of the listed type codes. The
								// first element with any other code gives false, and an empty body
								// gives true.
								java.util.Iterator iterator=this.body.iterator();
								while (iterator.hasNext())
								{
									Element element=(Element) iterator.next();
									int type=element.getType();
									if (type == 3 || type == 4 || type == 8 || type == 9 || type == 12 || type == 13 || type == 55)
									{
										continue;
									}
									TRAP.trap();
									return false;
								}
								return true;
							}

        [LineNumberTable(new byte[]
								{
									162, 21, 119, 108, 255, 24, 71, 130, 101, 130, 
									101
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSingleLine()
							{
								// Same walk as canBeSingleLine, but type code 4 is not in the
								// accepted set, so a body containing such an element fails here
								// and passes there.
								java.util.Iterator iterator=this.body.iterator();
								while (iterator.hasNext())
								{
									Element element=(Element) iterator.next();
									int type=element.getType();
									if (type == 3 || type == 8 || type == 9 || type == 12 || type == 13 || type == 55)
									{
										continue;
									}
									TRAP.trap();
									return false;
								}
								return true;
							}

        [LineNumberTable(new byte[]
								{
									162, 43, 127, 1, 113, 101, 116, 108, 104, 103, 
									98
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementChar getInitialRunProps()
							{
								// Fast path: the first element is usually the ElementChar.
								// Otherwise the first ElementChar anywhere in the body is used,
								// and failing that the bullet run properties.
								if (this.body.size() > 0 && this.body.getFirst() is ElementChar)
								{
									return (ElementChar) this.body.getFirst();
								}
								TRAP.trap();
								java.util.Iterator iterator=this.body.iterator();
									while (iterator.hasNext())
									{
										Element element=(Element) iterator.next();
										if (element is ElementChar)
										{
											return (ElementChar) element;
										}
									
								}
								return this.props.getBulletRunProps();
							}

        [LineNumberTable(new byte[]
								{
									162, 62, 127, 12, 127, 8, 127, 8
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool matchingBorders(ElementPara paraBrdr)
							{
								// The calculated borders must be equal on all four sides; a
								// difference on any one side gives false.
								return this.getProps().getCalculatedBorder().getBottom().equals(paraBrdr.getProps().getCalculatedBorder().getBottom()) && this.getProps().getCalculatedBorder().getLeft().equals(paraBrdr.getProps().getCalculatedBorder().getLeft()) && this.getProps().getCalculatedBorder().getRight().equals(paraBrdr.getProps().getCalculatedBorder().getRight()) && this.getProps().getCalculatedBorder().getTop().equals(paraBrdr.getProps().getCalculatedBorder().getTop());
							}

        [LineNumberTable(new byte[]
								{
									162, 73, 108, 108, 124
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool matchingBackground(ElementPara paraBrdr)
							{
								Background calculatedBackground=this.getProps().getCalculatedBackground();
								Background calculatedBackground2=paraBrdr.getProps().getCalculatedBackground();
								// This paragraph's background colour and pattern must both be
								// non-null and equal to the other paragraph's. Two paragraphs that
								// both lack a background colour therefore do not match.
								return calculatedBackground.getColorBackground() != null && calculatedBackground.getColorBackground().equals(calculatedBackground2.getColorBackground()) && calculatedBackground.getColorPattern() != null && calculatedBackground.getColorPattern().equals(calculatedBackground2.getColorPattern());
							}

        [LineNumberTable(new byte[]
								{
									162, 86, 159, 78, 104, 159, 4
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
							{
								java.lang.StringBuffer.__n3f1040d18b54b1c2cd1e4b5e();
								// A numLines of 0 leaves out the ",nLines:" part. With 3 lines and
								// a rect, the result reads "para:" plus the reference id and
								// props, then ",nLines:3,rect[...]".
								java.lang.StringBuffer stringBuffer=new java.lang.StringBuffer("para:" + this.getReferenceId() + this.props.toString() + ((this.numLines == 0) ? "" : (",nLines:" + this.numLines)));
								if (this.rect != null)
								{
									stringBuffer.append(",rect[" + this.rect.toString() + ']');
								}
								return stringBuffer.toString();
							}

        [LineNumberTable(new byte[]
								{
									162, 99, 102, 140, 124, 103, 104, 148, 104, 142, 
									104, 152, 133, 108
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string simpleHTML()
							{
								// An empty body gives "<p></p>". Elements other than text, line
								// ends and tags, such as ElementChar, add nothing.
								java.lang.StringBuilder stringBuilder=new java.lang.StringBuilder();
								stringBuilder.append("<p>");
								DocIterator.__clinit();
								DocIterator docIterator=new DocIterator(this.body);
								while (docIterator.hasNext())
								{
									Element element=docIterator.next();
									// Text is escaped for HTML as it is, while line ends become
									// <br/> and tags are encoded.
									if (element is ElementText)
									{
										stringBuilder.append(net.obteren.format.htm.BaseOutputBuilder.escape(((ElementText) element).getText()));
									}
									else
									{
										if (element is ElementEoln)
										{
											stringBuilder.append("<br/>");
										}
										else
										{
											if (element is BaseTag)
											{
												stringBuilder.append(XmlParser.encode(((BaseTag) element).safeToText(), true));
											}
										}
									}
								}
								stringBuilder.append("</p>");
								return stringBuilder.toString();
							}

        [LineNumberTable(new byte[]
								{
									162, 142, 110, 162, 122
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isMarkOnly()
							{
								// True only for exactly two elements: an ElementChar followed by a
								// mark or a mark end. For example, [ElementChar, ElementMark]
								// gives true, and [ElementChar, ElementMark, ElementText] gives
								// false.
								return this.body.size() == 2 && this.body.get(0) is ElementChar && (this.body.get(1) is ElementMark || this.body.get(1) is ElementMarkEnd);
							}

        [LineNumberTable(new byte[]
								{
									162, 154, 117, 98, 121, 103, 104, 98, 98
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasBlocks()
							{
								// A null or empty body has no blocks. Otherwise the walk stops at
								// the first ElementBlock that DocIterator returns.
								if (this.body == null || this.body.size() == 0)
								{
									return false;
								}
								DocIterator.__clinit();
								DocIterator docIterator=new DocIterator(this.body);
								while (docIterator.hasNext())
								{
									Element element=docIterator.next();
									if (element is ElementBlock)
									{
										return true;
									}
								}
								return false;
							}

        [LineNumberTable(new byte[]
								{
									162, 168, 117, 98, 121, 103, 104, 108, 127, 2, 
									130, 98
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasTextFlowBlocks()
							{
								if (this.body == null || this.body.size() == 0)
								{
									return false;
								}
								DocIterator.__clinit();
								DocIterator docIterator=new DocIterator(this.body);
								while (docIterator.hasNext())
								{
									Element element=docIterator.next();
									if (element is ElementBlock)
									{
										WrapProperty wrap=((ElementBlock) element).getWrap();
										// A block counts only when its wrap exists, has a type,
										// and that type is neither of the two excluded codes.
										// Blocks without a wrap or a wrap type never count.
										if (wrap != null && wrap.hasType() && wrap.getType() != 110 && wrap.getType() != 104)
										{
											return true;
										}
									}
								}
								return false;
							}

        [LineNumberTable(new byte[]
								{
									162, 188, 117, 98, 98, 124, 103, 107, 103, 104, 
									121, 99, 132, 127, 7, 162, 101
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementBlock getTopBottomBlock()
							{
								// Among blocks whose wrap type is 98, the one with the lowest
								// bottom edge (yPos plus extent height) wins. Because the test is
								// strictly greater, a tie keeps the earlier block. For example, a
								// block at y 100 with height 200 (bottom 300) loses to one at y 50
								// with height 300 (bottom 350).
								if (this.body == null || this.body.size() == 0)
								{
									return null;
								}
								ElementBlock elementBlock=null;
								DocIterator.__clinit();
								DocIterator docIterator=new DocIterator(this.body);
								while (docIterator.hasNext())
								{
									Element element=docIterator.next();
									if (element is ElementBlock)
									{
										ElementBlock elementBlock2=(ElementBlock) element;
										WrapProperty wrap=elementBlock2.getWrap();
										if (wrap != null && wrap.hasType() && wrap.getType() == 98)
										{
											if (elementBlock == null)
											{
												elementBlock = elementBlock2;
											}
											else
											{
												if (elementBlock2.getYPos() + elementBlock2.getExtent().getHeight() > elementBlock.getYPos() + elementBlock.getExtent().getHeight())
												{
													elementBlock = elementBlock2;
												}
											}
										}
									}
								}
								return elementBlock;
							}

        [LineNumberTable(new byte[]
								{
									162, 214, 117, 98, 113, 98, 115, 118, 114, 127, 
									40, 132, 98, 130, 98, 98, 226, 53, 233, 78, 
									130
								}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isEmptyHTML()
							{
								// A null or empty body is empty, and a single element is empty
								// only when it is an ElementChar.
								if (this.body == null || this.body.size() == 0)
								{
									return true;
								}
								if (this.body.size() > 1)
								{
									// With more than one element, index 0 is skipped. Each later
									// element must be an ElementText that contains nothing but
									// space characters, and the first element that is not stops
									// the loop with false. [ElementChar, "  "] gives true and
									// [ElementChar, " a"] gives false. Only spaces are removed, so
									// a tab counts as content.
									bool empty = false;
									for (int i = 1; i < this.body.size(); i++)
									{
										if (this.body.get(i) is ElementText)
										{
											ElementText elementText = (ElementText)this.body.get(i);
											if (elementText.getText().Replace(" ", "").Equals(""))
											{
												empty = true;
												continue;
											}
										}
										empty = false;
										break;
									}
									return empty;
								}
								return this.body.getFirst() is ElementChar;
							}

        [LineNumberTable(888), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isBreakOnly()
							{
								// Both conditions must hold: the body has only meta elements and
								// run properties, and isBreakFollowing is true.
								return this.isMetaOnly() && this.isBreakFollowing();
							}

        [LineNumberTable(new byte[]{163, 19, 120}), MethodImpl(MethodImplOptions.NoInlining)]
        public override void setDiffAsExplicit(Element desiredProperties)
		{
			// The argument is cast to ElementPara, so any other element type throws. The actual
			// comparison is done by the paragraph properties.
			this.getProps().setDiffAsExplicit(((ElementPara) desiredProperties).getProps());
		}

        [LineNumberTable(910), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Element createElementEnd()
							{
								// Each call returns a new ElementParaEnd bound to this paragraph.
								return new ElementParaEnd(this);
							}

        public virtual bool isDynamic()
							{
								return false;
							}

        public override string queryableName()
							{
								return "paras";
							}

        [LineNumberTable(new byte[]{163, 67, 109}), MethodImpl(MethodImplOptions.NoInlining)]
        public override void clearCache()
		{
			// Only the cache held by the paragraph properties is cleared; body elements are not
			// visited here.
			this.props.clearCache();
		}
		
		[LineNumberTable(new byte[]{163, 72, 137, 110, 148, 111}), MethodImpl(MethodImplOptions.NoInlining)]
		public override void scale(ElementSection section, double pct)
		{
			// The base state is scaled first. Then the rectangle and bulletX are scaled through
			// the section-aware helpers, and the paragraph properties by the same pct.
			base.scale(section, pct);
			scaleRect(section, this.rect, pct);
			this.bulletX = scaleX(section, this.bulletX, pct);
			this.props.scale(pct);
		}

        [EditorBrowsable(EditorBrowsableState.Never), Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), LineNumberTable(48), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Element duplicateElement(int copyProps, int copyBody)
		{
			// These forwarders return the same objects as duplicate, getNextPage and
			// getPreviousPage, typed as Element for callers that work with the general element
			// type.
			return this.duplicate(copyProps, copyBody);
		}

        [EditorBrowsable(EditorBrowsableState.Never), Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), LineNumberTable(48), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Element getNextPageElement()
		{
			return this.getNextPage();
		}

        [EditorBrowsable(EditorBrowsableState.Never), Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), LineNumberTable(48), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Element getPreviousPageElement()
		{
			return this.getPreviousPage();
		}

        [LineNumberTable(49)]
		static ElementPara()
		{
			// One shared logger, created once when the class is initialised.
			ElementPara.log = Logger.getLogger(ClassLiteral<ElementPara>.Value);
		}
		
		Element IElementPageBreak.getPreviousPage()
		{
			// The explicit IElementPageBreak members route through the Element-typed forwarders,
			// so they return the previousPage and nextPage fields.
			return this.getPreviousPageElement();
		}
		
		Element IElementPageBreak.getNextPage()
		{
			return this.getNextPageElement();
		}

        // Sets none of the fields that the other constructors initialise, such as startAt, body,
        // props and rect; only the base serialization constructor runs.
        [HideFromJava]
		protected ElementPara(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}
	}
}
