using System;
using net.obteren.document;

namespace net.obteren.xmlreport.layout
{
	/// <summary>
	/// What does not change while a document is laid out: its header (styles, fonts), the report
	/// it is laid out for and the engine that measures its text.
	/// </summary>
	public class DocState : java.lang.Object
	{
		private readonly DocHeader docHeader;

		private readonly ProcessReport proc;

		private readonly FormatEngine formatter;

		private readonly bool hyphenateBreaks;

		/// <param name="docHeader">the header of the document laid out</param>
		/// <param name="proc">the report (null when the document is laid out for no report)</param>
		/// <param name="formatter">the engine that measures text</param>
		/// <param name="hyphenateBreaks">words may be hyphenated where a line breaks</param>
		public DocState(DocHeader docHeader, ProcessReport proc, FormatEngine formatter, bool hyphenateBreaks)
		{
			this.docHeader = docHeader;
			this.proc = proc;
			this.formatter = formatter;
			this.hyphenateBreaks = hyphenateBreaks;
		}

		public virtual DocHeader getDocHeader()
		{
			return docHeader;
		}

		public virtual ProcessReport getProc()
		{
			return proc;
		}

		public virtual FormatEngine getFormatter()
		{
			return formatter;
		}

		public virtual bool isHyphenateBreaks()
		{
			return hyphenateBreaks;
		}
	}
}
