/*
 * Configures an RTF report on top of ProcessReport. The constructors pass the template and output
 * streams to the base class, and duplicate builds a copy that writes to another stream. The two
 * RTF options live in the report properties, not in fields, so each read takes the value set on
 * this report, else the global setting, else the default.
 */
using System;
using IKVM.Attributes;

namespace net.obteren.xmlreport
{
	/// <summary>
	/// Generates an RTF file from a template.
	/// </summary>
	[Implements(new string[] { "net.obteren.xmlreport.ProcessRtfAPI" })]
	public class ProcessRtf : ProcessReport, ProcessRtfAPI, ProcessReportAPI, ProcessReportAPIBase
	{
		// Copy constructor used by duplicate to write the same report to another stream.
		[Throws(new string[] { "net.obteren.xmlreport.AlreadyProcessedException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		private ProcessRtf(ProcessRtf src, java.io.OutputStream @out) : base(src, @out)
		{
		}

		[Throws(new string[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public ProcessRtf(java.io.InputStream template) : base(template)
		{
		}

		[Throws(new string[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public ProcessRtf(java.io.InputStream template, java.io.OutputStream report) : base(template, report)
		{
		}

		// The copy is built through the private copy constructor, so it stays a ProcessRtf.
		[Throws(new string[] { "net.obteren.xmlreport.AlreadyProcessedException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public override ProcessReportAPIBase duplicate(java.io.OutputStream @out)
		{
			return new ProcessRtf(this, @out);
		}

		/// <returns>one of the report format type constants identifying the type of report.</returns>
		public override int getReportType()
		{
			// Type code 1, paired with the "rtf" string below.
			return 1;
		}

		public override string getReportTypeString()
		{
			return "rtf";
		}

		public virtual bool isCopyAllTags()
		{
			// Unless set here or in the global settings, this is false, the default in
			// ReportProperties.
			return getProperties().getBoolean("rtf.copy_unknown");
		}

		public virtual void setCopyAllTags(bool copyAllTags)
		{
			// Only names with a defaults entry can be set, so this key must stay registered in
			// ReportProperties.
			getProperties().@set("rtf.copy_unknown", copyAllTags);
		}

		public virtual bool isExtraPict()
		{
			// This one is also false by default.
			return getProperties().getBoolean("rtf.extra_pict");
		}

		public virtual void setExtraPict(bool extraPict)
		{
			getProperties().@set("rtf.extra_pict", extraPict);
		}
	}
}
