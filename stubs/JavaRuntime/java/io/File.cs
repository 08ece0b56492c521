// Replacement for the Java runtime (JDK): java.io.File, a path name handed on to System.IO.Path, File and Directory.

using IOPath = System.IO.Path;

namespace java.io
{
	public class File : java.lang.Object, Serializable.__Interface
	{
		public static readonly char separatorChar = IOPath.DirectorySeparatorChar;

		private readonly string path;

		public File(string pathname)
		{
			if (pathname == null)
			{
				throw new java.lang.NullPointerException();
			}
			path = normalize(pathname);
		}

		public File(string parent, string child)
		{
			if (child == null)
			{
				throw new java.lang.NullPointerException();
			}
			path = parent == null ? normalize(child) : join(normalize(parent), normalize(child));
		}

		// Java keeps paths with the platform separator and no trailing one.
		private static string normalize(string p)
		{
			if (IOPath.DirectorySeparatorChar == '\\')
			{
				p = p.Replace('/', '\\');
			}
			// Only trailing separators are cut; Java's normalizing also merges repeated
			// separators, so a//b becomes a/b there but stays as it is here.
			while (p.Length > 1 && p[p.Length - 1] == separatorChar && !(p.Length == 3 && p[1] == ':'))
			{
				p = p.Substring(0, p.Length - 1);
			}
			return p;
		}

		private static string join(string parent, string child)
		{
			if (parent.Length == 0)
			{
				return child.Length > 0 && child[0] == separatorChar ? child : separatorChar + child;
			}
			if (child.Length > 0 && child[0] == separatorChar)
			{
				child = child.Substring(1);
			}
			return parent[parent.Length - 1] == separatorChar ? parent + child : parent + separatorChar + child;
		}

		public static File createTempFile(string prefix, string suffix)
		{
			if (prefix == null)
			{
				throw new java.lang.NullPointerException();
			}
			if (prefix.Length < 3)
			{
				throw new java.lang.IllegalArgumentException("Prefix string too short");
			}
			string dir = IOPath.GetTempPath();
			string ext = suffix ?? ".tmp";
			try
			{
				while (true)
				{
					string candidate = IOPath.Combine(dir, prefix + ((ulong)global::System.Guid.NewGuid().GetHashCode() + (ulong)global::System.Environment.TickCount) + ext);
					try
					{
						using (new global::System.IO.FileStream(candidate, global::System.IO.FileMode.CreateNew))
						{
						}
						return new File(candidate);
					}
					catch (global::System.IO.IOException) when (global::System.IO.File.Exists(candidate))
					{
					}
				}
			}
			catch (global::System.Exception e) when (!(e is IOException))
			{
				throw new IOException(e.Message, e);
			}
		}

		public virtual string getName()
		{
			int index = path.LastIndexOf(separatorChar);
			return index < 0 ? path : path.Substring(index + 1);
		}

		public virtual string getPath()
		{
			return path;
		}

		public virtual bool isAbsolute()
		{
			if (IOPath.DirectorySeparatorChar == '\\')
			{
				return (path.Length > 2 && path[1] == ':' && path[2] == '\\') || path.StartsWith("\\\\");
			}
			return path.StartsWith("/");
		}

		public virtual string getAbsolutePath()
		{
			return isAbsolute() ? path : join(global::System.Environment.CurrentDirectory, path);
		}

		public virtual string getCanonicalPath()
		{
			try
			{
				// GetFullPath resolves . and .. but not symbolic links, which Java's canonical
				// path follows on Unix.
				return normalize(IOPath.GetFullPath(getAbsolutePath()));
			}
			catch (global::System.Exception e)
			{
				throw new IOException(e.Message, e);
			}
		}

		public virtual bool exists()
		{
			return global::System.IO.File.Exists(path) || global::System.IO.Directory.Exists(path);
		}

		public virtual bool isFile()
		{
			return global::System.IO.File.Exists(path);
		}

		public virtual bool isDirectory()
		{
			return global::System.IO.Directory.Exists(path);
		}

		public virtual bool delete()
		{
			try
			{
				if (global::System.IO.File.Exists(path))
				{
					global::System.IO.File.Delete(path);
					return true;
				}
				if (global::System.IO.Directory.Exists(path))
				{
					global::System.IO.Directory.Delete(path, false);
					return true;
				}
			}
			catch (global::System.Exception)
			{
			}
			return false;
		}

		// The names of the entries in this directory, or null when it is not one.
		public virtual string[] list()
		{
			if (!isDirectory())
			{
				return null;
			}
			try
			{
				string[] entries = global::System.IO.Directory.GetFileSystemEntries(path);
				for (int i = 0; i < entries.Length; i++)
				{
					entries[i] = IOPath.GetFileName(entries[i]);
				}
				return entries;
			}
			catch (global::System.Exception)
			{
				return null;
			}
		}

		public virtual string[] list(FilenameFilter filter)
		{
			string[] names = list();
			if (names == null || filter == null)
			{
				return names;
			}
			var accepted = new global::System.Collections.Generic.List<string>();
			foreach (string name in names)
			{
				if (filter.accept(this, name))
				{
					accepted.Add(name);
				}
			}
			return accepted.ToArray();
		}

		public virtual java.net.URI toURI()
		{
			string p = getAbsolutePath().Replace(separatorChar, '/');
			if (!p.StartsWith("/"))
			{
				p = "/" + p;
			}
			if (!p.EndsWith("/") && isDirectory())
			{
				p += "/";
			}
			return new java.net.URI("file", null, null, -1, p, null, null);
		}

		public override bool equals(object obj)
		{
			// Paths compare exactly, as on Unix; Java on Windows compares them ignoring case and
			// lowercases the path before hashing it.
			return obj is File other && other.path == path;
		}

		public override int hashCode()
		{
			return java.lang.String.instancehelper_hashCode(path) ^ 1234321;
		}

		public override string toString()
		{
			return path;
		}
	}
}
