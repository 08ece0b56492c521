// Replacement for the Java runtime (IKVM + JDK): java.lang.System, handing on to System.Environment, the clock and the console.

using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace java.lang
{
	public static class System
	{
		private static readonly Dictionary<string, string> properties = initialProperties();

		public static readonly java.io.PrintStream @out = java.io.PrintStream.console(global::System.Console.OpenStandardOutput());

		public static readonly java.io.PrintStream err = java.io.PrintStream.console(global::System.Console.OpenStandardError());

		// The Java system properties, from what .NET knows of the machine and the process.
		private static Dictionary<string, string> initialProperties()
		{
			global::System.OperatingSystem os = global::System.Environment.OSVersion;
			bool windows = os.Platform == global::System.PlatformID.Win32NT || os.Platform == global::System.PlatformID.Win32Windows;
			// os.name is just "Windows" here, where a JVM names the release (such as "Windows
			// 10"); any platform that Environment.OSVersion reports as neither Windows nor MacOSX
			// is called "Linux".
			string osName = windows ? "Windows" : (os.Platform == global::System.PlatformID.MacOSX ? "Mac OS X" : "Linux");
			// Any 64-bit process reports os.arch as "amd64" here, even on ARM, where a JVM reports
			// "aarch64".
			var values = new Dictionary<string, string>
			{
				{ "java.specification.version", "1.8" },
				{ "java.version", "1.8.0" },
				{ "java.vendor", "IKVM.NET" },
				{ "java.class.path", "" },
				{ "os.name", osName },
				{ "os.version", os.Version.ToString() },
				{ "os.arch", global::System.Environment.Is64BitProcess ? "amd64" : "x86" },
				{ "file.separator", global::System.IO.Path.DirectorySeparatorChar.ToString() },
				{ "path.separator", global::System.IO.Path.PathSeparator.ToString() },
				{ "line.separator", global::System.Environment.NewLine },
				{ "file.encoding", global::System.Text.Encoding.Default.WebName.ToUpperInvariant() },
				{ "user.dir", global::System.Environment.CurrentDirectory },
				{ "user.home", global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.UserProfile) },
				{ "user.name", global::System.Environment.UserName },
				{ "java.io.tmpdir", global::System.IO.Path.GetTempPath() }
			};
			return values;
		}

		public static string getProperty(string key)
		{
			checkKey(key);
			lock (properties)
			{
				return properties.TryGetValue(key, out string value) ? value : null;
			}
		}

		public static string getProperty(string key, string def)
		{
			return getProperty(key) ?? def;
		}

		public static string setProperty(string key, string value)
		{
			checkKey(key);
			if (value == null)
			{
				throw new NullPointerException();
			}
			lock (properties)
			{
				properties.TryGetValue(key, out string previous);
				properties[key] = value;
				return previous;
			}
		}

		private static void checkKey(string key)
		{
			if (key == null)
			{
				throw new NullPointerException("key can't be null");
			}
			if (key.Length == 0)
			{
				throw new IllegalArgumentException("key can't be empty");
			}
		}

		public static string getenv(string name)
		{
			// A null name gives .NET's ArgumentNullException here, where Java throws
			// NullPointerException.
			return global::System.Environment.GetEnvironmentVariable(name);
		}

		public static long currentTimeMillis()
		{
			return (global::System.DateTime.UtcNow.Ticks - 621355968000000000L) / 10000L;
		}

		public static long nanoTime()
		{
			return (long)(global::System.Diagnostics.Stopwatch.GetTimestamp() * (1000000000.0 / global::System.Diagnostics.Stopwatch.Frequency));
		}

		public static void arraycopy(object src, int srcPos, object dest, int destPos, int length)
		{
			IKVM.Runtime.ByteCodeHelper.arraycopy(src, srcPos, dest, destPos, length);
		}

		public static int identityHashCode(object x)
		{
			return x == null ? 0 : RuntimeHelpers.GetHashCode(x);
		}
	}
}
