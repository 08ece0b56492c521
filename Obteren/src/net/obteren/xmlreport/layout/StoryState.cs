/*
 * Tracks layout progress for one story (the document body, a header or a footnote): page flags,
 * the deepest y position reached, list numbers, field data and a stack of State objects. The
 * current State, stateOn, is kept as the top of that stack, and push and pop calls move it.
 * Page-fit checks compare positions against stateOn's bottom edge and reserve room for footnotes.
 * The copy constructor takes a snapshot with its own list numbers, field data and stack list, but
 * the State objects in it are shared with the source.
 */
namespace net.obteren.xmlreport.layout
{
	public partial class StoryState : java.lang.Object
	{
		private bool noTextBreak;
		private bool firstSheet;
		/// <summary>
		/// -1 means no header is being laid out; isColumnable depends on this value.
		/// </summary>
		private int headerOn;
		private bool emptyDocument;
		/// <summary>
		/// Only grows, through updateMaxYPos; for example, 500 followed by updateMaxYPos(300) stays
		/// 500.
		/// </summary>
		private int maxYPos;
		/// <summary>the section being laid out, and the section that sets the page (a worksheet for
		/// a spreadsheet) </summary>
		internal net.obteren.document.element.ElementSection sectOn;
		internal net.obteren.document.element.ElementSection sectPageOn;
		private java.util.HashMap listNumbers;
		internal net.obteren.document.element.@field.ElementField.FieldData fieldData;
		internal STORY story;
		internal bool justBrokePage;
		/// <summary>
		/// Height reserved at the page bottom for footnotes; it is added to every fit check and
		/// cleared by newPage.
		/// </summary>
		internal int footnoteHeight;
		internal State stateOn;
		/// <summary>
		/// Never empty after construction, and stateOn is always its last element.
		/// </summary>
		private java.util.ArrayList stateStack;

		internal StoryState(STORY story, DocState docState, net.obteren.document.element.ElementSection section)
		{
			maxYPos = 0;
			firstSheet = true;
			headerOn = -1;
			fieldData = new net.obteren.document.element.@field.ElementField.FieldData(docState.getDocHeader());
			emptyDocument = true;
			listNumbers = new java.util.HashMap();
			this.story = story;
			sectPageOn = section;
			sectOn = section;
			justBrokePage = false;
			footnoteHeight = 0;
			stateStack = new java.util.ArrayList();
			stateOn = new State(docState, section);
			stateStack.add(stateOn);
			// This has to come after stateOn is created, because setEdges delegates to it.
			setEdges(false);
		}

		public StoryState(StoryState other)
		{
			maxYPos = 0;
			noTextBreak = other.noTextBreak;
			firstSheet = other.firstSheet;
			headerOn = other.headerOn;
			emptyDocument = other.emptyDocument;
			maxYPos = other.maxYPos;
			story = other.story;
			sectOn = other.sectOn;
			sectPageOn = other.sectPageOn;
			justBrokePage = other.justBrokePage;
			footnoteHeight = other.footnoteHeight;
			// A new map, so numbering changes in the copy leave the source's map untouched; the
			// keys and values themselves are shared.
			if (other.listNumbers != null)
			{
				listNumbers = new java.util.HashMap(other.listNumbers);
			}
			fieldData = new net.obteren.document.element.@field.ElementField.FieldData(other.fieldData);
			stateOn = other.stateOn;
			// A new list holding the same State objects, so pushes and pops on the copy do not
			// alter the source's stack.
			stateStack = new java.util.ArrayList(other.stateStack);
		}

		public virtual int getHeaderOn()
		{
			return headerOn;
		}

		public virtual void setHeaderOn(int header)
		{
			headerOn = header;
		}

		public virtual bool isEmptyDocument()
		{
			return emptyDocument;
		}

		public virtual void setEmptyDocument(bool empty)
		{
			emptyDocument = empty;
		}

