using System;
using IKVM.Attributes;

namespace net.obteren.xmlreport
{
	/// <summary>
	/// Generates an XLSX file from a template.
	/// </summary>
	[Implements(new string[] { "net.obteren.xmlreport.ProcessOpenXmlAPI" })]
	public class ProcessXlsx : ProcessOpenXml, ProcessOpenXmlAPI, ProcessReportAPI, ProcessReportAPIBase
	{
		/// <summary>
		/// Embedded (imported) workbooks are dropped: the MODE_PROCESS_EMBEDDED_DROP value of
		/// getModeProcessEmbedded.
		/// </summary>
		public const int EMBED_NONE = 0;

		[Throws(new string[] { "net.obteren.xmlreport.AlreadyProcessedException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		private ProcessXlsx(ProcessXlsx src, java.io.OutputStream @out) : base(src, @out)
		{
		}

		/// <summary>
		/// The OpenXML copy of a report that an external output builder converts, or that a
		/// report hands to the XLSX writer.
		/// </summary>
		[Throws(new string[] { "net.obteren.xmlreport.AlreadyProcessedException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public ProcessXlsx(ProcessReport src) : base(src)
		{
		}

		[Throws(new string[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public ProcessXlsx(java.io.InputStream template, java.io.OutputStream report) : base(template, report)
		{
		}

		[Throws(new string[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public ProcessXlsx(java.io.InputStream template) : base(template)
		{
		}

		[Throws(new string[] { "net.obteren.xmlreport.AlreadyProcessedException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public override ProcessReportAPIBase duplicate(java.io.OutputStream @out)
		{
			return new ProcessXlsx(this, @out);
		}

		/// <returns>one of the report format type constants identifying the type of report.</returns>
		public override int getReportType()
		{
			return 9;
		}

		public override string getReportTypeString()
		{
			return "xlsx";
		}
	}
}
