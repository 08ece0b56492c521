// Replacement for Apache Commons IO: org.apache.commons.io.FilenameUtils, the member the engine calls.

namespace org.apache.commons.io
{
	public class FilenameUtils : java.lang.Object
	{
		// The text after the last '.' of the file name part ("" when there is none); null gives null.
		public static string getExtension(string filename)
		{
			if (filename == null)
			{
				return null;
			}
			int lastSeparator = global::System.Math.Max(filename.LastIndexOf('/'), filename.LastIndexOf('\\'));
			int dot = filename.LastIndexOf('.');
			return dot <= lastSeparator ? "" : filename.Substring(dot + 1);
		}
	}
}