		public virtual net.obteren.document.element.@field.ElementField.FieldData getFieldData()
		{
			return fieldData;
		}

		public virtual void setNoTextBreak(bool noBreak)
		{
			noTextBreak = noBreak;
		}

		public virtual bool isFirstSheet()
		{
			return firstSheet;
		}

		public virtual void setFirstSheet(bool first)
		{
			firstSheet = first;
		}

		public virtual bool isNoTextBreak()
		{
			return noTextBreak;
		}

		public virtual int getMaxYPos()
		{
			return maxYPos;
		}

		public virtual void updateMaxYPos(int yPos)
		{
			maxYPos = java.lang.Math.max(yPos, maxYPos);
		}

		public virtual java.util.HashMap getListNumbers()
		{
			return listNumbers;
		}

		internal virtual bool isOnPage(int height)
		{
			height += footnoteHeight;
			// Both the deepest line and the current position plus height must stay strictly above
			// the bottom edge; with yPos 700, height 50, footnoteHeight 40 and bottom 800, 790 <
			// 800 fits.
			return stateOn.yMaxLineOn < stateOn.yPosBottom && stateOn.yPos + height < stateOn.yPosBottom;
		}

		internal virtual bool isYonPage(int yPos, int height)
		{
			height += footnoteHeight;
			return yPos + height < stateOn.yPosBottom;
		}

		public virtual bool isColumnable()
		{
			// Only the body story can use columns, and only while no header is being laid out.
			return story == STORY.DOCUMENT && headerOn == -1;
		}

		internal virtual void setEdges(bool edges)
		{
			stateOn.setEdges(this, edges);
		}

		internal virtual void pushState(bool prepare)
		{
			stateOn = stateOn.prepareForPush(prepare);
			stateStack.add(stateOn);
		}

		internal virtual void pushState(State state)
		{
			// A copy is pushed, so later changes do not reach the caller's State.
			stateOn = new State(state);
			stateStack.add(stateOn);
		}

		internal virtual void popState(bool restore, bool propagateKeepWith)
		{
			State popped = stateOn;
			// The stack must hold at least two states, or the lookup of the new top fails.
			stateStack.remove(stateStack.size() - 1);
			stateOn = (State)stateStack.get(stateStack.size() - 1);
			// The new top absorbs the results of the popped state.
			stateOn.processForPop(this, restore, propagateKeepWith, popped);
			// A cleared keepWithIgnore on the popped state also clears it on the parent.
			if (propagateKeepWith && !popped.keepWithIgnore)
			{
				stateOn.keepWithIgnore = false;
			}
		}

		internal virtual void newCell()
		{
			stateOn.newCell(this);
		}

		internal virtual void newPage()
		{
			stateOn.newPage(this);
			// Footnote space applies per page, so it starts again at zero.
			footnoteHeight = 0;
		}

		internal virtual void newColumn(State state)
		{
			stateOn.newColumn(this, state);
		}

		internal virtual void restartColumns(State state)
		{
			stateOn.restartColumns(this, state);
		}

		internal virtual void newSection()
		{
			stateOn.newSection(this);
		}

		/// <summary>
		/// Identifies which kind of story this state is laying out.
		/// </summary>
		internal sealed class STORY : java.lang.Enum
		{
			public static STORY DOCUMENT;
			public static STORY HEADER;
			public static STORY FOOTNOTE;
			private static STORY[] allValues;

			private STORY(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static STORY[] values()
			{
				// Returns a clone, so callers cannot change the shared array.
				return (STORY[])allValues.Clone();
			}

			public static STORY valueOf(string name)
			{
				return (STORY)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<STORY>.Value, name);
			}

			static STORY()
			{
				DOCUMENT = new STORY("DOCUMENT", 0);
				HEADER = new STORY("HEADER", 1);
				FOOTNOTE = new STORY("FOOTNOTE", 2);
				allValues = new STORY[] { DOCUMENT, HEADER, FOOTNOTE };
			}
		}
	}
}
