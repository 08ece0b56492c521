using System;

namespace net.obteren.document
{

	using net.obteren.document.element;
	using ElementBlock = net.obteren.document.element.ElementBlock;
	using ElementField = net.obteren.document.element.field.ElementField;
	using ElementFieldEnd = net.obteren.document.element.field.ElementFieldEnd;
	using ElementFieldTOC = net.obteren.document.element.field.ElementFieldTOC;
	using ElementFieldIndex = net.obteren.document.element.field.ElementFieldIndex;
	using ElementHeaderEnd = net.obteren.document.element.ElementHeaderEnd;
	using ElementLink = net.obteren.document.element.ElementLink;
	using ElementLinkEnd = net.obteren.document.element.ElementLinkEnd;
	using ElementMark = net.obteren.document.element.ElementMark;
	using ElementMarkEnd = net.obteren.document.element.ElementMarkEnd;
	using ElementPdf = net.obteren.document.element.ElementPdf;
	using ElementSection = net.obteren.document.element.ElementSection;
	using ElementSectionEnd = net.obteren.document.element.ElementSectionEnd;
	using ElementWorksheet = net.obteren.document.element.excel.ElementWorksheet;
	using ElementTable = net.obteren.document.element.table.ElementTable;
	using ElementRow = net.obteren.document.element.table.ElementRow;
	using ElementCell = net.obteren.document.element.table.ElementCell;
	using ElementCellEnd = net.obteren.document.element.table.ElementCellEnd;
	using ElementTextbox = net.obteren.document.element.word.ElementTextbox;
	using AssertException = net.obteren.util.AssertException;
	using net.obteren.util;

	using Logger = net.obteren.env.Logger;
	using TRAP = net.obteren.env.TRAP;

	/// <summary>
	/// Represents the entire document
	/// </summary>
	[Serializable()]
	public partial class Document : net.obteren.document.element.Element, IElementBody, java.io.Serializable.__Interface
	{
		/// <summary>
		/// Class to remove an Eoln element.
		/// </summary>
		internal partial class RemovalPair
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="para"> the block to remove the eoln from.
			/// </param>
			/// <param name="eoln"> the eoln to remove. </param>
            public RemovalPair(Document outerInstance, ElementPara para, ElementEoln eoln)
			{
                this.outerInstance = outerInstance;
				this.para = para;
				this.eoln = eoln;
			} // RemovalPair

			/// <summary>
			/// Remove this eoln. </summary>
			public virtual void remove()
			{
				para.getElementBody().remove(eoln);
			} // RemovalPair.remove
            private Document outerInstance;
			private ElementPara para;
			private ElementEoln eoln;

		} // RemovalPair

		/// <summary>
		/// our tiny debug class.
		/// </summary>
		private static Logger log = Logger.getLogger(ikvm.@internal.ClassLiteral<Document>.Value);

		/// <summary>
		/// Document Header element.
		/// </summary>
		private DocHeader hdr;

		/// <summary>
		/// The most recent paragraph, and the most recent one in a list, as the parser last set them.
		/// </summary>
		private ElementPara mostRecentPara;
		private ElementPara mostRecentListPara;

		/// <summary>
		/// Document body.
		/// </summary>
		private ListBody body;

		/// <summary>
		/// Debug flag (true if Asserts should be thrown). </summary>
		internal static readonly bool assertsOn = ikvm.@internal.ClassLiteral<Document>.Value.desiredAssertionStatus();

		/// <returns> the document header. </returns>
		public virtual DocHeader getHeader()
		{
			return hdr;
		}

		/// <summary>
		/// Creates a copy of the given one. </summary>
		/// <param name="src"> </param>
		public Document(Document src)
		{

			// The source is checked before the copy and the copy after it. The copy is then
			// cleaned, so it may differ from the source in redundant chars and texts.
			AssertDocBody.verify(src);
			hdr = new DocHeader(src.hdr);
			body = src.body.duplicate(this);

			clearAllElementsCache();
			removeRedundancies();
			AssertDocBody.verify(this);
		} // Document

		/// <summary>
		/// Constructor. Creates an empty document.
		/// </summary>
		public Document()
		{
			hdr = new DocHeader();
			body = new ListBody(this);
		} // Document

		/// <summary>
		/// Adds an element to the end of the document body.
		/// </summary>
		/// <param name="elem"> the element to add </param>
		public virtual void addBody(Element elem)
		{
			// A document body may not hold cells or type 16 elements directly; those belong inside
			// tables.
			AssertException._assert(!(elem.getType() == Element.TYPE_ROW || elem.getType() == Element.TYPE_CELL));
			body.addLast(elem);
		} // addBody

