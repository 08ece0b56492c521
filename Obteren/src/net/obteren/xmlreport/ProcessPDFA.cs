/*
 * Builds PDF reports with PDF/A output switched on. Each public constructor hands its streams to
 * ProcessPdf and only then calls setPdfA(true). duplicate makes a new processor that writes to
 * another output stream, using the private copy constructor. The bridge method with the generated
 * name forwards to duplicate, so a caller holding a ProcessReportAPIBase gets the same copy. The
 * static constructor touches ProcessPdf first, so the base type is set up before this one.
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
	public class ProcessPDFA : ProcessPdf
	{
		[HideFromJava]
		static ProcessPDFA()
		{
			// Calling a static member of ProcessPdf makes the runtime run that type's static
			// constructor before this one finishes.
			ProcessPdf.__clinit();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void __clinit()
		{
		}

		/// <summary>
		/// Only duplicate calls this constructor. It does not call setPdfA itself, so the copy
		/// keeps whatever state the base copy constructor carries over.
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
		private ProcessPDFA(ProcessPDFA src, OutputStream reportStream) : base(src, reportStream)
		{
		}

		[LineNumberTable(new byte[]
		{
			42,
			110
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.AlreadyProcessedException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ProcessPDFA duplicate(OutputStream os)
		{
			return new ProcessPDFA(this, os);
		}

		[LineNumberTable(new byte[]
		{
			23,
			106
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPDFA(InputStream templateStream) : base(templateStream)
		{
			// The flag is set after the base constructor returns. The other two public
			// constructors repeat the same call.
			this.setPdfA(true);
		}

		[LineNumberTable(new byte[]
		{
			30,
			107
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPDFA(InputStream template, OutputStream report) : base(template, report)
		{
			this.setPdfA(true);
		}

		[LineNumberTable(new byte[]
		{
			35,
			108
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.env.DataConnectionException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPDFA(InputStream xmlData, InputStream template, OutputStream report) : base(xmlData, template, report)
		{
			this.setPdfA(true);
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
			// Returns the typed ProcessPDFA copy through the wider ProcessReportAPIBase return
			// type.
			return this.duplicate(os);
		}
	}
}
