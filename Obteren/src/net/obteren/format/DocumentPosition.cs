using net.obteren.tags;
using System;
using net.obteren.util;
using net.obteren.document.element;
using System.Collections;

namespace net.obteren.format
{

	/// <summary> Holds the position in the document we are at. This is need for any errors or messages that are recorded to
	/// show the user exactly where they occured.
	/// </summary>
	public class DocumentPosition
	{
		/// <summary> Record the current tag stack. </summary>
		public class TagPosition
		{
	
			private BaseTag tagOn;

			/// <returns> the BaseTag on.
			/// </returns>
            public virtual BaseTag getTagOn()
			{
				return this.tagOn;
			}

			internal TagPosition(DocumentPosition position, BaseTag tagOn)
			{
                this.tagOn = tagOn;
			}
		}

		/// <summary> Record the current TableTag stack. </summary>
		public class TablePosition
		{
			private int rowNumber;
			private int columnNumber;

			/// <returns> the rowNumber.
			/// </returns>
            public virtual int getRowNumber()
			{
				return rowNumber;
			}

			/// <returns> the columnNumber.
			/// </returns>
            public virtual int getColumnNumber()
			{
				return columnNumber;
			}


			public TablePosition(DocumentPosition position)
			{
			}

            /// <summary>
            /// A new row restarts the column count, so newCell numbers the cells of each row from
            /// 1.
            /// </summary>
            public virtual void newRow()
			{
                this.rowNumber++;
                this.columnNumber = 0;
			}

            public virtual void newCell()
			{
                this.columnNumber++;
			}
		}

		/// <summary> Record the current import stack. </summary>
		public class ImportPosition
		{
			private string filename;

			/// <returns> the filename.
			/// </returns>
            public virtual string getFilename()
			{
				return filename;
			}

			internal ImportPosition(DocumentPosition position, string filename)
			{
				this.filename = filename;
			}
		}

		
		
		private ArrayList tagStack = new ArrayList();
		/// <summary>
		/// -1 means not inside a header; restartHeader moves it to 0 for the first header, so every
		/// header gets a number from 0 upward.
		/// </summary>
		private int headerNumber = -1;
		private int sectionNumber;
		private int pageNumber;
		private int paraNumber;
		private int lineNumber;
		private int tableNumber;
		private System.String importFilename;
		private ArrayList importStack = new ArrayList();
		private ArrayList tableStack = new ArrayList();
		private bool newPara;

		/// <summary> Creates duplicate position. </summary>
        public DocumentPosition(DocumentPosition src)
		{
			net.obteren.env.TRAP.trap();
			// The lists are shallow copies, so the TagPosition, TablePosition and ImportPosition
			// objects are shared with the source position, and row or column changes show up in
			// both copies.
			this.tagStack.AddRange(src.tagStack);
            this.headerNumber = src.headerNumber;
            this.sectionNumber = src.sectionNumber;
            this.pageNumber = src.pageNumber;
            this.paraNumber = src.paraNumber;
            this.lineNumber = src.lineNumber;
            this.tableNumber = src.tableNumber;
            this.importFilename = src.importFilename;
			this.importStack.AddRange(src.importStack);
            this.tableStack.AddRange(src.tableStack);
            this.newPara = src.newPara;
		}

		/// <summary> Creates blank position. </summary>
		public DocumentPosition()
		{
		}

		/// <param name="tag">Push a tag on to the stack.
		/// </param>
        public virtual void pushTagStack(BaseTag tag)
		{
			this.tagStack.Add(new TagPosition(this, tag));
		}

		/// <summary> Pop a tag off of the stack.
		/// 
		/// </summary>
		/// <exception cref="AssertException">if no tag on the stack
		/// </exception>
        public virtual void popTagStack()
		{
			// An empty stack fails the assertion. If that returns normally, the early return means
			// the pop becomes a no-op and RemoveAt(-1) is never reached.
			if (this.tagStack.Count == 0)
			{
				AssertException._assert(false);
                return;
			}

            this.tagStack.RemoveAt(this.tagStack.Count - 1);
		}

		/// <returns> the tagStack.
		/// </returns>
        public virtual TagPosition[] getTagStack()
		{
			// Entries come out bottom first, so index 0 is the outermost tag and the last entry is
			// the current one.
			TagPosition[] ret = new TagPosition[this.tagStack.Count];
			int i = 0;
            foreach (TagPosition tp in this.tagStack.ToArray())
				ret[i++] = tp;
			return ret;
		}

		/// <returns> the headerNumber. -1 indicates not in a header.
		/// </returns>
        public virtual int getHeaderNumber()
		{
			return this.headerNumber;
		}

        /// <summary>
        /// Enters the next header. Every counter and stack goes back to zero or empty, so positions
        /// inside a header are counted from that header's start rather than from the body.
        /// </summary>
        public virtual void restartHeader()
        {
            this.headerNumber++;
            // headerNumber is left out on purpose. It was just incremented and counts headers
            // across the whole document.
            this.sectionNumber = this.pageNumber = this.paraNumber = this.lineNumber = this.tableNumber = 0;
            this.tagStack.Clear();
            this.tableStack.Clear();
            this.importStack.Clear();
        }

		/// <returns> the sectionNumber.
		/// </returns>
        public virtual int getSectionNumber()
		{
			return this.sectionNumber;
		}

        public virtual void incrementSectionNumber()
		{
			this.sectionNumber++;
		}

		/// <returns> the pageNumber.
		/// </returns>
        public virtual int getPageNumber()
		{
			return this.pageNumber;
		}

