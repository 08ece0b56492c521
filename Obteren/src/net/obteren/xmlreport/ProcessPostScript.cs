/*
 * Produces PostScript output on top of ProcessGraphics2D. The constructors pass their streams
 * straight to the base type. The class itself supplies the fixed report type code 14, the type
 * string "ps", a page-based flag, and a check on the embedded-data mode. duplicate builds a copy
 * that writes to another output stream through the private copy constructor. The copy constructor,
 * the single-stream constructor and duplicate all call TRAP.trap(), while the two-stream
 * constructor does not.
 */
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
	public class ProcessPostScript : ProcessGraphics2D
	{
		[HideFromJava]
		static ProcessPostScript()
		{
			// Touching a static member of ProcessGraphics2D runs its static constructor before
			// this class is used.
			ProcessGraphics2D.__clinit();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void __clinit()
		{
		}

		/// <summary>
		/// Only duplicate calls this constructor. TRAP.trap() runs after the base copy has been
		/// built.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			37,
			104,
			103
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.AlreadyProcessedException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ProcessPostScript(ProcessPostScript src, OutputStream reportStream) : base(src, reportStream)
		{
			TRAP.trap();
		}

		[LineNumberTable(new byte[]
		{
			46,
			103,
			103
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPostScript(InputStream templateStream) : base(templateStream)
		{
			TRAP.trap();
		}

		[LineNumberTable(new byte[]
		{
			53,
			103,
			98
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPostScript(InputStream templateStream, OutputStream reportStream) : base(templateStream, reportStream)
		{
		}

		[LineNumberTable(new byte[]
		{
			66,
			103,
			104
		})]
		[Throws(new string[]
		{
			"net.windward.util.LicenseException",
			"net.windward.xmlreport.AlreadyProcessedException",
			"net.windward.xmlreport.SetupException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ProcessReportAPIBase duplicate(OutputStream os)
		{
			TRAP.trap();
			// TRAP.trap() runs before the copy is created, and then once more inside the copy
			// constructor.
			return new ProcessPostScript(this, os);
		}

		[LineNumberTable(77)]
		public override int getReportType()
		{
			// A fixed code returned together with "ps"; the other processors in this namespace
			// return different codes, such as 10 and 11.
			return 14;
		}

		[LineNumberTable(83)]
		public override string getReportTypeString()
		{
			return "ps";
		}

		[LineNumberTable(258)]
		public override bool isPageBasedReport()
		{
			return true;
		}

		[LineNumberTable(new byte[]
		{
			99,
			101,
			103,
			105,
			112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setEmbededDataMode(int mode)
		{
			// Only bit 16 is tested. For example, mode 17 gives 17 & 16 = 16 and throws, while
			// mode 1 gives 0 and returns. The method does not call the base and stores nothing, so
			// every accepted mode has no effect here.
			if ((mode & 16) != 0)
			{
				string text = "the PostScript format does not support embedded data";
				Throwable.__n350b49d78442d68bfb57f494();
				throw new IllegalArgumentException(text);
			}
		}
	}
}
