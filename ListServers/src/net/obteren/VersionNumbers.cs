using System;

namespace net.obteren
{
	/// <summary>
	/// Information about this jar/jarlet/dll.
	/// </summary>
	static class VersionNumbers
	{
		/// <summary>
		/// String version "major.minor.build.rev"
		/// </summary>
		public const string VERSION_STR = "21.0.2.0";
		/// <summary>
		/// String version "major.minor.build.rev" of Arrow this contains a copy of. "" is it does not contain an Arrow jar.
		/// </summary>
		public const string ARROW_VERSION_STR = "21.0.2.0";
		/// <summary>
		/// Major (first part) of version number of Arrow this contains a copy of. "" if it does not contain an Arrow dll.
		/// </summary>
		public const string ARROW_MAJOR_VERSION_STR = "16.0.0.0";
	}
}
