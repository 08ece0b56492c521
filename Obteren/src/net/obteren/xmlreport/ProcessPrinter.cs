/*
 * Sends a report to a printer rather than to an output stream. Every constructor passes a null
 * output stream, or none at all, to ProcessReport. It keeps the main and first-page printer names,
 * their trays, a legacy-mode flag, and a PrinterConfiguration. Job name, copies and duplex are not
 * fields of this class; they are read and written through that configuration, so it must exist
 * before any of those accessors runs. The shared ctor helper sets the printer, the legacy flag, a
 * fresh configuration, the default job name and the copy count. It reads legacy mode from the
 * "printer.mode" property unless the caller passes it in. The PDF-related queries return fixed
 * values.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.env.printer;
using net.obteren.util;
using net.obteren.xmlreport;
using global::java.lang;
using global::java.util;
using global::java.io;
namespace net.obteren.xmlreport
{
	[Implements(new string[]
	{
		"net.windward.xmlreport.ProcessPrinterAPI"
	})]
	public class ProcessPrinter : ProcessReport, ProcessPrinterAPI, ProcessReportAPI, ProcessReportAPIBase
	{
		// Holds "none-specified" when no printer was named at construction. setPrinter can later
		// store any value, null included.
		private string mainPrinter;

		// Not set by the helper, so it stays null until setFirstPagePrinter is called or the copy
		// constructor copies it.
		private string firstPagePrinter;

		// Trays are only stored here. They start at 0 unless they are set or copied.
		private int mainTray;

		private int firstPageTray;

		private bool useLegacyPrinterMode;

		// Each instance owns its own configuration. It is created in ctor or in the copy
		// constructor and never shared with a source processor.
		private PrinterConfiguration configuration;

		public const string DEFAULT_JOB_NAME = "Fluent Reports";

		// The placeholder text stored in mainPrinter when no printer name is given.
		private const string NONE_PRN = "none-specified";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void __clinit()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			125,
			118,
			103,
			107,
			107,
			104
		})]
		private void ctor(string printer, int copies, bool useLegacyPrinterMode)
		{
			// Shared setup for the public constructors. It must run after the base constructor,
			// because the configuration has to exist before the job name and copies are written
			// into it.
			// A null or empty printer name becomes the placeholder, so mainPrinter is never null
			// right after construction.
			mainPrinter = (StringUtils.isNullOrEmpty(printer) ? "none-specified" : printer);
			this.useLegacyPrinterMode = useLegacyPrinterMode;
			this.setPrinterConfiguration(new PrinterConfiguration());
			this.setJobName("Fluent Reports");
			// Copies are passed on unchecked. The single-stream constructors pass 1, and the
			// data-source constructors pass the caller's count.
			this.setCopies(copies);
		}

		public virtual string getFirstPagePrinter()
		{
			return firstPagePrinter;
		}

		public virtual string getPrinter()
		{
			return mainPrinter;
		}

		public virtual PrinterConfiguration getPrinterConfiguration()
		{
			return configuration;
		}

		public virtual bool isUseLegacyPrinterMode()
		{
			return useLegacyPrinterMode;
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			110
		})]
		private void setPrinterConfiguration(PrinterConfiguration printerConfiguration)
		{
			configuration = printerConfiguration;
		}

		[LineNumberTable(new byte[]
		{
			160,
			135,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setJobName(string name)
		{
			getPrinterConfiguration().setJobName(name);
		}

		[LineNumberTable(new byte[]
		{
			160,
			152,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCopies(int copies)
		{
			getPrinterConfiguration().setCopies(copies);
		}

		[LineNumberTable(new byte[]
		{
			160,
			234,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getJobName()
		{
			return getPrinterConfiguration().getJobName();
		}

		[LineNumberTable(new byte[]
		{
			160,
			149,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getCopies()
		{
			return getPrinterConfiguration().getCopies();
		}

		// Passes a null output stream to the base, and builds no copy around one.
		[LineNumberTable(new byte[]
		{
			159,
			99,
			99,
			107,
			122,
			127,
			6
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.AlreadyProcessedException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPrinter(ProcessPrinter src) : base(src, null)
		{
			// Printer and tray choices are copied field by field. The configuration is rebuilt
			// from the source's job name, copies and duplex.
			firstPagePrinter = src.firstPagePrinter;
			firstPageTray = src.firstPageTray;
			mainPrinter = src.mainPrinter;
			mainTray = src.mainTray;
			useLegacyPrinterMode = src.useLegacyPrinterMode;
			// A new configuration is made here instead of reusing src's, so later job-name or copy
			// changes on the copy do not reach the source. Duplex is copied here, although ctor
			// never sets it.
			setPrinterConfiguration(new PrinterConfiguration());
			setJobName(src.getJobName());
			setCopies(src.getCopies());
			setDuplex(src.getDuplex());
		}

		[LineNumberTable(new byte[]
		{
			159,
			128,
			106,
			127,
			9
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPrinter(InputStream templateStream, string printer) : base(templateStream, null)
		{
			// Legacy mode is on only when printer.mode equals "legacy" exactly, compared
			// case-sensitively. For example, "Legacy" or "default" both give false.
			ctor(printer, 1, getProperties().getString("printer.mode").Equals("legacy"));
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			105,
			127,
			9
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPrinter(InputStream templateStream) : base(templateStream)
		{
			// Passing the placeholder gives the same result as passing a null or empty printer
			// name.
			ctor("none-specified", 1, getProperties().getString("printer.mode").Equals("legacy"));
		}

		[LineNumberTable(new byte[]
		{
			98,
			99,
			107,
			108
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPrinter(DataSourceProvider data, InputStream template, string printer, int copies, bool useLegacyPrinterMode) : base(data, template, null)
		{
			// Takes the caller's legacy flag as given. It neither reads nor writes printer.mode.
			ctor(printer, copies, useLegacyPrinterMode);
		}

		[LineNumberTable(new byte[]
		{
			98,
			130,
			107,
			127,
			6
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPrinter(DataSourceProvider data, InputStream template, string printer, int copies) : base(data, template, null)
		{
			ctor(printer, copies, getProperties().getString("printer.mode").Equals("legacy"));
		}

		[LineNumberTable(new byte[]
		{
			159,
			174,
			106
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
			// os is ignored; the copy is built from this instance alone.
			return new ProcessPrinter(this);
		}

		[LineNumberTable(121)]
		public override int getReportType()
		{
			// A fixed code returned together with "printer".
			return 11;
		}

		[LineNumberTable(137)]
		public override string getReportTypeString()
		{
			return "printer";
		}

		[LineNumberTable(new byte[]
		{
			160,
			101,
			102,
			112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setEmbededDataMode(int mode)
		{
			// Only bit 16 is rejected. For example, 16 throws, while 8 is accepted and nothing is
			// stored.
			if ((mode & 16) != 0)
			{
				string text = "the printer format does not support embedded data";
				Throwable.__n350b49d78442d68bfb57f494();
				throw new IllegalArgumentException(text);
			}
		}

		[LineNumberTable(261)]
		public override bool isPageBasedReport()
		{
			return true;
		}

		public virtual void setPrinter(string printer)
		{
			// Unlike ctor, this setter does not swap in the placeholder for null or empty names.
			mainPrinter = printer;
		}

		public virtual void setTray(int tray)
		{
			mainTray = tray;
		}

		public virtual int getTray()
		{
			return mainTray;
		}

		public virtual void setFirstPagePrinter(string printer)
		{
			firstPagePrinter = printer;
		}

		public virtual void setFirstPageTray(int tray)
		{
			firstPageTray = tray;
		}

		public virtual int getFirstPageTray()
		{
			return firstPageTray;
		}

		[LineNumberTable(new byte[]
		{
			160,
			170,
			110
		})]
		[Throws(new string[]
		{
			"net.windward.env.OutputLimitationException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setDuplex(PrinterConfiguration.Duplex value)
		{
			// Writes through to the configuration. It is declared to throw
			// OutputLimitationException.
			getPrinterConfiguration().setDuplex(value);
		}

		[LineNumberTable(146)]
		public override bool isPdfA()
		{
			// This method and the four overrides after it return fixed answers, whatever the
			// printer settings are: no PDF/A, no PDF/UA, compression level -1, PDF version "1.4"
			// and font level 2.
			return false;
		}

		[LineNumberTable(153)]
		public override bool isPdfUA()
		{
			return false;
		}

		[LineNumberTable(162)]
		public override int getCompressionLevel()
		{
			return -1;
		}

		[LineNumberTable(169)]
		public override string getPdfVersion()
		{
			return "1.4";
		}

		[LineNumberTable(187)]
		public override int getFontLevel()
		{
			return 2;
		}

		[LineNumberTable(368)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual PrinterConfiguration.Duplex getDuplex()
		{
			return getPrinterConfiguration().getDuplex();
		}

		[LineNumberTable(new byte[]
		{
			159,
			50,
			130,
			103,
			127,
			3
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setUseLegacyPrinterMode(bool useLegacyPrinterMode)
		{
			// Keeps the field and the property in step: true writes "legacy" and false writes
			// "default". The constructors' check treats "default", like any value other than
			// "legacy", as false.
			this.useLegacyPrinterMode = useLegacyPrinterMode;
			getProperties().set("printer.mode", useLegacyPrinterMode ? "legacy" : "default");
		}

		[HideFromJava]
		static ProcessPrinter()
		{
			// Touching a static member of ProcessReport runs its static constructor before this
			// class is used.
			ProcessReport.__clinit();
		}
	}
}