		/// <summary>
		/// "clears all" the cached (mostly default) attributes for the elements within the document body
		/// saved for faster access. Must be called anytime the underlying data is changed so you always
		/// get correct results.
		/// </summary>
		public virtual void clearAllElementsCache()
		{
			clearCache();
			DocIterator it = new DocIterator(this);
			while (it.hasNext())
			{
				Element next = it.next();
				next.clearCache();
			}
		} // clearAllElementsCache

		/// <summary>
		/// Free up memory and make sure we don't waste time processing data.
		/// </summary>
		public virtual void close()
		{
			// After close the header and body are null, so most other members will fail on this
			// object.
			if (body != null)
			{
				body.clear();
				body = null;
			}
			hdr = null;
		} // close

		/// <returns> the document body. </returns>
		public virtual ListBody getBody()
		{
			return body;
		}

		/// <returns> the document body. </returns>
		public virtual ListBody getElementBody()
		{
			return body;
		}

		/// <returns> true if this document can be expanded only by whole numbers (if scaled). </returns>
		public virtual bool mayScale()
		{
			return getHeader().isExcelTemplate();
		} // mayScale

		/// <summary>
		/// Gets the list of sections in this document.
		/// </summary>
		/// <returns> a list of sections. </returns>
		public virtual java.util.ArrayList listSections()
		{
			java.util.ArrayList ret = new java.util.ArrayList();
			DocIterator it = new DocIterator(this);
			while (it.hasNext())
			{
				Element element = it.next();
				if (element is ElementSection)
				{
					ret.add((ElementSection)element);
				}
			}
			return ret;
		} // listSections

		/// <summary>
		/// Removes any redundant data we've found. Normally we'll stop interpretting a document as soon as
		/// I fix a bug, but this way its fixed leaving the template always. Inefficient, but the document
		/// size should be small anyway.
		/// </summary>
		public virtual void removeRedundancies()
		{
			DocIterator it = new DocIterator(this);
			while (it.hasNext())
			{
				Element elem = it.next();
				// Empty text is removed before anything else because text holds no body to clean.
				if (elem is ElementText && ((ElementText)elem).getBuffer().length() == 0)
				{
					it.remove(); // its an empty text element
					continue; // text element cannot be a block
				}

				// This local hides the body field, so the following steps work on the element's
				// own body.
				ListBody body;
				if (elem is ElementParaEnd)
				{
					// remove chars that are directly followed by another char
					body = ((ElementParaEnd)elem).getPara().getElementBody();
					// Of two adjacent chars only the later one matters, so the earlier is dropped.
					// i is moved back so the shifted element is checked again.
					for (int i = 1; i < body.size(); i++)
					{
						Element next = (Element) body.get(i);
						if (!(next is ElementChar))
						{
							continue;
						}
                        Element prev = (Element) body.get(i - 1);
                        if (!(prev is ElementChar))
                        {
                           continue;
                        }
                        body.remove(i - 1);
						i--;
					} // for

					// remove chars at the end of the para
					while (body.size() > 1 && body.getLast() is ElementChar)
					{
						body.removeLast();
					}
					continue;
				}

				if (elem is IElementBody)
				{
					body = ((IElementBody)elem).getElementBody();
				}
				else if (elem is ElementCell)
				{
					body = ((ElementCell) elem).getBody();
				}
				else
				{
					continue;
				}
				if (body.size() == 0)
				{
					continue;
				}
				// Editing the inner body can disturb the document iterator, so its position is
				// saved here and restored after the edits.
				it.savePosition();
				ElementChar last = null;
				for (java.util.Iterator i = body.iterator(); i.hasNext();)
				{
					Element sub = (Element) i.next();
					if (sub is ElementChar)
					{
						// A char equal to the last char in effect is removed when only the listed
						// content kinds lie between them. Any other element resets last, so the
						// char is kept after it.
						if (last != null && last.equals(sub))
						{
							i.remove(); // has to be text next to something else
						}
						else
						{
							last = (ElementChar) sub;
						}
						continue;
					}
					if (sub is ElementBlock)
					{
						continue;
					}
					if (sub is ElementEoln)
					{
						continue;
					}
					if (sub is ElementLink)
					{
						continue;
					}
					if (sub is ElementLinkEnd)
					{
						continue;
					}
					if (sub is ElementMark)
					{
						continue;
					}
					if (sub is ElementMarkEnd)
					{
						continue;
					}
					if (sub is ElementTab)
					{
						continue;
					}
					if (sub is ElementText)
					{
						continue;
					}
					if (sub is ElementPdf)
					{
						continue;
					}
					last = null;
				} // for

				// merge adjacent text blocks (saves space and time later).
				ElementText text = null;
				// Joins runs of text into the first text of the run. The later texts are removed,
				// so references to them no longer point into the body.
				for (java.util.Iterator i = body.iterator(); i.hasNext();)
				{
					Element sub = (Element) i.next();
					if (!(sub is ElementText))
					{
						text = null;
					}
					else if (text == null)
					{
						text = (ElementText) sub;
					}
					else
					{
						text.getBuffer().append(((ElementText) sub).getBuffer());
						i.remove();
					}
				} // for
				it.restorePosition();
				continue;
			} // while
		} // removeRedundancies

