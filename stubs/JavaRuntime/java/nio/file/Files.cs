// Replacement for the Java runtime (JDK): java.nio.file.Files, reading files through System.IO.

namespace java.nio.file
{
	public sealed class Files : java.lang.Object
	{
		private Files()
		{
		}

		// The lines of a file, split at \n, \r or \r\n, without their terminators.
		public static java.util.List readAllLines(Path path, java.nio.charset.Charset cs)
		{
			var lines = new java.util.ArrayList();
			var reader = new java.io.BufferedReader(new java.io.InputStreamReader(new java.io.FileInputStream(path.toString()), cs));
			try
			{
				string line;
				while ((line = reader.readLine()) != null)
				{
					lines.add(line);
				}
			}
			finally
			{
				reader.close();
			}
			return lines;
		}
	}
}
