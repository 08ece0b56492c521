namespace net.obteren.document
{
	using System.Collections;
	using System.Collections.Generic;

	using ikvm.extensions;
	using env = net.obteren.env;
	using AssertException = net.obteren.util.AssertException;
	using NoSuchElementException = java.util.NoSuchElementException;
	using AssertionError = java.lang.AssertionError;

	/// <summary>
	/// Walks a document element by element, stepping into tables, bodies, headers and footnotes.
	/// </summary>
	public partial class DocIterator : java.util.ListIterator
	{
		public const int STORY_BODY = 0;
		public const int STORY_HEADER = 1;
		public const int STORY_FOOTNOTE = 2;

		// section modes of a TableIterator
		private const int MODE_NONE = -1;
		private const int MODE_HEADER_START = 0;
		private const int MODE_HEADER = 1;
		private const int MODE_HEADER_END = 2;
		private const int MODE_FOOTNOTES_START = 3;
		private const int MODE_FOOTNOTES_FIRST = 4;
		private const int MODE_FOOTNOTE = 5;
		private const int MODE_FOOTNOTE_END = 6;
		private const int MODE_FOOTNOTES_END = 7;

		// number of header types in a section
		private const int NUM_HEADER_TYPES = 8;

		// values returned by getBodyType()
		private const int BODY_TYPE_NONE = 0;
		private const int BODY_TYPE_TABLE = 1;
		private const int BODY_TYPE_HEADER = 2;
		private const int BODY_TYPE_FIELD = 3;

		// element types
		private const int TYPE_PARA_END = 7;
		private const int TYPE_TABLE = 15;
		private const int TYPE_HEADER = 21;
		private const int TYPE_HEADER_END = 22;
		private const int TYPE_FOOTNOTE = 51;
		private const int TYPE_FOOTNOTE_END = 52;

		/// <seealso cref= #STORY_BODY
		///  </seealso>
		/// <seealso cref= #STORY_HEADER
		///  </seealso>
		/// <seealso cref= #STORY_FOOTNOTE
		///  </seealso>
		protected internal int storyMode = STORY_BODY;

		private DocHeader docHeader;

		private ArrayList stack = new ArrayList();

		private bool popStack;

		  // should we popthe stack for spot at next().

		private bool justAdded;

		private bool startOfDocument = true;

		private int tableDepth = 0;

		public const int NUM_PREV = 4;
		private net.obteren.document.element.Element[] prevElements = new net.obteren.document.element.Element[NUM_PREV];
		private int prevOn = 0;

		private Dictionary<int, net.obteren.document.element.ElementSection> mapFootnotesSection;

		// The section being walked, and the next one, whose start waits until the current
		// section's end has been returned.
		private net.obteren.document.element.ElementSection sectOn;

		private net.obteren.document.element.ElementSection sectNext;

		/// <summary>Class initialisation (the IKVM static-init hook callers trigger).</summary>
		public static void __clinit()
		{
		}

		internal static bool assertionsDisabled = !ikvm.@internal.ClassLiteral<DocIterator>.Value.desiredAssertionStatus();

		public DocIterator(Document doc)
		{

			// Every constructor that reads the body first pushes one TableIterator for the
			// outermost body, so stack[0] is always the document level and depth 1 means "not
			// inside anything".
			docHeader = doc.getHeader();

			prevElements = new net.obteren.document.element.Element[NUM_PREV];
			for (int i = 0; i < NUM_PREV; i++)
			{
				prevElements[i] = null;
			}

			pushStack(new TableIterator(doc.getBody()));

			// Exactly one of three start-up paths runs: templates with isExcelTemplate() have no
			// section, templates without footnotes begin in the first section's headers, and
			// templates with footnotes begin with the footnote block.
			if (doc.getHeader().isExcelTemplate())
			{
				startSection(null);
			}
			else if (!doc.getHeader().hasFootnotes())
			{
				startSection(doc.getHeader().getSection());
			}
			else
			{
				 mapFootnotesSection = new Dictionary<int, net.obteren.document.element.ElementSection>();

				// A throwaway iterator walks the whole body once, before the real walk starts, to
				// record which section each footnote reference lies in. While footnotes are walked
				// they are outside the body, so that section cannot be found then.
				DocIterator it = new DocIterator(doc.getBody(), doc.getHeader().getSection());
				while (it.hasNext())
				{
					net.obteren.document.element.Element el = it.next();
					if (!(el is net.obteren.document.element.word.ElementFootnoteReference))
					{
						continue;
					}

					// Do to a strange bug with fake compartment sections (the ELEM messes up), we cant set the value to the
					//   iterator on the footnote (as we dont get to the last getElem) so have to save here for use in reference.
					//   <if>Test <for each="footnote">P<else/></for></if>
					mapFootnotesSection[((net.obteren.document.element.word.ElementFootnoteReference) el).getId()] = it.getSectOn();
				}

				// The footnote block is a pseudo body over the doc header. Sect mode
				// MODE_FOOTNOTES_START makes the first next() return ElementFootnotesDoc instead
				// of reading a body element.
				TableIterator ti = new TableIterator(new ListBody(docHeader));
				ti.setSectInd(0);
				ti.setSectMode(MODE_FOOTNOTES_START);
				pushStack(ti);
			}
		}

		/// <summary>
		/// Returns {@code true} if this list iterator has more elements when
		/// traversing the list in the forward direction. (In other words, returns
		/// {@code true} if {@link #next} would return an element rather than
		/// throwing an exception.)
		/// </summary>
		/// <returns> {@code true} if the list iterator has more elements when
		///         traversing the list in the forward direction </returns>
		public virtual bool hasNext()
		{
			// An open section will still emit at least its ElementSectionEnd, so hasNext() must
			// stay true while sectOn is set.
			if (sectOn != null)
			{
				return true;
			}

			TableIterator ti = getTableIterator();
			if (!popStack && ti.getElemBody() != null)
			{
				return true;
			}

			// When popStack is set, the top iterator is already finished and will be popped on the
			// next next(), so it is left out of the stack size that is counted.
			int ind = popStack ? 1 : 0;
			switch (ti.getSectMode())
			{
				case MODE_HEADER_START:
				case MODE_HEADER:
				case MODE_FOOTNOTES_START:
				case MODE_FOOTNOTES_FIRST:
				case MODE_FOOTNOTE:
					return true;

				case MODE_FOOTNOTE_END:
				case MODE_FOOTNOTES_END:
					// These modes end by popping their pseudo iterator, so they are counted as if
					// the top were already gone.
					ind = 1;
					break;

				case MODE_HEADER_END:
					for (int i = ti.getSectInd() + 1; i < NUM_HEADER_TYPES; i++)
					{
						// In MODE_HEADER_END, more elements remain if any later header slot in the
						// current section exists.
						if (sectOn.getHeader(i).exists())
						{
							return true;
						}
					}
					ind = 1;
					break;
			}

			int stackSize = ind == 0 ? stack.Count : stack.Count - 1;
			if (stackSize == 0)
			{
				return false;
			}
			if (stackSize > 1)
			{
				return true;
			}

			// This test can never pass, because the check just above already returned when the
			// size was greater than 1.
			if (!popStack && ti.getTable() != null && stackSize > 1)
			{
				return true;
			}

			for (int i = stackSize - 1; i >= 0; i--)
			{
				TableIterator tableIt = (TableIterator) stack[i];
				if (tableIt.hasNext())
				{
					return true;
				}

				switch (tableIt.getSectMode())
				{
					case MODE_HEADER_START:
					case MODE_HEADER:
						return true;

					case MODE_HEADER_END:
						for (int j = tableIt.getSectInd() + 1; j < NUM_HEADER_TYPES; j++)
						{
							if (sectOn.getHeader(j).exists())
							{
								return true;
							}
						}
						break;
				}
			}

			return false;
		}


		/// <summary>
		/// Returns the next element in the iteration.
		/// </summary>
		/// <returns> the next element in the iteration </returns>
		/// <exception cref="NoSuchElementException"> iteration has no more elements </exception>
		public virtual net.obteren.document.element.Element next()
		{
			try
			{
				// justAdded reports whether this call pushed a new TableIterator. It is cleared on
				// every call and set only where a push happens.
				justAdded = false;

				TableIterator ti = getTableIterator();
				// Footnote and header sect modes are state machines on pseudo iterators. Each step
				// returns a synthetic start or end element instead of reading a body element.
				switch (ti.getSectMode())
				{
					case MODE_FOOTNOTES_START:
						ti.setSectMode(MODE_FOOTNOTES_FIRST);
						ti.setBodyMode(TableIterator.BODY_MODE.START);
						return returnElement(new net.obteren.document.element.word.ElementFootnotesDoc());

					case MODE_HEADER_START:
						ti.setSectMode(MODE_HEADER);
						ti.setBodyMode(TableIterator.BODY_MODE.START);
						return returnElement(new net.obteren.document.element.ElementHeader(ti.getSectInd(), sectOn.getHeader(ti.getSectInd())));

					case MODE_FOOTNOTES_FIRST:
						{
							// The first footnote is pushed as its own body. The pseudo iterator
							// keeps the footnote index in sectInd, and it moves to the next index
							// when this footnote ends.
							net.obteren.document.element.word.ElementFootnote footnote = docHeader.getFootnoteByIndex(0);
							setSectionForFootnote(footnote);
							ti = new TableIterator(footnote);
							ti.setSectMode(MODE_FOOTNOTE);
							ti.setSectInd(0);
							pushStack(ti);
							justAdded = true;
							ti.setBodyMode(TableIterator.BODY_MODE.START);
							return returnElement(footnote);
						}

					case MODE_FOOTNOTE_END:
					{
						// The finished footnote body is popped first, so getTableIterator() then
						// returns the footnotes pseudo iterator that holds the index of the
						// current footnote.
						popStackItem();
						ti = getTableIterator();

						int header = ti.getSectInd() + 1;
						// With footnotes 0..n-1, the footnote after index n-1 does not exist, so
						// the code falls through to close the block with ElementFootnotesDocEnd.
						if (header < docHeader.getNumFootnotes())
						{
							ti.setSectInd(header);
							net.obteren.document.element.word.ElementFootnote footnote = docHeader.getFootnoteByIndex(header);
							setSectionForFootnote(footnote);
							ti = new TableIterator(footnote);
							ti.setSectMode(MODE_FOOTNOTE);
							pushStack(ti);
							justAdded = true;
							ti.setBodyMode(TableIterator.BODY_MODE.START);
							return returnElement(footnote);
						}
					}

						ti.setSectMode(MODE_FOOTNOTES_END);
						ti.setBodyMode(TableIterator.BODY_MODE.END);
						return returnElement(new net.obteren.document.element.word.ElementFootnotesDocEnd(new net.obteren.document.element.word.ElementFootnotesDoc()));

					case MODE_FOOTNOTES_END:
						// Once the footnotes are done, the pseudo iterator is popped and the walk
						// goes back to the document body. From there it starts the first section,
						// which may push a header iterator.
						popStackItem();
						ti = getTableIterator();
						ti.setSectInd(0);
						ti.setSectMode(MODE_NONE);
						startSection(docHeader.getSection());
						ti = getTableIterator();
						// If the section has a header, its start is returned right away, so no
						// empty step occurs between the footnotes and the header.
						if (ti.getSectMode() == MODE_HEADER_START)
						{
							ti.setSectMode(MODE_HEADER);
							ti.setBodyMode(TableIterator.BODY_MODE.START);
							return returnElement(new net.obteren.document.element.ElementHeader(ti.getSectInd(), sectOn.getHeader(ti.getSectInd())));
						}
						break;

					case MODE_HEADER_END:
					{
						// sectInd is read before the pop because the finished header iterator is
						// the one that holds it.
						int ind = ti.getSectInd() + 1;
						popStackItem();
						// Header slots 0..NUM_HEADER_TYPES-1 are scanned in order, and each
						// existing one becomes its own pushed body. When none remain, the walk
						// falls through to the section body.
						for (int i = ind; i < NUM_HEADER_TYPES; i++)
						{
							if (sectOn.getHeader(i).exists())
							{
								ti = new TableIterator(sectOn.getHeader(i).getBody());
								ti.setSectInd(i);
								ti.setSectMode(MODE_HEADER);
								pushStack(ti);
								justAdded = true;
								ti.setBodyMode(TableIterator.BODY_MODE.START);
								return returnElement(new net.obteren.document.element.ElementHeader(i, sectOn.getHeader(i)));
							}
						}
					}
						break;
				}

				// end section (after header)
				if (sectNext != null)
				{
					net.obteren.document.element.ElementSection section = sectNext;
					sectNext = null;
					startSection(section);
					return returnElement(section);
				}

				if (popStack)
				{
					// A pending pop is done lazily here, at the start of the next call. That way
					// the caller can still inspect the finished body (for example its table) right
					// after its end element has been returned.
					popStackItem();
					popStack = false;
				}

				if (stack.Count == 0)
				{
					throw new NoSuchElementException("empty stack");
				}
				if (stack.Count > 0)
				{
					ti = peekStack();
					if (ti.hasNext())
					{
						net.obteren.document.element.Element el = ti.next();
						// Textboxes, fields and content controls are bodies. Their start element
						// is returned and a new iterator walks their children.
						if (el is IElementBody)
						{
							pushStack(new TableIterator((IElementBody) el));
							justAdded = true;
							return returnElement(el);
						}

						// A table gets its own iterator. The table element itself still goes
						// through the checks below and is returned at the end.
						if (el.getType() == TYPE_TABLE)
						{
							pushStack(new TableIterator((net.obteren.document.element.table.ElementTable) el));
							justAdded = true;
						}

						if (el is net.obteren.document.element.ElementSection)
						{
							// The first section of the document does not emit a SectionEnd first,
							// because no section is open yet.
							if (sectOn != null && !startOfDocument)
							{
								sectNext = (net.obteren.document.element.ElementSection) el;
								return returnElement(new net.obteren.document.element.ElementSectionEnd(sectOn));
							}

							startSection((net.obteren.document.element.ElementSection) el);
						}

						if (el is net.obteren.document.element.word.ElementFootnoteEnd && ti.getSectMode() == MODE_FOOTNOTE)
						{
							ti.setSectMode(MODE_FOOTNOTE_END);
							ti.setBodyMode(TableIterator.BODY_MODE.END);
						}
						else if (el is net.obteren.document.element.ElementPsuedoEnd)
						{
							net.obteren.document.element.ElementPsuedoEnd pseudoEl = (net.obteren.document.element.ElementPsuedoEnd) el;
							// Only pseudo ends whose start was a body pop the stack. A non-body
							// pseudo end only marks the iterator as ending.
							if (pseudoEl.getStartElement() is IElementBody)
							{
								popStack = true;
							}
							getTableIterator().setBodyMode(TableIterator.BODY_MODE.END);
						}
						return returnElement(el);
					}

					net.obteren.document.element.table.ElementTable table = peekStack().getTable();
					// Only tables and headers may run out of elements below the top level. Any
					// other exhausted nested body breaks that rule, so it fails the assertion.
					if (table == null && stack.Count > 1)
					{
						if (ti.getSectMode() == MODE_HEADER)
						{
							ti.setSectMode(MODE_HEADER_END);
							ti.setBodyMode(TableIterator.BODY_MODE.END);
							return returnElement(new net.obteren.document.element.ElementHeaderEnd());
						}

						AssertException._assert(false);
					}

					// The table end is returned now, and the pop happens on the next call through
					// the popStack path above.
					popStack = true;
					if (stack.Count > 1)
					{
						getTableIterator().setBodyMode(TableIterator.BODY_MODE.TABLE_END);
						return returnElement(new net.obteren.document.element.table.ElementTableEnd(table));
					}
				}

				// When the body itself is used up, the open section is closed last. After that,
				// hasNext() is false.
				if (sectOn != null)
				{
					net.obteren.document.element.ElementSection section = sectOn;
					sectOn = null;
					return returnElement(new net.obteren.document.element.ElementSectionEnd(section));
				}

				throw new NoSuchElementException("Past end of stack: stack.size = " + stack.Count + ", bodyMode = " + ti.getBodyMode() + ", storyMode = " + storyMode);
			}
			finally
			{
				// The flag is cleared in finally, so it goes false after the first call even when
				// that call throws.
				startOfDocument = false;
			}
		}

		public DocIterator(ListBody body)
		{
			prevElements = new net.obteren.document.element.Element[NUM_PREV];
			for (int i = 0; i < NUM_PREV; i++)
			{
				prevElements[i] = null;
			}

			pushStack(new TableIterator(body));
			startSection(null);
		}

		/// <summary>
		/// Returns the element we would get if we called next() now.  <b>If we are the beginning or end of a .
		/// table, or footnotes, this will return corresponding opening/closing element, not the first/last element.
		/// </summary>
		/// <returns> the element we would get if we called next() now
		///  </returns>
		/// <exception cref="NoSuchElementException"> there are no more elements </exception>
		public virtual net.obteren.document.element.Element peek()
		{
			// peek() follows the same decisions as next(), without changing any state. It works
			// from a stack that excludes a pending pop.
			int ind = popStack ? 1 : 0;
			int stackSize = ind == 0 ? stack.Count : stack.Count - 1;
			TableIterator tableIt = (TableIterator) stack[stackSize - 1];
			switch (tableIt.getSectMode())
			{
				case MODE_FOOTNOTES_START:
					env.TRAP.trap();
					return new net.obteren.document.element.word.ElementFootnotesDoc();

				case MODE_FOOTNOTES_FIRST:
					env.TRAP.trap();
					return new net.obteren.document.element.word.ElementFootnote(docHeader.getFootnoteByIndex(tableIt.getSectInd()), 0);

				case MODE_FOOTNOTE:
					if (tableIt.hasNext())
					{
						return tableIt.peek();
					}
					env.TRAP.trap();
					return new net.obteren.document.element.word.ElementFootnoteEnd(docHeader.getFootnoteByIndex(tableIt.getSectInd()));

				case MODE_FOOTNOTE_END:
					env.TRAP.trap();
					int header = tableIt.getSectInd() + 1;
					if (header < docHeader.getNumFootnotes())
					{
						env.TRAP.trap();
						return docHeader.getFootnoteByIndex(header);
					}
					env.TRAP.trap();
					return new net.obteren.document.element.word.ElementFootnotesDocEnd(new net.obteren.document.element.word.ElementFootnotesDoc());

				case MODE_FOOTNOTES_END:
					env.TRAP.trap();
					for (int i = 0; i < NUM_HEADER_TYPES; i++)
					{
						if (sectOn.getHeader(i).exists())
						{
							return new net.obteren.document.element.ElementHeader(i, sectOn.getHeader(i));
						}
					}
					env.TRAP.trap();

					// no headers - next is either a footnotes or the body
					ind = 1;
					break;

				case MODE_HEADER_START:
					return new net.obteren.document.element.ElementHeader(tableIt.getSectInd(), sectOn.getHeader(tableIt.getSectInd()));

				case MODE_HEADER:
					if (tableIt.hasNext())
					{
						return tableIt.peek();
					}
					return new net.obteren.document.element.ElementHeaderEnd();

				case MODE_HEADER_END:
					int ind2 = tableIt.getSectInd() + 1;
					for (int i = ind2; i < NUM_HEADER_TYPES; i++)
					{
						if (sectOn.getHeader(i).exists())
						{
							return new net.obteren.document.element.ElementHeader(i, sectOn.getHeader(i));
						}
					}

					// no headers - next is either a footnotes or the body
					ind = 1;
					break;
			}

			if (sectNext != null)
			{
				return sectNext;
			}

			stackSize = ind == 0 ? stack.Count : stack.Count - 1;
			if (stackSize == 0)
			{
				throw new NoSuchElementException("empty stack");
			}
			if (stackSize > 0)
			{
				tableIt = (TableIterator) stack[stackSize - 1];
				if (tableIt.hasNext())
				{
					net.obteren.document.element.Element el = tableIt.peek();
					// Reaching a section break means the current section would close first, so
					// peek reports a SectionEnd for that break.
					if (el is net.obteren.document.element.ElementSection)
					{
						return new net.obteren.document.element.ElementSectionEnd((net.obteren.document.element.ElementSection) el);
					}
					return el;
				}
				if (tableIt.getElemBody() != null)
				{
					if (tableIt.getElemBody() is net.obteren.document.element.field.ElementField)
					{
						// These end elements still go through returnElement, so peek() adds them
						// to the previous-elements ring and can change storyMode.
						return returnElement(new net.obteren.document.element.field.ElementFieldEnd((net.obteren.document.element.field.ElementField) tableIt.getElemBody()));
					}
					else if (tableIt.getElemBody() is net.obteren.document.element.content_control.ElementContentControl)
					{
						return returnElement(new net.obteren.document.element.content_control.ElementContentControlEnd((net.obteren.document.element.content_control.ElementContentControl) tableIt.getElemBody()));
					}
					else
					{
						return returnElement(new net.obteren.document.element.word.ElementTextboxEnd((net.obteren.document.element.word.ElementTextbox) tableIt.getElemBody()));
					}
				}
				if (stackSize > 1)
				{
					return new net.obteren.document.element.table.ElementTableEnd(((TableIterator) stack[stackSize - 1]).getTable());
				}
			}
			if (sectOn != null)
			{
				return new net.obteren.document.element.ElementSectionEnd(sectOn);
			}
			// Returns null when nothing is left and no section is open, rather than throwing.
			return null;
		}

		public virtual int getRowInd()
		{
			return getTableIterator().getRowInd();
		}

		public virtual int getCellInd()
		{
			return getTableIterator().getCellInd();
		}

		public virtual net.obteren.document.element.table.ElementTable getTable()
		{
			return getTableIterator().getTable();
		}

		public virtual IElementBody getElemBody()
		{
			return getTableIterator().getElemBody();
		}

		/// <summary>
		/// Returns the current TableIterator.  This is needed to add/remove/change items in the collection without us
		/// messing it up.
		/// </summary>
		/// <returns> the current TableIterator </returns>
		public virtual TableIterator getTableIterator()
		{
			return peekStack();
		}

		public virtual int getDepth()
		{
			return stack.Count;
		}

		public virtual TableIterator getTableIterator(int ind)
		{
			return (TableIterator) stack[ind];
		}

		private void pushStack(TableIterator ti)
		{
			stack.Add(ti);
		}

		private void startSection(net.obteren.document.element.ElementSection section)
		{
			// A null section means no headers and no section end are produced. This is used for
			// partial bodies and Excel templates.
			sectOn = section;
			if (sectOn == null)
			{
				return;
			}

			for (int i = 0; i < NUM_HEADER_TYPES; i++)
			{
				// find first header
				if (sectOn.getHeader(i) != null && sectOn.getHeader(i).exists())
				{
					TableIterator it = new TableIterator(sectOn.getHeader(i).getBody());
					it.setSectInd(i);
					it.setSectMode(MODE_HEADER_START);
					it.setBodyMode(TableIterator.BODY_MODE.START);
					pushStack(it);
					break;
				}
			}
		}

		public DocIterator(ListBody body, net.obteren.document.element.ElementSection section)
		{
			docHeader = section.getHdr();

			prevElements = new net.obteren.document.element.Element[NUM_PREV];
			for (int i = 0; i < NUM_PREV; i++)
			{
				prevElements[i] = null;
			}

			pushStack(new TableIterator(body));
			startSection(section);
		}

		public virtual net.obteren.document.element.ElementSection getSectOn()
		{
			return sectOn;
		}

		private net.obteren.document.element.Element returnElement(net.obteren.document.element.Element el)
		{
			// storyMode follows the element stream: header or footnote starts switch into that
			// story, and their ends switch back to the body.
			switch (el.getType())
			{
				case TYPE_HEADER:
					storyMode = STORY_HEADER;
					break;

				case TYPE_FOOTNOTE:
					storyMode = STORY_FOOTNOTE;
					break;

				case TYPE_HEADER_END:
				case TYPE_FOOTNOTE_END:
					storyMode = STORY_BODY;
					break;
			}
			// prevElements is a ring of the last NUM_PREV returned elements. prevOn is the next
			// slot to write, and it wraps to 0 after NUM_PREV-1.
			prevElements[prevOn++] = el;
			if (prevOn >= NUM_PREV)
			{
				prevOn = 0;
			}

			return el;
		}

		private void setSectionForFootnote(net.obteren.document.element.word.ElementFootnote footnote)
		{
			net.obteren.document.element.ElementSection section;
			// A footnote with no recorded reference falls back to the document's first section.
			sectOn = mapFootnotesSection.TryGetValue(footnote.getId(), out section) ? section : null;
			if (sectOn == null)
			{
				sectOn = docHeader.getSection();
			}
		}

		private TableIterator popStackItem()
		{
			TableIterator ti = (TableIterator) stack[stack.Count - 1];
			stack.RemoveAt(stack.Count - 1);
			return ti;
		}

		private TableIterator peekStack()
		{
			return (TableIterator) stack[stack.Count - 1];
		}

		/// <summary>
		/// Copy a DocIterator (i.e. for saving it).  This does <b>NOT</b> create a TableIterator on the body of the
		/// footnote or table -- that will happen in Document::skipTo().
		/// </summary>
		/// <returns> new iterator </returns>
		public DocIterator(DocIterator src, bool snapshot)
		{
			if (snapshot)
			{
				storyMode = src.storyMode;
				docHeader = src.docHeader;
				popStack = src.popStack;
				justAdded = src.justAdded;
				sectOn = src.sectOn;
				tableDepth = src.tableDepth;
				prevOn = src.prevOn;
				mapFootnotesSection = src.mapFootnotesSection;

				// The snapshot copies scalar state, the shared footnote section map and a fresh
				// prevElements ring. The stack
				// is left empty here, and snapshot() fills it with snapshots of each
				// TableIterator.
				prevElements = new net.obteren.document.element.Element[src.prevElements.Length];
				System.Array.Copy(src.prevElements, 0, prevElements, 0, NUM_PREV);
				return;
			}

			env.TRAP.trap();
			tableDepth = 0;
			prevElements = new net.obteren.document.element.Element[NUM_PREV];
			for (int i = 0; i < NUM_PREV; i++)
			{
				prevElements[i] = null;
			}
			// The non-snapshot copy restarts at the start of the outer body, with no section and
			// an empty history.
			pushStack(new TableIterator(src.getTableIterator(0).getBody()));

			startSection(null);
		}

		public virtual DocIterator snapshot()
		{
			DocIterator newit = new DocIterator(this, true);

			for (int i = 0; i < stack.Count; i++)
			{
				newit.pushStack(((TableIterator) stack[i]).snapshot());
			}
			return newit;
		}

		public virtual IElementBody getElemBody(int index)
		{
			return getTableIterator(index).getElemBody();
		}

		public virtual void add(net.obteren.document.element.Element element)
		{
			getTableIterator().add(element);
		}

		public virtual void set(net.obteren.document.element.Element element)
		{
			getTableIterator().set(element);
		}

		public virtual net.obteren.document.element.Element previous()
		{
			TableIterator ti;
			// The walk goes from the top down to level 1 and steps back in the innermost iterator
			// that can. Level 0 is the fallback, so its previous() can throw at the very start.
			for (int i = stack.Count - 1; i > 0; i--)
			{
				ti = (TableIterator) stack[i];
				if (ti.hasPrevious())
				{
					return ti.previous();
				}
				else
				{
					continue;
				}
			}

			return ((TableIterator) stack[0]).previous();
		}

		protected internal DocIterator()
		{
		}

		public DocIterator(net.obteren.document.element.ElementPara para)
		{
			prevElements = new net.obteren.document.element.Element[NUM_PREV];
			for (int i = 0; i < NUM_PREV; i++)
			{
				prevElements[i] = null;
			}

			// Wraps one paragraph in a temporary body with the paragraph's parent, so the
			// paragraph can be walked on its own.
			ListBody tmpBody = new ListBody(para.getParent());
			tmpBody.add(para);
			pushStack(new TableIterator(tmpBody));
			startSection(null);
			}

		public DocIterator(ListBody body, int indexStart, int numElements)
		{
			prevElements = new net.obteren.document.element.Element[NUM_PREV];
			for (int i = 0; i < NUM_PREV; i++)
			{
				prevElements[i] = null;
			}

			pushStack(new TableIterator(body, indexStart, numElements));
			startSection(null);
		}

		public DocIterator(net.obteren.document.element.table.ElementTable table, net.obteren.document.element.ElementSection section, int tableDepth)
		{
			// tableDepth is the number of tables that enclose the start point outside this
			// iterator. getTableDepth() adds it to the tables on the stack.
			this.tableDepth = tableDepth;
			prevElements = new net.obteren.document.element.Element[NUM_PREV];
			for (int i = 0; i < NUM_PREV; i++)
			{
				prevElements[i] = null;
			}

			pushStack(new TableIterator(table));
			startSection(section);
		}

		public virtual DocHeader getDocHeader()
		{
			return docHeader;
		}

		/// <summary>
		/// Save the current position.  This allows us to restore to memory position to retryAt after we skip (i.e. for .
		/// if(Table start) and true) so we can back up to the beginning and execute the body for real.  Only one position is.
		/// saved, i.e. saving a second one replaces the first (likewise if no current position, restore() is a noop).
		/// </summary>
		public virtual void savePosition()
		{
			// The saved position lives in each TableIterator. Only the iterators on the stack now
			// are saved or restored, so the stack must be the same at restore time.
			for (int i = 0; i < stack.Count; i++)
			{
				getTableIterator(i).savePosition();
			}
		}

		/// <summary>
		/// Restore the position to the last save.  You can only save one position.
		/// </summary>
		public virtual void restorePosition()
		{
			for (int i = 0; i < stack.Count; i++)
			{
				getTableIterator(i).restorePosition();
			}
		}

		/// <summary>
		/// Adjust the saved position. </summary>
		/// <param name="body"> the body being changed </param>
		/// <param name="offset"> index of first changed element </param>
		/// <param name="adjust"> amount the element were moved </param>
		public virtual void adjustSavePosition(ListBody body, int offset, int adjust)
		{
			for (int i = 0; i < stack.Count; i++)
			{
				getTableIterator(i).adjustSavePosition(body, offset, adjust);
			}
		}

		/// <summary>
		/// Set the next element to be returned by next(). </summary>
		/// <param name="index"> index of next element to be returned by next() </param>
		public virtual void setIndex(int index)
		{
			// Dropping every nested iterator makes the index refer to the outer body. Any open
			// table, header or footnote is discarded.
			while (stack.Count > 1)
			{
				popStackItem();
			}
			getTableIterator().setIndex(index);
			popStack = false;
			justAdded = false;
		}

		/// <summary>
		/// Gets the element we would get if we called previous() now.  Index is the relative index.
		/// </summary>
		public virtual net.obteren.document.element.Element getPrev(int index)
		{
			// With index 0 this is the last returned element. Example: prevOn=1, index=2 gives
			// off=-2, then +4 gives slot 2. An index of NUM_PREV or more goes out of range.
			int off = prevOn - 1 - index;
			if (off < 0)
			{
				off += NUM_PREV;
			}
			return prevElements[off];

		}

		/// <summary>
		/// Return a new iterator with the last lastInd elements removed.
		/// </summary>
		/// <returns> the new iterator - you may call its hasNext() to see if there is anything to </returns>
		/// <exception cref="java.util.NoSuchElementException"> the previous only lasts lastInd elements. </exception>
		public virtual DocIterator removeBody(int lastIndex)
		{
			DocIterator it = snapshot();

			// The top iterator is a snapshot, but getBody() may still be the shared list, so the
			// removeLast calls below could also change the live body.
			TableIterator ti = (TableIterator) it.stack[it.stack.Count - 1];
			it.popStackItem();

			// Keeps the first lastIndex elements. Example: size 10 and lastIndex 7 removes the
			// last 3.
			int ind = ti.getBody().size() - lastIndex;
			for (int i = 0; i < ind; i++)
			{
				ti.getBody().removeLast();
			}
			it.pushStack(ti);
			return it;
		}

		public virtual int getBodyType()
		{
			// A depth of 1 or less means the walk is in the outer body, never inside a table,
			// field or header.
			if (stack.Count <= 1)
			{
				return BODY_TYPE_NONE;
			}
			if (getTableIterator().getTable() != null)
			{
				return BODY_TYPE_TABLE;
			}
			if (getElemBody() is net.obteren.document.element.field.ElementField)
			{
				return BODY_TYPE_FIELD;
			}
			switch (getTableIterator().getSectMode())
			{
				case MODE_HEADER_START:
				case MODE_HEADER:
				case MODE_HEADER_END:
					return BODY_TYPE_HEADER;

				default:
					return BODY_TYPE_NONE;
			}
		}

		public virtual int getBodyType(int depth)
		{
			// This checks the whole stack depth, not the depth argument, so level 0 also reports
			// NONE when the stack is shallow.
			if (stack.Count <= 1)
			{
				return BODY_TYPE_NONE;
			}

			if (getTableIterator(depth).getTable() != null)
			{
				return BODY_TYPE_TABLE;
			}
			if (getElemBody(depth) is net.obteren.document.element.field.ElementField)
			{
				return BODY_TYPE_FIELD;
			}

			switch (getTableIterator(depth).getSectMode())
			{
				case MODE_HEADER_START:
				case MODE_HEADER:
				case MODE_HEADER_END:
					return BODY_TYPE_HEADER;

				default:
					return BODY_TYPE_NONE;
			}
		}

		public virtual int peekDepth()
		{
			// Same depth as getDepth(), but it leaves out an iterator that is waiting to be
			// popped.
			return popStack ? stack.Count - 1 : stack.Count;
		}

		public virtual bool isJustAdded()
		{
			return justAdded;
		}

		public virtual bool isSafeForSectionBreak()
		{
			for (int i = 0; i < stack.Count; i++)
			{
				TableIterator ti = getTableIterator(i);
				if (!ti.isSafeForSectionBreak())
				{
					return false;
				}
			}

			return true;
		}

		public virtual bool isAbsolutelyPositioned()
		{
			for (int i = 0; i < stack.Count; i++)
			{
				TableIterator ti = getTableIterator(i);
				if (ti.isAbsolutelyPositioned())
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Get vertical point of anchor.
		/// </summary>
		/// <returns> 0 if not positioned, 1 if relative to the margin, 2 if relative to the page. </returns>
		public virtual int getPositionVerticalRelative()
		{
			for (int i = 0; i < stack.Count; i++)
			{
				TableIterator tableIt = getTableIterator(i);
				int ret = tableIt.getPositionVerticalRelative();
				if (ret != 0)
				{
					return ret;
				}
			}

			return 0;
		}

		/// <summary>
		/// See if the current body is the first in the parent body (i.e. for cells, rows, tables, sections....</summary>
		/// <returns> true if first in parent body, false if not </returns>
		public virtual bool isTopOfParentBody()
		{
			if (stack.Count < 2)
			{
				env.TRAP.trap();
				return false;
			}
			TableIterator ti = getTableIterator(stack.Count - 2);
			// The parent iterator has already returned the current body's start element, so
			// previousIndex() 0 means that element was first in the parent.
			return (ti.previousIndex() == 0);
		}

	  public virtual bool isTable()
	  {
		return getTableIterator().isTable();
	  }

	  public virtual bool isTable(int level)
	  {
		    return getTableIterator(level).isTable();
	  }

	  public virtual bool isWithinTable()
	  {
		for (int i = 0; i < stack.Count; i++)
		{
			if (getTableIterator(i).getTable() != null)
			{
				return true;
			}
		}

		return false;
	  }

	  /// <summary>
	  /// Gets the innermost table on the stack, or null if no table on stack.  Used for RowCount, CellNum and similiar
	  /// when user has not specificed level (so defaults to the current inner one).
	  /// </summary>
	  /// <returns> innermost table on the stack, or null if no table on stack </returns>
	  /// <exception cref="AssertionError"> the stack is empty </exception>
	  public virtual net.obteren.document.element.table.ElementTable getInnermostTable()
	  {
		int ti1 = stack.Count - 1;
		if (!assertionsDisabled && ti1 < 0)
		{
			throw new AssertionError(ti1);
		}
		net.obteren.document.element.table.ElementTable table1 = getTableIterator(ti1).getTable();
		// The walk runs outward from the top and stops at level 0. It returns null when no level
		// holds a table.
		while (table1 == null && ti1 > 0)
		{
			if (!assertionsDisabled && ti1 <= 0)
			{
				throw new AssertionError(ti1);
			}
			ti1--;
			table1 = getTableIterator(ti1).getTable();
		}
		return table1;
	  }

	  public virtual bool isWithinContainer()
	  {
		for (int i = 0; i < stack.Count; i++)
		{
			TableIterator ti = getTableIterator(i);
			// The top iterator counts only after its start has been passed. Standing on a
			// container's own start element is not "within" it.
			if (i == stack.Count - 1 && ti.isBodyModeStart())
			{
			}
			else
			{
				if (ti.isContainer())
				{
					return true;
				}
			}
		}

		return false;
	  }

	  public virtual bool isOnOrWithinContainer()
	  {
		for (int i = 0; i < stack.Count; i++)
		{
			TableIterator ti = getTableIterator(i);
			if (ti.isContainer())
			{
				return true;
			}
		}

		return false;
	  }

	  public virtual bool isWithinAbsPositionedContainer()
	  {
		for (int i = 0; i < stack.Count; i++)
		{
			TableIterator ti = getTableIterator(i);
			if (i == stack.Count - 1 && ti.isBodyModeStart())
			{
			}
			else
			{
				if (ti.isAbsPositionedContainer())
				{
					return true;
				}
			}
		}

		return false;
	  }

	  public virtual bool isOnOrWithinAbsPositionedContainer()
	  {
		for (int i = 0; i < stack.Count; i++)
		{
			TableIterator ti = getTableIterator(i);
			if (ti.isAbsPositionedContainer())
			{
				return true;
			}
		}

		return false;
	  }

	  public virtual int getStory()
	  {
		return storyMode;
	  }

	  public virtual TableIterator.BODY_MODE getBodyMode()
	  {
		return getTableIterator().getBodyMode();
	  }

	  public virtual int getTableDepth()
	  {
		int tableCount = 0;

		for (int i = 0; i < stack.Count; i++)
		{
			if (getTableIterator(i).getTable() != null)
			{
				tableCount++;
			}
		}

		return tableCount + tableDepth;
	  }

	  public virtual int getOuterTableInd()
	  {
		for (int i = 0; i < stack.Count; i++)
		{
			if (getTableIterator(i).getTable() != null)
			{
				return i;
			}
		}

		return -1;
	  }

	  public virtual int getInnerTableInd()
	  {
		for (int i = stack.Count - 1; i >= 0; i--)
		{
			if (getTableIterator(i).getTable() != null)
			{
				return i;
			}
		}

		return -1;
	  }

	  /// <summary>
	  /// Get the innermost container (table cell or textbox) on or above the current element. </summary>
	  /// <returns> null if no container </returns>
	  public virtual net.obteren.document.element.Element getContainer()
	  {
		net.obteren.document.element.Element container = (net.obteren.document.element.Element) getElemBody();
		while (container != null)
		{
			if (container is net.obteren.document.element.table.ElementCell || container is net.obteren.document.element.word.ElementTextbox)
			{
				return container;
			}
			container = container.getParent();
		}
		return null;
	  }

	  /// <summary>
	  /// Convert a table number to a the stack index to it -- most often used to convert getRow(2) to getRow(n). </summary>
	  /// <param name="tableNumber"> table number to convert </param>
	  /// <returns> the stack index to the tableNumber-th table </returns>
	  public virtual int tableDepthToIndex(int tableNumber)
	  {
		  int ind = tableNumber;
		  for (int i = 0; i < stack.Count; i++)
		  {
			  if (getTableIterator(i).getTable() != null)
			  {
				  ind--;
				  // tableNumber is 1-based, counted from the outermost table. Zero or a negative
				  // number returns the first table's index.
				  if (ind <= 0)
				  {
					  return i;
				  }
			  }
		  }
		  throw new java.lang.IndexOutOfBoundsException("There is no table [" + tableNumber + "]");
	  }

	  /// <summary>
	  /// Get the ElementTable at the specified level (0 based).
	  /// </summary>
	  /// <param name="level"> the level in the stack to get table at </param>
	  /// <returns> table </returns>
	  public virtual net.obteren.document.element.table.ElementTable getTable(int level)
	  {
			return getTableIterator(level).getTable();
	  }

	  /// <summary>
	  /// Get the Row of the innermost table.
	  /// </summary>
	  public virtual net.obteren.document.element.table.ElementRow getRow()
	  {
		return getTableIterator().getRow();
	  }

	  /// <summary>
	  /// Get the ElementRow at the specified level (0 based).
	  /// </summary>
	  /// <param name="level"> the level in the stack to get table at </param>
	  /// <returns> row </returns>
	  public virtual net.obteren.document.element.table.ElementRow getRow(int level)
	  {
			return getTableIterator(level).getRow();
	  }

	  /// <summary>
	  /// Get the Row Index at the specified level (0 based).
	  /// </summary>
	  /// <param name="level"> the level in the stack to get the row index at </param>
	  /// <returns> row index </returns>
	  public virtual int getRowInd(int level)
	  {
			return getTableIterator(level).getRowInd();
	  }

	  /// <summary>
	  /// Get the Cell of the innermost table.
	  /// </summary>
	  public virtual net.obteren.document.element.table.ElementCell getCell()
	  {
		return getTableIterator().getCell();
	  }

	  /// <summary>
	  /// Get the ElementCell at the specified level (0 based).
	  /// </summary>
	  /// <param name="level"> the level in the stack to get table at </param>
	  /// <returns> cell </returns>
	  public virtual net.obteren.document.element.table.ElementCell getCell(int level)
	  {
			return getTableIterator(level).getCell();
	  }

	  /// <summary>
	  /// Get the Cell Index at the specified level (0 based).
	  /// </summary>
	  /// <param name="level"> the level in the stack to get the cell index at </param>
	  /// <returns> cell index </returns>
	  public virtual int getCellInd(int level)
	  {
			return getTableIterator(level).getCellInd();
	  }

	  public virtual object getObject()
	  {
		return getTableIterator().getObject();
	  }

	  /// <summary>
	  /// Gets the user object for the innermost TableIterator. </summary>
	  /// <param name="level"> the level in the stack to get table at </param>
	  /// <returns> the user object for the TableIterator </returns>
	  public virtual object getObject(int level)
	  {
			return getTableIterator(level).getObject();
	  }

	  public virtual void setObject(object data)
	  {
			getTableIterator().setObject(data);
	  }

	  /// <summary>
	  /// Sets the user object for the TableIterator at level level. </summary>
	  /// <param name="level"> the level in the stack to set object </param>
	  /// <param name="data"> user object </param>
	  public virtual void setObject(int level, object data)
	  {
			getTableIterator(level).setObject(data);
	  }

	  /// <summary>
	  /// Return the "height" of everything after the current point.  This used to be more than we emit as we would emit the
	  /// first/last row of the ending part of the table.  Now we dont and we dont get that behavior if we do 'row.' The correct
	  /// fix is to get 'cell' to work, but that will take a bit more time than we have RIGHT NOW. </summary>
	  /// <returns> the "height" </returns>
	  public virtual int getTrailingHeight()
	  {
		int trailingHeight = 0;

		// Innermost levels are added first. Levels at their start or end element add nothing,
		// because their closing padding or border is not pending.
		for (int i = getDepth() - 1; i >= 0; i--)
		{
			TableIterator ti = getTableIterator(i);
			if (ti.isBodyModeStart())
			{
				continue;
			}
			if (ti.isBodyModeEnd())
			{
				continue;
			}

			if (ti.isTable())
			{
				// A table level adds the current cell's bottom padding plus the row's widest
				// bottom border.
				trailingHeight += ti.getCell().getProps().getCalculatedPadding().getBottom() + ti.getRow().getMaxBottomBorderWidth();
			}
			else if (ti.getElemBody() is net.obteren.document.element.ElementPara)
			{
				net.obteren.document.element.ElementPara para = (net.obteren.document.element.ElementPara) ti.getElemBody();
				BorderProperty b = para.getProps().getCalculatedBorder();
				// A paragraph level adds spacing after only when it has a bottom border.
				if (b.getBottom().isNil())
				{
					continue;
				}
				trailingHeight += para.getProps().getCalculatedSpacing().getCalculatedAfter(0, null) + para.getProps().getCalculatedBorder().getBottom().getTrueWidthTwips();
			}
		}
		return trailingHeight;
	  }

	  /// <returns> the width of the current element </returns>
	  public virtual int getWidth()
	  {
		return getTableIterator().getWidth(sectOn);
	  }

	  public virtual int getNonTableWidth()
	  {
		int width = getSectOn().getTextWidth();

		// Starts from the section text width. The innermost body that is not a table, if it is a
		// block, replaces it. The loop always stops at that first body that is not a table.
		for (int i = getDepth() - 1; i >= 0; i--)
		{
			TableIterator ti = getTableIterator(i);
			if (ti.isTable())
			{
				continue;
			}
			if (ti.getElemBody() is net.obteren.document.element.ElementBlock)
			{
				width = ((net.obteren.document.element.ElementBlock) ti.getElemBody()).getWidth();
			}
			break;
		}

		return width;
	  }

	  public virtual void hackResetIterator()
	  {
		getTableIterator().hackResetIterator();
	  }

	  public virtual void setSectNext(net.obteren.document.element.ElementSection section)
	  {
		sectNext = section;
	  }

	  public virtual DocIterator skipTable()
	  {
		popStack = true;
		return this;
	  }

	  public virtual void popTableIterator()
	  {
		popStackItem();
	  }

	  public virtual void removeForHtml()
	  {
		getTableIterator().getListIterator().remove();
	  }

	  public virtual void addForHtml(net.obteren.document.element.Element e)
	  {
		// Only paragraph-end elements are inserted; anything else is ignored.
		if (e.getType() != TYPE_PARA_END)
		{
			return;
		}

		getTableIterator().getListIterator().add(e);
	  }

	  /// <summary>
	  /// This is necessary to properly compute the number of elements corrected if the forEach is for table rows or cells.  This will
	  /// test to see if the element should be included in that count.
	  /// </summary>
	  /// <param name="element"> the element to test </param>
	  public virtual bool includeInNumElements(net.obteren.document.element.Element element)
	  {
		  for (int i = 0; i < stack.Count; i++)
		  {
			  if (getTableIterator(i).includeInNumElements(element))
			  {
				  return true;
			  }
		  }
		  return false;
	  }

	  public virtual bool hasPrevious()
	  {
		for (int i = stack.Count - 1; i >= 0; i--)
		{
			TableIterator ti = (TableIterator) stack[i];
			if (ti.hasPrevious())
			{
				return true;
			}
		}
		return false;
	  }

	  /// <returns> </returns>
	  /// <exception cref="NoSuchElementException"> at end of iteration </exception>
	  public virtual int nextIndex()
	  {
		return getTableIterator().nextIndex();
	  }

	  /// <returns> </returns>
	  /// <exception cref="NoSuchElementException"> at end of iteration </exception>
	  public virtual int previousIndex()
	  {
		return getTableIterator().previousIndex();
	  }

	  /// <summary>
	  /// Remove the current body element returned by next() or previous().
	  /// </summary>
	  public virtual void remove()
	  {
		// Iterators with no list iterator cannot remove, so they are popped until one can.
		while (getTableIterator().getListIterator() == null)
		{
			popStackItem();
			popStack = false;
		}
		// At index 0 the current element is the start of the top body itself. The body's iterator
		// is popped and the element is removed from the parent.
		if (getTableIterator().nextIndex() == 0)
		{
			env.TRAP.trap(getTableIterator().getBody().size() == 0 && getTableIterator().nextIndex() != 0);
			popStackItem();
			getTableIterator().remove();
			popStack = false;
		}
		else
		{
			getTableIterator().remove();
		}
	  }

	  /// <summary>
	  /// Adds element after element and keeps the currently selected element the same.
	  /// </summary>
	  public virtual void addAndSet(net.obteren.document.element.Element element)
	  {
		add(element);
		// The added element goes after the cursor, and stepping back once keeps the next element
		// the same.
		getTableIterator().getListIterator().previous();
	  }

	  public virtual void insertBefore(net.obteren.document.element.Element element)
	  {
		getTableIterator().insertBefore(element);
	  }

	  public virtual bool isInStack(net.obteren.document.element.ElementAbsPosition block)
	  {
		for (int i = stack.Count - 1; i >= 0; i--)
		{
			TableIterator ti = getTableIterator(i);
			if (ti.getElemBody() == block)
			{
				return true;
			}
		}
		return false;
	  }

	  /// <summary>
	  /// Skip to the endClass (i.e. call next until element returned is a endClass element). </summary>
	  /// <param name="endClass"> the element we skip till we get to </param>
	  /// <returns> really we return the element you would get if you called next now, which is the element of class endClass </returns>
	  public virtual net.obteren.document.element.Element skipTo(java.lang.Class endClass)
	  {
		// Only a matching element at the starting depth or shallower counts. Deeper elements of
		// the same class, such as nested tables, are passed over.
		int awayElement = getDepth();
		while (hasNext())
		{
			net.obteren.document.element.Element el = next();
			if (el.getClass() == endClass)
			{
				// A pending pop means the real depth is one less than getDepth().
				if (getDepth() <= awayElement || (popStack && (getDepth() - 1) <= awayElement))
				{
					return el;
				}
			}
		}

		AssertException._assert(false);
		return null; // avoid stupid warnings
	  }

	  /// <summary>
	  /// Returns true if there are more elements left in this DocIterator.  Used to see if we have more <row>s, more
	  /// <paragraph>s etc.
	  /// </summary>
	  /// <returns> true if we have more elements </returns>
	  public virtual bool hasMoreElements()
	  {
		// The scan runs on a snapshot, so this iterator's position is not changed.
		DocIterator sd = snapshot();
		bool found = false;
		while (sd.hasNext())
		{
			// paragraph ends and end of forEach tags do not count as more elements.
			net.obteren.document.element.Element el = sd.next();
			if (!(el is net.obteren.document.element.ElementParaEnd) && !(el is net.obteren.tags.EndForEachTag))
			{
				found = true;
				break;
			}
		}
		// If the walk ends with only trailing paragraph ends, anything left in the outer
		// iterator's peek still counts as more.
		if (!found && sd.getTableIterator(0).peek() != null)
		{
			found = true;
		}
		return found;
	  }

	  public virtual void add(object obj)
	  {
		  add((net.obteren.document.element.Element)obj);
	  }

	  public virtual void set(object obj)
	  {
		  set((net.obteren.document.element.Element)obj);
	  }

	  public virtual void forEachRemaining(java.util.function.Consumer action)
	  {
		  while (hasNext())
		  {
			  action.accept(next());
		  }
	  }

	  /// <summary>
	  /// The Java interface methods return object and forward to the typed methods.
	  /// </summary>
	  object java.util.ListIterator.next()
	  {
		  return next();
	  }

	  object java.util.ListIterator.previous()
	  {
		  return previous();
	  }

	  object java.util.Iterator.next()
	  {
		  return next();
	  }
	}

}