		/// <summary>
		/// Gets the char formatting for the given Body, index
		/// </summary>
		/// <param name="hdr"> the header </param>
		/// <param name="body"> the body containing index </param>
		/// <param name="index"> the index to start the search from backwards
		/// </param>
		/// <returns> a char with the correct formatting </returns>
		public static ElementChar getCharFormatting(DocHeader hdr, ListBody body, int index)
		{
			for (java.util.ListIterator it = body.listIterator(index); it.hasPrevious();)
			{
				Element prev = (Element) it.previous();
				if (prev.getType() == Element.TYPE_CHAR)
				{
					return (ElementChar) prev;
				}
			}
			return new ElementChar();
		} // getCharFormatting

		/// <summary>
		/// Gets the paragraph formatting for the given Body, index
		/// </summary>
		/// <param name="hdr"> the header </param>
		/// <param name="body"> the body containing index </param>
		/// <param name="index"> the index to start the search from backwards
		/// </param>
		/// <returns> a para element with the correct formatting </returns>
		public static ElementPara getParaFormatting(DocHeader hdr, ListBody body, int index)
		{
			for (java.util.ListIterator it = body.listIterator(index); it.hasPrevious();)
			{
				Element prev = (Element) it.previous();
				if (prev.getType() == Element.TYPE_PARA)
				{
					return (ElementPara) prev;
				}
			}
			return new ElementPara();
		} // getParaFormatting

		/// <summary>
		/// Constructs a document based on the given header.
		/// </summary>
		/// <param name="header"> the header to base the document off of.
		/// </param>
		public Document(DocHeader header)
		{
			hdr = new DocHeader();
			hdr.assign(header, false);
			body = new ListBody(this);
		} // Document

		/// <summary>
		/// Calculates the correct row and cell indexes for any embedded ElementTables.
		/// </summary>
		public virtual void calculateTableRowCellIndexes()
		{
			// Excel templates keep tables only at the top level, one under each worksheet, so a
			// flat scan is enough. Other documents need the deep iterator.
			if (getHeader().isExcelTemplate())
			{
				for (java.util.Iterator it = body.iterator(); it.hasNext();)
				{
					Element elem = (Element) it.next();
					if (elem is ElementTable)
					{
						((ElementTable)elem).setRowCellIndexes();
					}
				} // for
			} // if
			else
			{
				DocIterator it = new DocIterator(this);
				while (it.hasNext())
				{
					Element elem = it.next();
					if (elem is ElementTable)
					{
						ElementTable table = (ElementTable) elem;
						table.setRowCellIndexes();
					}
				} // while
			} // else
		} // calculateTableRowCellIndexes

