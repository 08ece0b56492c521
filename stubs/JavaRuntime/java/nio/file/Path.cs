// Replacement for the Java runtime (JDK): java.nio.file.Path, a file system path as a list of names.

namespace java.nio.file
{
	public interface Path
	{
		Path relativize(Path other);

		string toString();
	}

	// The paths Paths.get makes: an optional root and the names after it, with the platform's separator.
	internal sealed class NamePath : java.lang.Object, Path
	{
		private static readonly char Separator = global::System.IO.Path.DirectorySeparatorChar;

		private readonly string root;

		private readonly string[] names;

		internal NamePath(string root, string[] names)
		{
			this.root = root;
			this.names = names;
		}

		internal static NamePath parse(string path)
		{
			if (Separator == '\\')
			{
				path = path.Replace('/', '\\');
			}
			string root = "";
			if (Separator == '\\' && path.Length >= 2 && path[1] == ':')
			{
				root = path.Substring(0, 2);
				path = path.Substring(2);
			}
			if (path.Length > 0 && path[0] == Separator)
			{
				root += Separator;
			}
			string[] names = path.Split(new[] { Separator }, global::System.StringSplitOptions.RemoveEmptyEntries);
			return new NamePath(root, names);
		}

		internal bool isAbsolute()
		{
			return root.Length > 0 && root[root.Length - 1] == Separator;
		}

		// The path that leads from this one to other: ".." for each name of this one past the common start, then the rest of other.
		public Path relativize(Path other)
		{
			NamePath that = (NamePath)other;
			if (isAbsolute() != that.isAbsolute() || !string.Equals(root, that.root, global::System.StringComparison.OrdinalIgnoreCase))
			{
				throw new java.lang.IllegalArgumentException("'other' is different type of Path");
			}
			if (names.Length == 0)
			{
				return new NamePath("", that.names);
			}
			int common = 0;
			while (common < names.Length && common < that.names.Length && names[common] == that.names[common])
			{
				common++;
			}
			var result = new global::System.Collections.Generic.List<string>();
			for (int i = common; i < names.Length; i++)
			{
				result.Add("..");
			}
			for (int i = common; i < that.names.Length; i++)
			{
				result.Add(that.names[i]);
			}
			return new NamePath("", result.ToArray());
		}

		public override string toString()
		{
			return root + string.Join(Separator.ToString(), names);
		}

		public override bool equals(object obj)
		{
			return obj is NamePath other && other.toString() == toString();
		}

		public override int hashCode()
		{
			return java.lang.String.instancehelper_hashCode(toString());
		}
	}
}
