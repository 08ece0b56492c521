using System;

namespace net.obteren.xmlreport
{
	/// <summary>
	/// Where a report's drill-down links lead: the folder the linked templates are in, and the pipe
	/// (name and id) of the viewer that opens them. A drill-down link is written as
	/// wddp:/template?pipe=guid.
	/// </summary>
	public class DrillDownTemplate : java.lang.Object
	{
		private readonly string templateDir;

		private readonly string pipeName;

		private readonly string guid;

		public DrillDownTemplate(string templateDir, string pipeName, string guid)
		{
			this.templateDir = templateDir;
			this.pipeName = pipeName;
			this.guid = guid;
		}

		/// <summary>The folder a link that names only a template is resolved in.</summary>
		public virtual string getTemplateDir()
		{
			return templateDir;
		}

		public virtual string getPipeName()
		{
			return pipeName;
		}

		public virtual string getGuid()
		{
			return guid;
		}
	}
}
