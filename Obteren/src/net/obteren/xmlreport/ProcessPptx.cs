/*
 * Builds PPTX reports on top of ProcessOpenXml. Its constructors pass their streams, or an
 * existing ProcessReport, straight to the base type. The class returns report type code 10 and the
 * string "pptx". duplicate creates a processor that writes to another output stream through the
 * private copy constructor. protect first runs the base protection with the licence key wrapper.
 * It then takes the Presentation part from the document header held in docToken and calls
 * setModifyVerifier on it. The static constructor calls into ProcessOpenXml so the base type is
 * set up first.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.format.pptx;
using net.obteren.util;
using global::java.lang;
using global::java.io;
namespace net.obteren.xmlreport
{
	[Implements(new string[]
	{
		"net.windward.xmlreport.ProcessPptxAPI"
	})]
	public class ProcessPptx : ProcessOpenXml, ProcessPptxAPI, ProcessOpenXmlAPI, ProcessReportAPI, ProcessReportAPIBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void __clinit()
		{
		}

		// Public constructor that copies from any ProcessReport, not only another ProcessPptx. It
		// passes no output stream to the base.
		[LineNumberTable(new byte[]
		{
			159,
			170,
			106
		})]
		[Throws(new string[]
		{
			"net.windward.xmlreport.AlreadyProcessedException",
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPptx(ProcessReport src) : base(src)
		{
		}

		[LineNumberTable(new byte[]
		{
			54,
			106
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPptx(InputStream templateStream, OutputStream reportStream) : base(templateStream, reportStream)
		{
		}

		// Only duplicate calls this constructor. It pairs the source processor with the new output
		// stream.
		[LineNumberTable(new byte[]
		{
			42,
			103
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.AlreadyProcessedException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ProcessPptx(ProcessPptx src, OutputStream reportStream) : base(src, reportStream)
		{
		}

		[LineNumberTable(new byte[]
		{
			65,
			103
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPptx(InputStream templateStream) : base(templateStream)
		{
		}

		// Marked Obsolete, yet it still works and forwards the XML data, template and report
		// streams to the base constructor.
		[LineNumberTable(new byte[]
		{
			159,
			175,
			106
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.env.DataConnectionException",
			"net.windward.xmlreport.SetupException"
		})]
		[Obsolete]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPptx(InputStream xmlData, InputStream template, OutputStream report) : base(xmlData, template, report)
		{
		}

		[HideFromJava]
		static ProcessPptx()
		{
			// Touching a static member of ProcessOpenXml runs that type's static constructor
			// before this class is used.
			ProcessOpenXml.__clinit();
		}

		[LineNumberTable(new byte[]
		{
			79,
			104,
			103
		})]
		[Throws(new string[]
		{
			"net.windward.xmlreport.AlreadyProcessedException",
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ProcessReportAPIBase duplicate(OutputStream os)
		{
			// Returns a new processor for os, built from this instance through the private copy
			// constructor.
			return new ProcessPptx(this, os);
		}

		[LineNumberTable(107)]
		public override int getReportType()
		{
			return 10;
		}

		[LineNumberTable(114)]
		public override string getReportTypeString()
		{
			return "pptx";
		}

		[LineNumberTable(new byte[]
		{
			77,
			104,
			104,
			155,
			167,
			127,
			4
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void protect(LicenseKeyWrapper keyWrapper)
		{
			// The base protection must run first. The presentation part is only changed after
			// that, and it is read from docToken's header at that moment.
			base.protect(keyWrapper);
			Presentation presentationPart = docToken.getHeader().getPresentation();
			presentationPart.setModifyVerifier();
		}
	}
}
