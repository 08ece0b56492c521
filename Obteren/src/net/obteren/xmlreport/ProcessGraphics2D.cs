/*
 * An abstract base for report processors. Every constructor forwards its arguments unchanged to
 * the matching ProcessReport constructor, and the class adds no fields or logic. __clinit has an
 * empty body.
 */
using System;
using IKVM.Attributes;
using net.obteren.datasource;
using net.obteren.document;

namespace net.obteren.xmlreport
{
	/// <summary>
	/// Generates a report from a template replacing fields with data from the XML document.
	/// </summary>
	public abstract class ProcessGraphics2D : ProcessReport
	{
		/// <summary>Runs the class initialiser before a subclass uses this class.</summary>
		public static void __clinit()
		{
		}

		/// <summary>
		/// Relies entirely on ProcessReport's parameterless constructor.
		/// </summary>
		public ProcessGraphics2D()
		{
		}

		[Throws(new string[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public ProcessGraphics2D(java.io.InputStream templateStream) : base(templateStream)
		{
		}

		[Throws(new string[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public ProcessGraphics2D(java.io.InputStream templateStream, java.io.OutputStream report) : base(templateStream, report)
		{
		}

		[Throws(new string[] { "net.obteren.env.DataConnectionException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		[Obsolete]
		public ProcessGraphics2D(java.io.InputStream xmlData, java.io.InputStream templateStream, java.io.OutputStream report) : base(xmlData, templateStream, report)
		{
		}

		/// <summary>
		/// Takes data from a DataSourceProvider instead of an XML stream.
		/// </summary>
		[Throws(new string[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public ProcessGraphics2D(DataSourceProvider data, java.io.InputStream template, java.io.OutputStream report) : base(data, template, report)
		{
		}

		/// <summary>
		/// Copies an existing processor onto a new output stream. The copy may throw
		/// AlreadyProcessedException.
		/// </summary>
		[Throws(new string[] { "net.obteren.xmlreport.AlreadyProcessedException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public ProcessGraphics2D(ProcessReport src, java.io.OutputStream @out) : base(src, @out)
		{
		}

		/// <summary>
		/// Copies an existing processor without giving a new output stream.
		/// </summary>
		[Throws(new string[] { "net.obteren.xmlreport.AlreadyProcessedException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public ProcessGraphics2D(ProcessReport src) : base(src)
		{
		}

		/// <summary>
		/// Starts from an existing Document. It declares only SetupException, with no
		/// LicenseException.
		/// </summary>
		[Throws(new string[] { "net.obteren.xmlreport.SetupException" })]
		public ProcessGraphics2D(Document document) : base(document)
		{
		}
	}
}
