namespace net.obteren.xmlreport.errorhandling
{
	/// <summary>
	/// Error information of a report run (the base of ErrorHandler). The DETECT_* values are the
	/// report types (as returned by ProcessReport.getReportType) the office feature checks warn
	/// for: the template's own Office output, PDF and image output. (A class, not the Java
	/// interface: an interface for net48 cannot hold constants.)
	/// </summary>
	public abstract class ErrorInfo : java.lang.Object
	{
		/// <summary>Output in the template's own Office format (PowerPoint: 10).</summary>
		public const int DETECT_ERRORWARN = 10;

		/// <summary>PDF output.</summary>
		public const int DETECT_ERRORWARNTOPDF = 2;

		/// <summary>Image (PNG...) output.</summary>
		public const int DETECT_ERRORWARNTOPNG = 13;

		protected ErrorInfo()
		{
		}
	}
}
