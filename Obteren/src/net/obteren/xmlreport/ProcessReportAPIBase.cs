using System;
using java.util;
using net.obteren.debug;

namespace net.obteren.xmlreport
{
	/// <summary>
	/// What every report (ProcessReport and its Process* kinds) offers to the public API and to the
	/// data processors that fill a template: its properties, its type and locale, its parameters
	/// and the import and debug hooks.
	/// </summary>
	public interface ProcessReportAPIBase
	{
		/// <summary>The properties of this report.</summary>
		ReportProperties getProperties();

		/// <returns>one of the TYP_* report type codes.</returns>
		int getReportType();

		bool isReportTypeExcel();

		/// <summary>The locale the report is written in.</summary>
		Locale getLocale();

		/// <summary>The parameters the report is generated with.</summary>
		Map getParameters();

		/// <summary>Number of pages of the completed report.</summary>
		int getNumPages();

		/// <summary>How imported (embedded) templates are handled: one of the MODE_PROCESS_EMBEDDED_* values.</summary>
		int getModeProcessEmbedded();

		bool isTrackImports();

		/// <summary>The DATA_MODE_* flags.</summary>
		int getDataMode();

		IDebugHandler getDebugHandler();

		/// <summary>The version of the engine that fills the template.</summary>
		string getDataProcessorVersion();

		/// <summary>Adds what an import recorded (list of ImportInfo).</summary>
		void addImportInfo(List importInfo);
	}
}
