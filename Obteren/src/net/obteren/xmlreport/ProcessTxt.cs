using System;
using IKVM.Attributes;

namespace net.obteren.xmlreport
{
	/// <summary>
	/// Generates a text file from a template.
	/// </summary>
	[Implements(new string[] { "net.obteren.xmlreport.ProcessTxtAPI" })]
	public class ProcessTxt : ProcessReport, ProcessTxtAPI, ProcessReportAPI, ProcessReportAPIBase
	{
		/// <summary>
		/// Headers and footers are not written unless asked for; the setting is not a report
		/// property, so it travels to a copy through the copy constructor.
		/// </summary>
		private bool showHeaders;

		// Copy constructor used by duplicate to write the same report to another stream.
		[Throws(new string[] { "net.obteren.xmlreport.AlreadyProcessedException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		private ProcessTxt(ProcessTxt src, java.io.OutputStream @out) : base(src, @out)
		{
			showHeaders = src.showHeaders;
		}

		[Throws(new string[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public ProcessTxt(java.io.InputStream template) : base(template)
		{
		}

		[Throws(new string[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public ProcessTxt(java.io.InputStream template, java.io.OutputStream report) : base(template, report)
		{
		}

		[Throws(new string[] { "net.obteren.xmlreport.AlreadyProcessedException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public override ProcessReportAPIBase duplicate(java.io.OutputStream @out)
		{
			return new ProcessTxt(this, @out);
		}

		/// <returns>one of the report format type constants identifying the type of report.</returns>
		public override int getReportType()
		{
			return 4;
		}

		public override string getReportTypeString()
		{
			return "txt";
		}

		public virtual bool isUseSoftEoln()
		{
			return getProperties().getBoolean("txt.use_soft_eoln");
		}

		public virtual void setUseSoftEoln(bool useSoftEoln)
		{
			getProperties().@set("txt.use_soft_eoln", useSoftEoln);
		}

		public virtual bool isShowHeaders()
		{
			return showHeaders;
		}

		public virtual void setShowHeaders(bool showHeaders)
		{
			this.showHeaders = showHeaders;
		}

		public virtual bool isBreakPage()
		{
			return getProperties().getBoolean("txt.break_page");
		}

		public virtual void setBreakPage(bool breakPage)
		{
			getProperties().@set("txt.break_page", breakPage);
		}

		public virtual string getFont()
		{
			return getProperties().getString("txt.font_name");
		}

		public virtual void setFont(string font)
		{
			getProperties().@set("txt.font_name", font);
		}

		/// <returns>the font size in twips (1/20 point).</returns>
		public virtual int getFontSize()
		{
			return getProperties().getInt("txt.font-size-twips");
		}

		public virtual void setFontSize(int fontSize)
		{
			getProperties().@set("txt.font-size-twips", fontSize);
		}
	}
}
