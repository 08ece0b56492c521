/*
 * Builds PDF reports with PDF/UA output switched on. Each public constructor passes its template,
 * data and report streams to ProcessPdf and then calls setPdfUA(true). duplicate creates a second
 * processor that writes to a new output stream, using the private copy constructor. The bridge
 * method with the generated name only forwards to duplicate, so a caller holding
 * ProcessReportAPIBase reaches the same copy. The static constructor calls into ProcessPdf so the
 * base type's static setup happens first.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util;
using net.obteren.xmlreport;
using global::java.lang;
using global::java.io;
namespace net.obteren.xmlreport
{
	public class ProcessPDFUA : ProcessPdf
	{
		[HideFromJava]
		static ProcessPDFUA()
		{
			// Touching a static member of ProcessPdf makes that type's static constructor run
			// before this class is used.
			ProcessPdf.__clinit();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void __clinit()
		{
		}

		/// <summary>
		/// Only duplicate calls this constructor. It does not call setPdfUA, so the copy relies on
		/// what the base copy constructor carries over from src.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			181,
			106
		})]
		[Throws(new string[]
		{
			"net.windward.xmlreport.AlreadyProcessedException",
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ProcessPDFUA(ProcessPDFUA src, OutputStream reportStream) : base(src, reportStream)
		{
		}

		[LineNumberTable(new byte[]
		{
			42,
			115
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.AlreadyProcessedException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ProcessPDFUA duplicate(OutputStream os)
		{
			return new ProcessPDFUA(this, os);
		}

		[LineNumberTable(new byte[]
		{
			24,
			106
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPDFUA(InputStream templateStream) : base(templateStream)
		{
			// The flag is set after the base constructor has finished. The other public
			// constructors repeat this call.
			this.setPdfUA(true);
		}

		[LineNumberTable(new byte[]
		{
			31,
			107
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPDFUA(InputStream template, OutputStream report) : base(template, report)
		{
			this.setPdfUA(true);
		}

		[LineNumberTable(new byte[]
		{
			36,
			111
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.env.DataConnectionException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPDFUA(InputStream xmlData, InputStream template, OutputStream report) : base(xmlData, template, report)
		{
			this.setPdfUA(true);
		}

		[LineNumberTable(20)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.AlreadyProcessedException",
			"net.windward.xmlreport.SetupException"
		})]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ProcessReportAPIBase __nc300ce21ddeb9bdf232e1829(OutputStream os)
		{
			// Hands back the typed ProcessPDFUA from duplicate as a ProcessReportAPIBase.
			return this.duplicate(os);
		}
	}
}
