// Replacement for the Java runtime (JDK): java.nio.file.Paths.

namespace java.nio.file
{
	public sealed class Paths : java.lang.Object
	{
		private Paths()
		{
		}

		/// <summary>
		/// Unlike Java, no InvalidPathException for bad characters.
		/// </summary>
		public static Path get(string first, params string[] more)
		{
			string path = first;
			foreach (string name in more)
			{
				if (name.Length > 0)
				{
					path = path.Length == 0 ? name : path + global::System.IO.Path.DirectorySeparatorChar + name;
				}
			}
			return NamePath.parse(path);
		}
	}
}