		/// <summary>
		/// Checks if a pdf element sits inside a paragraph directly under a table level body.
		/// If so it moves it out of the paragraph, splitting the paragraph around it.
		/// </summary>
		/// <param name="docIterator"> </param>
		/// <param name="element"> </param>
		public static void movePdfToRoot(DocIterator docIterator, Element element)
		{
			// Acts only on pdf elements exactly two levels deep. A pdf at that depth whose
			// enclosing body is not a paragraph is removed from the document.
			if (!(element is ElementPdf))
			{
				return;
			}
			if (docIterator.getDepth() != 2)
			{
				return;
			}
			TableIterator tIt = docIterator.getTableIterator();
			if (!(tIt.getElemBody() is ElementPara))
			{
				docIterator.remove();
				return;
			}

			ElementPara para = (ElementPara)tIt.getElemBody();
			TableIterator tableBegin = docIterator.getTableIterator(0);
			ListBody body = para.getElementBody();

			int index = 0;
			// Finds the pdf in its paragraph by reference id, not by equality. The loop has no end
			// check, so the element must be in this body or get() runs past the end.
			while (((Element) body.get(index)).getReferenceId() != element.getReferenceId())
			{
				index++;
			}

			//'at_the_front' is true when nothing belongs in front of 'element' ie. 'element' is the first element in the
			//list or the text just in front of 'element' belongs to a different paragraph which is omitted from the output
			bool at_the_front = index == 0 || (body.size() >= 2 && index == 1 && body.getFirst() is ElementChar);
			// With nothing in front, at most a char before it and nothing after it, the paragraph
			// holds nothing else, so the pdf simply replaces the paragraph in the table-level body.
			if (at_the_front && index == body.size() - 1)
			{
				int ind = tableBegin.previousIndex();
				tableBegin.getBody().set(ind, element);
				// Resumes iteration just after the pdf, which now sits where the paragraph was.
				docIterator.setIndex(ind + 1);
				return;
			}
			// The trailing paragraph is built from a copy of the whole paragraph. It is only made
			// when the pdf is not the last element, so a paragraph ending in the pdf gets no empty
			// tail.
			ElementPara to_append = index != body.size() - 1 ? para.duplicate(1, 3)
					: null;
			if (to_append != null)
			{
				// Drops everything up to and including the pdf. Example: index 2 removes positions
				// 0..2 and keeps the rest.
				to_append.getElementBody().removeRange(0, index + 1);
				// Seeds the tail with a copy of the nearest char formatting before the pdf, so the
				// moved text keeps its look.
				for (java.util.ListIterator it = para.getElementBody().listIterator(index); it.hasPrevious();)
				{
					Element e = (Element)it.previous();
					if (e is ElementChar)
					{
						to_append.getElementBody().add(0, e.duplicate(1, 1));
						break;
					}
				}
			}
			// The original paragraph is reused as the head and cut back to the part before the
			// pdf. This is done after to_append copied it, so the tail still saw the full body.
			ElementPara to_prepend = !at_the_front ? para : null;
			if (to_prepend != null)
			{
				to_prepend.getElementBody().removeRange(index, to_prepend.getElementBody().size());
			}

			IElementParaBreak eBreak = (IElementParaBreak)element;
			// tableBegin sits just after the paragraph; previous() and remove() take the paragraph
			// out before the pieces are added back at that spot.
			int ind_1 = tableBegin.previousIndex();
			tableBegin.previous();
			tableBegin.remove();
			if (to_prepend != null)
			{
				// The break flags record that the pdf split a paragraph, so output can join the
				// halves back up.
				eBreak.setInPrevPara(true);
				tableBegin.add(to_prepend);
				ind_1++;
			}
			tableBegin.add(element);
			ind_1++;
			if (to_append != null)
			{
				eBreak.setInNextPara(true);
				tableBegin.add(to_append);
			}
			// make sure our docIterator starts on the table line to avoid problems below
			docIterator.setIndex(ind_1);
		} // movePdfToRoot

		/// <summary>
		/// "clears all" the cached (mostly default) attributes saved for faster access.
		/// </summary>
		public override void clearCache()
		{
			hdr.clearCache();
		}

		/// <summary>
		/// Set the most recent list paragraph.
		/// </summary>
		/// <param name="p">  the most recent list paraph. </param>
		public virtual void setMostRecentListPara(ElementPara p)
		{
			mostRecentListPara = p;
		}

		/// <returns> the most recent list paragraph. </returns>
		public virtual ElementPara getMostRecentListPara()
		{
			return mostRecentListPara;
		}

		/// <summary>
		/// Set the most recent paragraph.
		/// </summary>
		/// <param name="p">  the most recent paraph. </param>
		public virtual void setMostRecentPara(ElementPara p)
		{
			mostRecentPara = p;
		}

		/// <returns> the most recent paragraph. </returns>
		public virtual ElementPara getMostRecentPara()
		{
			return mostRecentPara;
		}

		public virtual Element createElementEnd()
		{
			throw new java.lang.UnsupportedOperationException("No DocumentEnd class");
		}

		/// <summary>
		/// If we are only interpretting the template, there is no need to do all the more expensive dynamic
		/// calculations (like finding blocks or calculating loop sizes).
		/// 
		/// Cannot be true once any document processing is done or if report sections is on.
		/// </summary>
		/// <returns> true if this document/element is dynamic. Defaults to false. </returns>
		public virtual bool isDynamic()
		{
			return false;
		} // isDynamic

