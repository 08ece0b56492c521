using System;
using net.obteren.format;
using net.obteren.xmlreport;

namespace net.obteren.util
{
	/// <summary>
	/// The output builder a report has when none is chosen (output.builder, setOutputBuilder): it
	/// builds nothing itself, so the report is written by the engine's own output builders.
	/// </summary>
	public class SimpleOutputBuilderEngine : java.lang.Object, IOutputBuilderEngine
	{
		public virtual bool canBuild(ProcessReport pr)
		{
			return false;
		}

		public virtual void buildReport(ProcessReport pr, object source, java.io.InputStream @is, java.io.OutputStream os)
		{
			throw new net.obteren.env.ObterenException("The engine's own output builders write this report");
		}

		public virtual int getPageCount()
		{
			return 0;
		}
	}
}