        public virtual void incrementPageNumber()
		{
            this.pageNumber++;
		}

		/// <returns> the paraNumber.
		/// </returns>
        public virtual int getParaNumber()
		{
			return this.paraNumber;
		}

        /// <summary>
        /// newPara is set here but never cleared anywhere in this class.
        /// </summary>
        public virtual void incrementParaNumber()
		{
            this.newPara = true;
            this.paraNumber++;
		}

		/// <returns> the lineNumber.
		/// </returns>
        public virtual int getLineNumber()
		{
			return this.lineNumber;
		}

        public virtual void incrementLineNumber()
		{
			this.lineNumber++;
		}

		/// <returns> the tableNumber.
		/// </returns>
        public virtual int getTableNumber()
		{
			return this.tableNumber;
		}

        public virtual void incrementTableNumber()
		{
			this.tableNumber++;
		}


		/// <summary> Push a TablePosition on to the stack.
		/// </summary>
        public virtual void pushTableStack() 
		{
            // A new TablePosition starts at row 0, column 0. Callers must call newRow before the
            // first row's cells, or the row stays 0.
            this.tableStack.Add(new TablePosition(this));
		}

		/// <summary> Pop a table position off of the stack.
		/// 
		/// </summary>
		/// <exception cref="AssertException">if no table position on the stack
		/// </exception>
        public virtual void popTableStack()
		{
			if (this.tableStack.Count == 0)
			{
				AssertException._assert(false);
                return;
			}

            this.tableStack.RemoveAt(this.tableStack.Count - 1);
		}

		/// <returns> how many tables deep we are currently.
		/// </returns>
        public virtual int getTableDepth()
		{
			return this.tableStack.Count;
		}

		/// <returns> the table we are currently in.
		/// </returns>
        public virtual TablePosition getTableOn()
		{
            // Throws ArgumentOutOfRangeException when no table is open; check getTableDepth first.
            return (TablePosition)this.tableStack[this.tableStack.Count - 1];
		}

		/// <returns> the tableStack.
		/// </returns>
        public virtual TablePosition[] getTableStack()
		{
			TablePosition[] ret = new TablePosition[this.tableStack.Count];
			// The copy keeps stack order, with index 0 as the outermost table, even though the
			// loop runs backwards.
			for (int i = tableStack.Count-1; i >= 0; i--)
			{
				ret[i] = (TablePosition) this.tableStack[i];
			}
			return ret;
		}

		/// <returns> the importFilename.
		/// </returns>
        public virtual System.String getImportFilename()
		{
			return this.importFilename;
		}

        public virtual void setImportFilename(System.String importFilename)
		{
			this.importFilename = importFilename;
		}


		/// <summary> Push an import stack on to the stack.
		/// </summary>
        public virtual void pushImportStack(ElementImportStart eis) 
		{
            // Only the filename is kept; the ElementImportStart itself is not held.
            this.importStack.Add(new ImportPosition(this, eis.getFilename()));
		}

		/// <summary> Pop an import stack off of the stack.
		/// 
		/// </summary>
		/// <exception cref="AssertException">if no import stack on the stack
		/// </exception>
        public virtual void popImportStack()
		{
			if (this.importStack.Count == 0)
			{
				AssertException._assert(false);
                return;
			}

            this.importStack.RemoveAt(this.importStack.Count - 1);
		}

		/// <returns> the importStack.
		/// </returns>
        public virtual ImportPosition[] getImportStack()
		{
			ImportPosition[] ret = new ImportPosition[this.importStack.Count];
			for (int i = 0; i<this.importStack.Count; i++)
			{
				ret[i] = (ImportPosition) this.importStack[i];
			}
			return ret;
		}

        override
        public System.String ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Each list part appends ", " or "; " after every item, and the Remove(Length - 2, 2)
            // after the loop drops the last one. It only runs when the list is non-empty, so there
            // is always a separator to remove.
            if (this.tagStack.Count > 0)
            {
                sb.Append("tag stack {");
                foreach (TagPosition tag in this.tagStack.ToArray())
                    sb.Append(tag.getTagOn().safeToText()).Append(", ");
                sb.Remove(sb.Length - 2, 2);
                sb.Append("}; ");
            }

			// All counters are zero-based inside the class and shown one-based. For example,
			// pageNumber 0 prints as "page: 1".
			if (this.headerNumber == -1)
                sb.Append("section: ").Append(this.sectionNumber + 1);
			else
                sb.Append("header: ").Append(this.headerNumber + 1);
            sb.Append("; page: ").Append(this.pageNumber + 1).
                Append("; paragraph: ").Append(this.paraNumber + 1).
                Append("; table: ").Append(this.tableNumber + 1).
                Append("; ");

            if (this.tableStack.Count > 0)
            {
                sb.Append("table stack {");
                foreach (TablePosition tp in this.tableStack.ToArray())
                    sb.Append("row: ").Append(tp.getRowNumber()).
                        Append(", col: ").Append(tp.getColumnNumber()).
                        Append("; ");
                sb.Remove(sb.Length - 2, 2);
                sb.Append("}; ");
            }

            // A null or empty import filename means the main template and is not printed.
            if (this.importFilename != null && this.importFilename.Length > 0)
                sb.Append("import: ").Append(this.importFilename).Append("; ");
            if (this.importStack.Count > 0)
            {
                sb.Append("import stack {");
                foreach (ImportPosition ip in this.importStack.ToArray())
                    sb.Append(ip.getFilename()).Append(", ");
                sb.Remove(sb.Length - 2, 2);
                sb.Append("}; ");
            }

			return sb.ToString();
		}
	}
}
