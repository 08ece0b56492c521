// Replacement for the Java runtime (JDK): java.awt.GraphicsEnvironment, the machine's installed fonts as System.Drawing lists them.

using global::System.Collections.Generic;
using global::System.Drawing;

namespace java.awt
{
	public abstract class GraphicsEnvironment : java.lang.Object
	{
		private static readonly GraphicsEnvironment local = new LocalGraphicsEnvironment();

		protected GraphicsEnvironment()
		{
		}

		public static GraphicsEnvironment getLocalGraphicsEnvironment()
		{
			return local;
		}

		// One font of size 1 for each face: the family's plain face, then its bold, italic and bold italic faces.
		public virtual Font[] getAllFonts()
		{
			List<Font> fonts = new List<Font>();
			List<string> names = new List<string>(Font.installedFamilies().Keys);
			names.Sort(global::System.StringComparer.OrdinalIgnoreCase);
			foreach (string name in names)
			{
				FontFamily family = Font.installedFamilies()[name];
				string familyName = family.Name;
				if (family.IsStyleAvailable(FontStyle.Regular))
				{
					fonts.Add(new Font(familyName, Font.PLAIN, 1));
				}
				if (family.IsStyleAvailable(FontStyle.Bold))
				{
					fonts.Add(new Font(familyName + " Bold", Font.PLAIN, 1));
				}
				if (family.IsStyleAvailable(FontStyle.Italic))
				{
					fonts.Add(new Font(familyName + " Italic", Font.PLAIN, 1));
				}
				if (family.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic))
				{
					fonts.Add(new Font(familyName + " Bold Italic", Font.PLAIN, 1));
				}
			}
			return fonts.ToArray();
		}

		private sealed class LocalGraphicsEnvironment : GraphicsEnvironment
		{
		}
	}
}
