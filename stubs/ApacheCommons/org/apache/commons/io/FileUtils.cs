// Replacement for Apache Commons IO: org.apache.commons.io.FileUtils, the member the engine calls, over the java.io
// files of the Java runtime replacement.

namespace org.apache.commons.io
{
	public class FileUtils : java.lang.Object
	{
		// Writes the bytes to the file, replacing it, and creates its missing parent directories; a directory of that
		// name throws IOException.
		public static void writeByteArrayToFile(java.io.File file, byte[] data)
		{
			if (file.exists())
			{
				if (file.isDirectory())
				{
					throw new java.io.IOException("File '" + file.getPath() + "' exists but is a directory");
				}
			}
			else
			{
				string parent = global::System.IO.Path.GetDirectoryName(global::System.IO.Path.GetFullPath(file.getPath()));
				try
				{
					if (!string.IsNullOrEmpty(parent))
					{
						global::System.IO.Directory.CreateDirectory(parent);
					}
				}
				catch (global::System.Exception e) when (e is global::System.IO.IOException || e is global::System.UnauthorizedAccessException)
				{
					throw new java.io.IOException("Directory '" + parent + "' could not be created", e);
				}
			}
			java.io.FileOutputStream output = new java.io.FileOutputStream(file);
			try
			{
				output.write(data);
			}
			finally
			{
				output.close();
			}
		}
	}
}