		/// <summary>
		/// Updates all the cells in any formula.
		/// </summary>
		/// <param name="locale"> the locale, a parameter for numbers (ex 1,023.00 VS 1.023,00) </param>
		/// <param name="xlsxReport"> if we are saving the result to Excel. </param>
		public virtual void updateCells(java.util.Locale locale, bool xlsxReport)
		{
				int iXlsxReport = xlsxReport ? 1 : 0;
					DocHeader hdr = getHeader();
					if (!hdr.isExcelTemplate())
					{
						return;
					}

					java.util.LinkedHashMap sheets = new java.util.LinkedHashMap();
					java.util.LinkedHashMap sheetTables = new java.util.LinkedHashMap();
					ElementWorksheet sh = null;
					// find all the sheets (we only have one level deep so easy)
					for (java.util.Iterator it = getBody().iterator(); it.hasNext();)
					{
						Element sub = (Element) it.next();
						if (sub is ElementWorksheet)
						{
							sh = (ElementWorksheet) sub;
						}
						else if (sub is ElementTable && sh != null)
						{
							ElementTable table = (ElementTable) sub;
							sheets.put(sh.getName(), sh);
							sheetTables.put(sh.getName(), table);
						}
					} // for

					// find all the tables
					sh = null;
					for (java.util.Iterator it = getBody().iterator(); it.hasNext();)
					{
						Element sub = (Element) it.next();
						if (sub is ElementWorksheet)
						{
							sh = (ElementWorksheet) sub;
							continue;
						}
						if (!(sub is ElementTable))
						{
							continue;
						}
						// A table before any worksheet is only caught while asserts are on.
						// Otherwise sh.getName() throws on null.
						if (assertsOn && sh == null)
						{
							throw new java.lang.AssertionError();
						}
						// Data, chart data and chart preview sheets are read as sources but never
						// recalculated.
						if (sh.getName().StartsWith("WR_DATA", StringComparison.Ordinal))
						{
							continue;
						}
						if (sh.getName().StartsWith("Obteren_ChartData_", StringComparison.Ordinal))
						{
							continue;
						}
						if (sh.getName().StartsWith("Obteren_ChartPreview_", StringComparison.Ordinal))
						{
							continue;
						}
						ElementTable table = (ElementTable) sub;
						FormulaEvaluator fe = new FormulaEvaluator(hdr, sh, table);
						fe.setAllSheetData(sheets, sheetTables);
						fe.update(locale, iXlsxReport != 0);
					} // for
		} // updateCells

		/// <summary>
		/// Gets a worksheet by name.
		/// </summary>
		/// <param name="name"> the name of the sheet. </param>
		public virtual ElementWorksheet getWorksheet(string name)
		{
			for (java.util.Iterator it = getBody().iterator(); it.hasNext();)
			{
				Element sub = (Element) it.next();
				if (!(sub is ElementWorksheet))
				{
					continue;
				}

				if (((ElementWorksheet)sub).getName().Equals(name))
				{
					return (ElementWorksheet)sub;
				}
			} // for
			return null;
		} // getWorksheet

		/// <summary>
		/// Adds these elements to the end of the DocBody.
		/// </summary>
		/// <param name="elems"> the elements to add </param>
		public virtual void addBody(ListWrapper elems)
		{
			body.addAll(elems);
		} // addBody

		/// <summary>
		/// Adds an element to the START of the document body.
		/// </summary>
		/// <param name="elem"> the element to add </param>
		public virtual void addBodyFirst(Element elem)
		{
			body.addFirst(elem);
		} // addBodyFirst

		/// <returns> the size of the body. </returns>

		public virtual int bodySize()
		{
			return body.size();
		} // bodySize

		/// <returns> an iterator of the body. </returns>
		public virtual java.util.ListIterator bodyListIterator()
		{
			return body.listIterator();
		} // bodyListIterator

		/// <param name="index"> the index of the body to start from. </param>
		/// <returns> an iterator of the body. </returns>
		public virtual java.util.ListIterator bodyListIterator(int index)
		{
			return body.listIterator(index);
		} // bodyListIterator

		/// <param name="ind"> the index in the body to get. </param>
		/// <returns> the element at this location in the body. </returns>
		public virtual Element bodyGet(int ind)
		{
			// Returns null for an empty body. Any other index outside the range still throws.
			if(body.size() == 0)
                return null;
            return (Element) body.get(ind);
		} // bodyGet

		/// <param name="elem"></param>
		/// <returns>the index in the body of this object, or -1 if it not there.</returns>
		public virtual int bodyGetIndex(Element elem)
		{
			return body.indexOf(elem);
		} // bodyGetIndex

