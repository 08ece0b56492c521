// Stand-in for the Office interop (Microsoft.Office.Core.MsoFeatureInstall): how Office installs a missing feature; the builders set none (0).

namespace Microsoft.Office.Core
{
	public enum MsoFeatureInstall
	{
		msoFeatureInstallNone,
	}
}
