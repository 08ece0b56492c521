using System;
using IKVM.Attributes;
using java.util.function;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.excel;
using net.obteren.document.element.table;
using net.obteren.format;
using net.obteren.tags;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.xmlreport
{
	/// <summary>
	/// The output position of the visitor (section, worksheet, open bookmark...) and what the
	/// data processor interfaces ask of it.
	/// </summary>
	public partial class XmlSubNodeVisitor
	{
		/// <summary>True: the visitor's assertions are off (as they are when the engine runs).</summary>
		internal static readonly bool assertionsDisabled = true;

		/// <summary>The section of the report being written.</summary>
		private ElementSection sectOn;

		/// <summary>The worksheet being written (a spreadsheet template), else null.</summary>
		private ElementWorksheet sheetOn;

		/// <summary>A bookmark opened for a tag whose end mark is still to be written.</summary>
		private ElementMark bookmarkOn;

		/// <summary>The switch whose end tag was met last (its sections are pruned when empty).</summary>
		private SwitchTag previouslyEndedSwitch;

		/// <summary>The end mark of a table of contents bookmark, held until the bookmark's own end.</summary>
		private ElementMarkEnd tocMarkEnd;

		public virtual DocumentStack getDocumentStack()
		{
			return documentStack;
		}

		public virtual DocumentPosition getDocumentPosition()
		{
			return docPosOn;
		}

		/// <summary>The tag being processed.</summary>
		public virtual BaseTag getTagOn()
		{
			return tagOn;
		}

		public virtual DocBody getDestBody()
		{
			return destBody;
		}

		private ProcessReport getProcReport()
		{
			return procReport;
		}

		/// <summary>The vertical merge state kept on the iterator at a table level (created on first use).</summary>
		private XmlSubNodeVisitor.VertMergeInfo getVertMergInfo(DocIterator ds, int level)
		{
			object storedObject = ds.getObject(level);
			if (storedObject is XmlSubNodeVisitor.VertMergeInfo)
				return (XmlSubNodeVisitor.VertMergeInfo)storedObject;
			XmlSubNodeVisitor.VertMergeInfo vertMergeInfo = new XmlSubNodeVisitor.VertMergeInfo(null);
			ds.setObject(level, vertMergeInfo);
			return vertMergeInfo;
		}

		/// <summary>
		/// True for what a tag leaves in its paragraph when it stands alone there: the tag itself
		/// (or the element that carries it), run properties and empty text.
		/// </summary>
		private bool isControlTagContent(Element elem)
		{
			if (elem is BaseTag || elem is IElementWithTag || elem is ElementChar)
				return true;
			return elem is ElementText && string.IsNullOrEmpty(((ElementText)elem).getText());
		}

		/// <summary>
		/// The page setup of a section break that was skipped (in a block not written) goes to the
		/// section being written: that section is replaced by a copy of the skipped one. False
		/// when the section being written is not in the output.
		/// </summary>
		private bool fixDocxSectionBreakMetadata(ElementSection skippedSection, DocIterator sectionIter)
		{
			ListBody body = this.destDoc.getElementBody();
			Element lastElement = body.getMostRecentElem();
			for (int i = body.size() - 1; i >= 0; i--)
			{
				if (body.get(i) != sectOn)
					continue;
				ElementSection replacement = new ElementSection(skippedSection, true);
				body.remove(i);
				body.add(i, replacement);
				body.setMostRecentElem(lastElement);
				sectOn = replacement;
				return true;
			}
			return false;
		}

		/// <summary>True when the two tables are different tables (a foreach in another table uses its own iterator).</summary>
		private static bool notSameTables(ElementTable table1, ElementTable table2)
		{
			return table1 != table2;
		}

		/// <summary>True when an end-if tag comes right before the end-foreach tag.</summary>
		private static bool isPreviousElemAnEndIf(EndForEachTag endForEach)
		{
			return endForEach.getPrev() is EndIfTag;
		}

		/// <summary>The predicate of an open tag state: does it hold this tag (same reference id).</summary>
		internal static bool isStateOfTag(BaseTag tag, TagState state)
		{
			return state.getTag().getReferenceId() == tag.getReferenceId();
		}

		/// <summary>The predicate of a tag: is it this element (same reference id).</summary>
		internal static bool isTagOfElement(Element elem, BaseTag tag)
		{
			return tag.getReferenceId() == elem.getReferenceId();
		}

		/// <summary>Marks the constructors that only the enclosing class calls (the synthetic access marker).</summary>
		internal sealed class AccessMarker : java.lang.Object
		{
			private AccessMarker()
			{
			}
		}

		internal partial class TagStart
		{
			/// <summary>The paragraph and run the tag started in, copied to where the tag's content goes.</summary>
			internal ElementPara topPara;

			internal ElementChar topChar;
		}

		/// <summary>
		/// The vertical merges of a table as its cells are copied: the copy of each merge's first
		/// cell is kept under the template cell's reference id, so the copies of the cells below it
		/// join it. A cell below a merge whose first cell was not copied (the copy started inside
		/// the merge) is written unmerged. callProcessEndOfTable sets the merge counts when the table is
		/// complete.
		/// </summary>
		internal partial class VertMergeInfo
		{
			/// <summary>True once a cell of the current row was copied.</summary>
			internal bool cellsAdded;

			/// <summary>The template cell checkCell was given last is below a merge whose first cell was not copied.</summary>
			private bool newMerge;

			/// <summary>Looks at the template cell about to be copied.</summary>
			internal virtual void checkCell(ElementCell src)
			{
				newMerge = src.isChildVertMerged() && src.getVertMergeParent() != null && !this.vertCellParents.containsKey(java.lang.Integer.valueOf(src.getVertMergeParent().getReferenceId()));
			}

			internal virtual bool isNewMerge()
			{
				return newMerge;
			}

			/// <summary>The cell checked starts no merge of its own: its copy is written unmerged.</summary>
			internal virtual void startMerge(ElementCell src)
			{
				newMerge = false;
			}

			/// <summary>The copy of a cell below the merge whose first template cell has the id parentId joins that merge.</summary>
			internal virtual void addChild(int parentId, ElementCell dest)
			{
				ElementCell head = (ElementCell)this.vertCellParents.get(java.lang.Integer.valueOf(parentId));
				if (head == null)
					return;
				dest.setVertMergeParent(head);
				head.setNumVertMerged(head.getNumVertMerged() + 1);
			}

			/// <summary>A merged template cell was copied as it is (its row is kept).</summary>
			internal virtual void addCell(ElementCell cell)
			{
				cellsAdded = true;
				if (cell.isFirstVertMerged())
					this.vertCellParents.put(java.lang.Integer.valueOf(cell.getReferenceId()), cell);
			}

			/// <summary>Whether the row's last cell was copied as it is; otherwise the row breaks the merges.</summary>
			internal virtual void lastCellWasRegular(bool regular)
			{
				this.noVertMergeRowOn = !regular;
			}
		}

		internal partial class VertMergeCellInfo
		{
			/// <summary>The cell heading the vertical merge in this column, null when none is open.</summary>
			internal ElementCell firstVertParent;
		}

		/// <summary>Writes the chunks of a text region: their text goes through processText (trimmed as the tag's text is).</summary>
		internal sealed class ProcessTextChunkWriter : TextChunkWriter
		{
			internal ProcessTextChunkWriter(XmlSubNodeVisitor visitor) : base(visitor)
			{
			}

			public override DocIterator writeText(string text, DocIterator li)
			{
				return visitor.processText(li, text);
			}
		}

		/// <summary>Is the tag state one of this tag (same reference id): a tag already in process.</summary>
		private sealed class SameTagIdPredicate : java.lang.Object, Predicate
		{
			private readonly BaseTag tag;

			internal SameTagIdPredicate(BaseTag tag)
			{
				this.tag = tag;
			}

			public bool test(object obj)
			{
				return isStateOfTag(tag, (TagState)obj);
			}

			public Predicate and(Predicate predicate)
			{
				return Predicate.__n25bf7eae7cd432260432898c((Predicate)(object)this, predicate);
			}

			public Predicate negate()
			{
				return Predicate.__nb80c15481f5b7b3aabb3d495((Predicate)(object)this);
			}

			public Predicate or(Predicate predicate)
			{
				return Predicate.__n5ac97d0c1e6e613eb5ff74ff((Predicate)(object)this, predicate);
			}
		}
	}
}