		/// <summary>
		/// Sets the given element location in the body.
		/// </summary>
		/// <param name="ind"> the index of the element </param>
		/// <param name="elem"> the element to place at this location </param>
		public virtual void bodySet(int ind, Element elem)
		{
			body.set(ind, elem);
		} // bodySet

		/// <returns> the last element in the body. </returns>
		public virtual Element bodyGetLast()
		{
			if (body.size() == 0)
			{
				return null;
			}
			return body.getLast();
		} // bodyGetLast

		/// <summary>
		/// Removes and returns the last element in the body.
		/// </summary>
		/// <returns> the last element in the body. </returns>
		public virtual Element bodyRemoveLast()
		{
			return body.removeLast();
		} // bodyRemoveLast

		/// <summary>
		/// Removes and returns the element at the given location in the body.
		/// </summary>
		/// <param name="i"> the location of the element to remove </param>
		/// <returns> the removed element. </returns>
		public virtual Element bodyRemove(int i)
		{
			return body.remove(i);
		} // bodyRemove

		/// <summary>
		/// Gets the char formatting immediately in front of the given index (search from index towards the
		/// beginning of the body).
		/// </summary>
		/// <param name="index"> the index to start from </param>
		/// <returns> the char formatting immediately in front of the given index </returns>
		public virtual ElementChar getCharFormatting(int index)
		{
			return getCharFormatting(getHeader(), body, index);
		} // getCharFormatting

		/// <summary>
		/// Gets the paragraph formatting immediately in front of the given index (search from index
		/// towards the beginning of the body).
		/// </summary>
		/// <param name="index"> the index to start from </param>
		/// <returns> the paragraph formatting immediately in front of the given index </returns>
		public virtual ElementPara getParaFormatting(int index)
		{
			return getParaFormatting(getHeader(), body, index);
		} // getParaFormatting

		/// <summary>
		/// You cannot copy a Document this way.
		/// </summary>
		/// <param name="copyProps"> the Props to copy </param>
		/// <param name="copyBody"> the Body to copy </param>
		/// <returns> a duplicate of this object. </returns>
		public override Element duplicate(int copyProps, int copyBody)
		{
			throw new java.lang.UnsupportedOperationException("You cannot dup the document");
		} // duplicate

		public override int getType()
		{
			return TYPE_DOCUMENT;
		}

