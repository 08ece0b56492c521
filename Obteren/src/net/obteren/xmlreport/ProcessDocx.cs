/*
 * A DOCX report processor built on ProcessOpenXml. It identifies itself as type 8, "docx", and
 * copies itself through duplicate. Its protect step runs the inherited protection first. When the
 * license key is restricted, it also stores a read-only document-protection element in the
 * document header.
 */
using System;
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.util;

namespace net.obteren.xmlreport
{
	/// <summary>
	/// Generates a DOCX file from a template.
	/// </summary>
	[Implements(new string[] { "net.obteren.xmlreport.ProcessDocxAPI" })]
	public class ProcessDocx : ProcessOpenXml, ProcessDocxAPI, ProcessOpenXmlAPI, ProcessReportAPI, ProcessReportAPIBase
	{
		// Uses the inherited keyWrapper field as the key to check.
		public virtual void protect()
		{
			protect(keyWrapper);
		}

		// The base step always runs first. The protection element is written only when the license
		// reports the key as restricted, and it sets edit mode to readOnly with enforcement on.
		protected internal override void protect(LicenseKeyWrapper keyWrapper)
		{
			base.protect(keyWrapper);
			if (!keyWrapper.license.isRestricted(keyWrapper.licenseKey))
			{
				return;
			}
			StringProperty protect = docToken.getHeader().getDocumentProtection();
			protect.setValue("<w:documentProtection xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\" w:edit=\"readOnly\" w:enforcement=\"1\" w:cryptProviderType=\"rsaAES\" w:cryptAlgorithmClass=\"hash\" w:cryptAlgorithmType=\"typeAny\" w:cryptAlgorithmSid=\"14\" w:cryptSpinCount=\"100000\" w:hash=\"PROTECTION_HASH_PLACEHOLDER\" w:salt=\"PROTECTION_SALT_PLACEHOLDER\"/>");
		}

		[Throws(new string[] { "net.obteren.xmlreport.AlreadyProcessedException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		private ProcessDocx(ProcessDocx src, java.io.OutputStream @out) : base(src, @out)
		{
		}

		// Accepts any ProcessReport as the source, not only another DOCX processor.
		[Throws(new string[] { "net.obteren.xmlreport.AlreadyProcessedException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public ProcessDocx(ProcessReport src) : base(src)
		{
		}

		[Throws(new string[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public ProcessDocx(java.io.InputStream template, java.io.OutputStream report) : base(template, report)
		{
		}

		[Throws(new string[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public ProcessDocx(java.io.InputStream template) : base(template)
		{
		}

		[Throws(new string[] { "net.obteren.env.DataConnectionException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		[Obsolete]
		public ProcessDocx(java.io.InputStream xmlData, java.io.InputStream template, java.io.OutputStream report) : base(xmlData, template, report)
		{
		}

		[Throws(new string[] { "net.obteren.xmlreport.AlreadyProcessedException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public override ProcessReportAPIBase duplicate(java.io.OutputStream @out)
		{
			// Copies this processor to a new output stream through the private copy constructor.
			return new ProcessDocx(this, @out);
		}

		/// <returns>one of the report format type constants identifying the type of report.</returns>
		public override int getReportType()
		{
			// The type constant for DOCX, paired with the "docx" string below.
			return 8;
		}

		public override string getReportTypeString()
		{
			return "docx";
		}
	}
}
