// Replacement for iText 5 (com.itextpdf.text.FontFactory) over iTextSharp.LGPLv2.Core: the fonts registered from
// font files and folders, found by name.

using I = iTextSharp.text;

namespace com.itextpdf.text
{
	public class FontFactory : java.lang.Object
	{
		/// <summary>The font <paramref name="fontname"/> (a registered name or a standard font), or a font without a
		/// font program when no such font is known.</summary>
		public static Font getFont(string fontname, string encoding, bool embedded, float size, int style)
		{
			return wrap(I.FontFactory.GetFont(fontname, encoding, embedded, size, style));
		}

		public static Font getFont(string fontname, string encoding)
		{
			return wrap(I.FontFactory.GetFont(fontname, encoding));
		}

		private static Font wrap(I.Font font)
		{
			return font == null ? null : new Font(font);
		}

		public static bool contains(string fontname)
		{
			return I.FontFactory.Contains(fontname);
		}

		/// <summary>The names of the registered fonts, in lower case.</summary>
		public static java.util.Set getRegisteredFonts()
		{
			java.util.Set names = new java.util.HashSet();
			foreach (string name in I.FontFactory.RegisteredFonts)
				names.add(name);
			return names;
		}

		public static int registerDirectory(string dir)
		{
			return I.FontFactory.RegisterDirectory(dir);
		}

		/// <summary>Registers the fonts of the system's font folders (Windows, Unix and macOS ones, with their
		/// subfolders); the number of fonts registered.</summary>
		public static int registerDirectories()
		{
			int count = I.FontFactory.RegisterDirectories();
			string home = global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.UserProfile);
			string[] folders =
			{
				"/usr/share/fonts", "/usr/local/share/fonts", "/usr/X11R6/lib/X11/fonts", "/Library/Fonts", "/System/Library/Fonts",
				global::System.IO.Path.Combine(home, ".fonts"), global::System.IO.Path.Combine(home, ".local/share/fonts")
			};
			foreach (string folder in folders)
			{
				if (!global::System.IO.Directory.Exists(folder))
					continue;
				count += I.FontFactory.RegisterDirectory(folder);
				foreach (string sub in global::System.IO.Directory.GetDirectories(folder, "*", global::System.IO.SearchOption.AllDirectories))
					count += I.FontFactory.RegisterDirectory(sub);
			}
			return count;
		}
	}
}