		public virtual void convertToParaBodies()
		{
			// Builds a new document through DocBody, then takes over its header and body. The old
			// body is dropped as a whole, so nothing is edited while it is iterated.
			Document old = this; // for our other functions which expect 'this'
			Document @new = new Document(old.getHeader());
			DocBody dp = new DocBody(@new);
			java.util.LinkedList bps = new java.util.LinkedList();
			java.util.HashMap hm = new java.util.HashMap();
			ElementPara lastPara = null;
			ElementChar lastChar = null;
			Element prevElement = null;

			DocIterator it = new DocIterator(old);

			while (it.hasNext())
			{
				Element element = it.next();

				if (element is ElementSectionEnd) // "crush" sections.
				{
					continue;
				}

				// keep track of our last paragraph and char so they can be put in an ElementParaEnd if any
				// iterator is added inside a paragraph (html has to be much more tightly defined).
				if (it.getDepth() <= 2)
				{
					if (element is ElementPara)
					{
						lastPara = (ElementPara) element;
						lastChar = null;
					}
					if (lastChar == null && element is ElementChar)
					{
						lastChar = (ElementChar) element;
					}
				} // if

				// Break types 1 and 2 end the current paragraph, as does any element after a
				// header end or section other than a header.
				bool brk = prevElement is ElementBreak && (((ElementBreak)prevElement).getBreakType() == ElementBreak.PAGE_BREAK ||
                        ((ElementBreak)prevElement).getBreakType() == 2);
				// Both of the following conditionals are needed to handle Quizzes properly.  Quizzes require a start tag
				// in the middle of the para, not the end, so backup 1 start/end pair insuring the start is in the new
				// para.
				bool isSecRef = !(element is ElementHeader) && (prevElement is ElementHeaderEnd ||
						prevElement is ElementSection);
				// inject ParaEnd for html - backup past end tags.
				if (isSecRef || brk)
				{
					// A new copy of the last paragraph and its first char is opened so the
					// following content sits in a paragraph. Its end is queued for later.
					if (lastPara != null && !(element is ElementPara) && !(element is ElementTable))
					{
						ElementPara newPara = lastPara.duplicate(3, 0);
						dp.add(newPara);
						if (lastChar != null)
						{
							ElementChar newChar = lastChar.duplicate(3, 3);
							dp.add(newChar);
						}
						bps.add(new ElementParaEnd(newPara));
					}
				}
				// Paragraph ends are held back and only emitted when an element appears that
				// cannot live inside a paragraph, so the loose content stays enclosed.
				if (element is ElementParaEnd)
				{
					bps.add(element);
					continue;
				}
				bool brk2 = element is ElementBreak && (((ElementBreak)element).getBreakType() == ElementBreak.PAGE_BREAK || ((ElementBreak)
					element).getBreakType() == 2);
				if (bps.size() > 0)
				{
					if (element is ElementPara || element is ElementTable || element is ElementTextbox || element is ElementCellEnd || element is ElementFieldTOC || element is ElementFieldIndex || element 
						is ElementHeaderEnd || element is ElementSection || element.getType() == Element.TYPE_TEXTBOX_END || brk2)
					{
						// Only the innermost pending end is closed per element. Any others stay
						// queued until the loop ends.
						Element be = (Element)bps.removeLast();
						dp.add(be);
					}
				}

                switch (element.getType())
                {
                    case Element.TYPE_CELL:
				        // If this ParaBodyDupItr is in a table use the table dup methods to ensure the internal directives point
				        // to their proper elements in the new table.
                        ElementCell ec = ((ElementCell) element).duplicate(1, 0);
				        if (ec.isFirstVertMerged())
				        {
					        hm.put(java.lang.Integer.valueOf(element.getReferenceId()), ec);
				        }
				        if (ec.isChildVertMerged())
				        {
					        ElementCell lastCell = (ElementCell) hm.get(java.lang.Integer.valueOf(ec.getVertMergeParent().getReferenceId()));
					        ec.setVertMergeParent(lastCell);
				        }
				        element = ec;
                        break;

                    case Element.TYPE_FIELD:
                    case Element.TYPE_PARA:
                    case Element.TYPE_TABLE:
                    case Element.TYPE_ROW:
                    case Element.TYPE_SECTION:
                    case Element.TYPE_HEADER:
                    case Element.TYPE_TEXTBOX:
                    case Element.TYPE_CONTENT_CONTROL:
                    case Element.TYPE_ALTERNATE_CONTENT:
                    case Element.TYPE_CHOICE:
                    case Element.TYPE_FALLBACK:
                    case Element.TYPE_FOOTNOTE:
                        // Element types that hold a body are copied without it, because DocBody
                        // fills the copy from the elements that follow.
                        element = element.duplicate(1, 0);
                        break;
                }


				dp.add(element);

				prevElement = element;

				if (element is ElementFieldEnd && dp.getElementBody() is ElementField)
				{
					// Remove any ElementSection elements from the current field as we don't support sections within
					// Paragraphs
					bool fieldHasSections = false;
					for (java.util.Iterator fi = ((ElementField) dp.getElementBody()).getElementBody().iterator(); fi.hasNext();)
					{
						Element fieldElement = (Element) fi.next();
						if (fieldElement is ElementSection)
						{
							fieldHasSections = true;
							break;
						}
					}

					if (fieldHasSections)
					{
						ElementField ofld = (ElementField) dp.getElementBody();
						int index = 0;
						while (index < ofld.getElementBody().size())
						{
							Element fieldElement = (Element) ofld.getElementBody().get(index);

							if (!(fieldElement is ElementSection))
							{
								index++;
								continue;
							}

							ofld.getElementBody().remove(index);
							ListBody dplBody = dp.getTableBody(0).getBody();

							// Incoming ElementSections for table cells that exist in fields are always
							// ElementSectionEnd, which should be appended to the end of the table.  I suspect that
							// ElementSectionBegin will make their way here eventually as well, as in a table cell
							// that has a dynamic XML range on it, so for now I need to do foo to determine how
							// to add it to the table. (does not apply to merge fields, but does for true fields like
							// TOC).
							if (index < ofld.getElementBody().size() / 2)
							{
								// its close to the front, put it there
								dplBody.add(dplBody.size() - 1, fieldElement);
							}
							else
							{
								dplBody.add(fieldElement); // put it at the end
							} // if-else
							// The removal already shifted the next element into this index, so it
							// is checked on the next pass without moving the index.
						} // while
					} // if
                } // if
            } // while

			// push em on anyway
			while (bps.size() > 0)
			{
				Element lbp = (Element)bps.removeLast();
				dp.add(lbp);
			}
			// update our table bodies: just need to recalc tables.
			@new.calculateTableRowCellIndexes();
			// now copy our vars
			body = @new.body;
			hdr = @new.hdr;
			// and clear all the cached stuff
			clearAllElementsCache();
			AssertDocBody.verify(@new);
		} // convertToParaBodies

