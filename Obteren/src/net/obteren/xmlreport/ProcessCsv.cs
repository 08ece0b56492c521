/*
 * A CSV report processor that keeps its CSV options (quote character, cell separator, newline,
 * whitespace trimming) as entries in the inherited properties object, under keys beginning "csv.".
 * Each getter reads the key its matching setter writes. It identifies itself as type 12, "csv",
 * and refuses the embedded-data mode flag. duplicate copies the processor to a new output stream
 * through the private copy constructor.
 */
using System;
using IKVM.Attributes;

namespace net.obteren.xmlreport
{
	/// <summary>
	/// Generates a CSV file from a template.
	/// </summary>
	[Implements(new string[] { "net.obteren.xmlreport.ProcessCsvAPI" })]
	public class ProcessCsv : ProcessReport, ProcessCsvAPI, ProcessReportAPI, ProcessReportAPIBase
	{
		/// <summary>
		/// Returns the quote charcter. As a mnemonic, you may wish to think of this as the 'grouping char' in MS Word.
		/// </summary>
		/// <returns>the quote char</returns>
		public virtual char getQuoteChar()
		{
			// Reads the same "csv.quote_char" key that setQuoteChar writes.
			return getProperties().getChar("csv.quote_char");
		}

		[Throws(new string[] { "net.obteren.xmlreport.AlreadyProcessedException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		private ProcessCsv(ProcessCsv src, java.io.OutputStream @out) : base(src, @out)
		{
		}

		[Throws(new string[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public ProcessCsv(java.io.InputStream template) : base(template)
		{
		}

		[Throws(new string[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public ProcessCsv(java.io.InputStream template, java.io.OutputStream report) : base(template, report)
		{
		}

		[Throws(new string[] { "net.obteren.env.DataConnectionException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		[Obsolete]
		public ProcessCsv(java.io.InputStream xmlData, java.io.InputStream template, java.io.OutputStream report) : base(xmlData, template, report)
		{
		}

		[Throws(new string[] { "net.obteren.xmlreport.AlreadyProcessedException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public override ProcessReportAPIBase duplicate(java.io.OutputStream @out)
		{
			// Builds the copy through the private constructor, which passes the source and new
			// stream to ProcessReport.
			return new ProcessCsv(this, @out);
		}

		/// <returns>one of the report format type constants identifying the type of report.</returns>
		public override int getReportType()
		{
			// The type constant for CSV, paired with the "csv" string below.
			return 12;
		}

		public override string getReportTypeString()
		{
			return "csv";
		}

		public override void setDataMode(int mode)
		{
			// Any mode with bit 16 set is rejected. Other modes are accepted, but this method
			// neither stores them nor calls the base implementation.
			if ((mode & 16) != 0)
			{
				throw new java.lang.IllegalArgumentException("the CSV format does not support embedded data");
			}
		}

		public virtual bool isTrimWhitespace()
		{
			return getProperties().getBoolean("csv.trim_whitespace");
		}

		public virtual void setTrimWhitespace(bool trimWhitespace)
		{
			getProperties().@set("csv.trim_whitespace", trimWhitespace);
		}

		public virtual char getCellSeparator()
		{
			return getProperties().getChar("csv.cell_separator");
		}

		public virtual void setCellSeparator(char separator)
		{
			getProperties().@set("csv.cell_separator", separator);
		}

		public virtual void setQuoteChar(char quoteChar)
		{
			getProperties().@set("csv.quote_char", quoteChar);
		}

		// Returned as a string, so the line ending may be more than one character, for example
		// "\r\n".
		public virtual string getNewline()
		{
			return getProperties().getString("csv.newline");
		}

		public virtual void setNewline(string newline)
		{
			getProperties().@set("csv.newline", newline);
		}
	}
}