		/// <summary>
		/// Normalizes this Document so the correct <seealso cref="ElementPara"/> objerct can be determined by
		/// paragraph markers.
		/// </summary>
		public virtual void normalize()
		{
			for (DocIterator it = new DocIterator(this); it.hasNext();)
			{
				Element elem = it.next();
				movePdfToRoot(it, elem);
			}
		} // normalize

		/// <summary>
		/// Remove eoln elements from the end of paragraphs, this is necessary to match the standard Document
		/// model. Disregards non-content, if they are not removed before calling this function, the result
		/// is undefined. This should NEVER be called for HTML documents.
		/// </summary>
		public virtual void removeEndOfLines()
		{
			// Collect a list of the removal pairs first, so we aren't removing elements while iterating
			// over them.
			java.util.ArrayList removalList = new java.util.ArrayList();
			// find every paragraph whose body ends with an eoln.
			for (DocIterator it = new DocIterator(this); it.hasNext();)
			{
				Element elem = it.next();
				if (elem.getType() != Element.TYPE_PARA)
				{
					continue;
				}
				ElementPara thispara = (ElementPara) elem;
				if (thispara.getElementBody().size() == 0)
				{
					continue;
				}
				Element last = thispara.getElementBody().getLast();
				if (last.getType() != Element.TYPE_EOLN)
				{
					continue;
				}
                removalList.add(new RemovalPair(this, thispara, (ElementEoln)last));
			}

			// Remove em all
			for (java.util.Iterator it = removalList.iterator(); it.hasNext();)
			{
				RemovalPair ai = (RemovalPair) it.next();
                ai.remove();
			}
		} // removeEndOfLines

		/// <summary>
		/// Should be called after data processing. Does things like ensure worksheets in excel don't end up
		/// with invalid widths.
		/// </summary>
		public virtual void postDataProcess()
		{
			// For BUG 2037, make sure there are no columns in an Excel Worksheet that extend past the end of the
			// sheet data, sets col.with equal to its source width.
			ElementWorksheet sheet = null;

			if (getHeader().isExcelTemplate())
			{
				for (java.util.Iterator it = body.iterator(); it.hasNext();)
				{
					Element elem = (Element) it.next();
					switch (elem.getType())
					{
						case Element.TYPE_TABLE:
							ElementTable table = (ElementTable) elem;
							table.fixVertMerge();
							table.setRowCellIndexes();
							// The first table after a worksheet gets its width fixed. Columns
							// beyond the sheet's defined range take their width from the source
							// column they were copied from.
							if (sheet != null && !table.isEmpty())
							{
								ElementRow row = table.getRow(0);
								if (row.getNumCells() > sheet.getMaxDefinedColumn())
								{
									// Auto-width columns are skipped. Columns already in their
									// source position need no change.
									for (int ii = table.getNumColumnAutoWidths(); ii < row.getNumCells(); ii++)
									{
										ElementCell cell = row.getCell(ii);
										PointInt pt = cell.getSourceCell();
										if (pt == null)
										{
											// A cell without a source, or with a source outside
											// the defined range, is left alone.
											TRAP.trap();
											continue;
										}

										if (pt.getX() > sheet.getMaxDefinedColumn())
										{
											TRAP.trap();
											continue;
										}
										if (pt.getX() == ii)
										{
											continue;
										}
										net.obteren.document.element.excel.Column col = sheet.getCol(pt.getX());
										if (col != null)
										{
											sheet.setColWidth(ii, col.getFlags(), sheet.getColWidth(pt.getX()));
										} // if
									} // for
								} // if
							} // if
							break;

						case Element.TYPE_WORKSHEET:
							sheet = (ElementWorksheet)elem;
							break;
					} // switch
				} // for
			} // if Excel template
			else
			{
				for (DocIterator it = new DocIterator(this); it.hasNext();)
				{
					Element elem = it.next();
					switch (elem.getType())
					{
						case Element.TYPE_TABLE:
							ElementTable table = (ElementTable) elem;
							table.fixVertMerge();
							table.setRowCellIndexes();
							break;
					} // switch
				} // while
			} // if not Excel template
		} // postDataProcess

	} // class Document

} // namespace net.obteren.document
