// Replacement for the Java runtime (JDK): java.awt.Font, a face and a size in user units, handed on to a System.Drawing Font in pixels.

using global::System.Collections.Generic;
using global::System.Drawing;
using global::System.Drawing.Text;

namespace java.awt
{
	[global::System.Serializable]
	public class Font : java.lang.Object
	{
		public const int PLAIN = 0;
		public const int BOLD = 1;
		public const int ITALIC = 2;
		public const string DIALOG = "Dialog";

		// Java's logical font names and the generic System.Drawing families that stand for them.
		private static readonly string[] logicalNames = { "Dialog", "SansSerif", "Serif", "Monospaced", "DialogInput" };

		// Face suffixes of a name such as "DejaVu Sans Bold", longest first.
		private static readonly KeyValuePair<string, int>[] faceSuffixes =
		{
			new KeyValuePair<string, int>(" Bold Italic", BOLD | ITALIC),
			new KeyValuePair<string, int>(" Bold Oblique", BOLD | ITALIC),
			new KeyValuePair<string, int>(" BoldItalic", BOLD | ITALIC),
			new KeyValuePair<string, int>(" Italic", ITALIC),
			new KeyValuePair<string, int>(" Oblique", ITALIC),
			new KeyValuePair<string, int>(" Bold", BOLD),
			new KeyValuePair<string, int>(" Regular", PLAIN),
			new KeyValuePair<string, int>(" Plain", PLAIN),
			new KeyValuePair<string, int>(" Book", PLAIN),
		};

		private static Dictionary<string, FontFamily> installed;

		protected string name;
		protected int style;
		protected int size;
		protected float pointSize;

		[global::System.NonSerialized]
		private FontFamily family;
		private string familyName;
		private bool logical;
		// The style of the face the name picks (e.g. BOLD for "Arial Bold"), added to style when drawing.
		private int faceStyle;
		// Lines a Font derived from text attributes draws with its text.
		internal bool underline;
		internal bool strikethrough;

		[global::System.NonSerialized]
		private global::System.Drawing.Font drawingFont;

		public Font(string name, int style, int size)
			: this(name, style, (float)size)
		{
		}

		internal Font(string name, int style, float size)
		{
			this.name = name ?? "Default";
			this.style = (style & ~0x03) == 0 ? style : 0;
			this.pointSize = size;
			this.size = (int)(size + 0.5);
			resolve();
		}

		private Font(Font font)
		{
			name = font.name;
			style = font.style;
			size = font.size;
			pointSize = font.pointSize;
			family = font.family;
			familyName = font.familyName;
			logical = font.logical;
			faceStyle = font.faceStyle;
			underline = font.underline;
			strikethrough = font.strikethrough;
		}

		internal static Dictionary<string, FontFamily> installedFamilies()
		{
			lock (logicalNames)
			{
				if (installed == null)
				{
					Dictionary<string, FontFamily> families = new Dictionary<string, FontFamily>(global::System.StringComparer.OrdinalIgnoreCase);
					using (InstalledFontCollection collection = new InstalledFontCollection())
					{
						foreach (FontFamily f in collection.Families)
						{
							if (!families.ContainsKey(f.Name))
							{
								families.Add(f.Name, f);
							}
						}
					}
					installed = families;
				}
				return installed;
			}
		}

		private void resolve()
		{
			foreach (string logicalName in logicalNames)
			{
				if (string.Equals(name, logicalName, global::System.StringComparison.OrdinalIgnoreCase))
				{
					useLogical(logicalName);
					return;
				}
			}
			Dictionary<string, FontFamily> families = installedFamilies();
			FontFamily f;
			if (families.TryGetValue(name, out f))
			{
				family = f;
				familyName = f.Name;
				return;
			}
			foreach (KeyValuePair<string, int> suffix in faceSuffixes)
			{
				if (name.EndsWith(suffix.Key, global::System.StringComparison.OrdinalIgnoreCase)
					&& families.TryGetValue(name.Substring(0, name.Length - suffix.Key.Length), out f))
				{
					family = f;
					familyName = f.Name;
					faceStyle = suffix.Value;
					return;
				}
			}
			// An unknown name falls back to the Dialog font, as in Java.
			useLogical("Dialog");
		}

		private void useLogical(string logicalName)
		{
			logical = true;
			familyName = logicalName;
			switch (logicalName)
			{
				case "Serif":
					family = FontFamily.GenericSerif;
					break;
				case "Monospaced":
				case "DialogInput":
					family = FontFamily.GenericMonospace;
					break;
				default:
					family = FontFamily.GenericSansSerif;
					break;
			}
		}

		public virtual Font deriveFont(float size)
		{
			Font font = new Font(this);
			font.pointSize = size;
			font.size = (int)(size + 0.5);
			return font;
		}

		// The same font with underline and strikethrough as text attributes ask.
		internal Font decorated(bool underline, bool strikethrough)
		{
			if (this.underline == underline && this.strikethrough == strikethrough)
			{
				return this;
			}
			Font font = new Font(this);
			font.underline = underline;
			font.strikethrough = strikethrough;
			return font;
		}

		// Weight, posture, underline and strikethrough from text attributes; those absent stay as they are.
		public virtual Font deriveFont(java.util.Map attributes)
		{
			Font font = new Font(this);
			if (attributes == null)
			{
				return font;
			}
			if (attributes.get(java.awt.font.TextAttribute.WEIGHT) != null)
			{
				font.style = java.awt.font.TextAttribute.floatOf(attributes, java.awt.font.TextAttribute.WEIGHT, 1.0f) >= 2.0f ? font.style | BOLD : font.style & ~BOLD;
			}
			if (attributes.get(java.awt.font.TextAttribute.POSTURE) != null)
			{
				font.style = java.awt.font.TextAttribute.floatOf(attributes, java.awt.font.TextAttribute.POSTURE, 0.0f) >= 0.2f ? font.style | ITALIC : font.style & ~ITALIC;
			}
			java.lang.Integer underline = attributes.get(java.awt.font.TextAttribute.UNDERLINE) as java.lang.Integer;
			if (underline != null)
			{
				font.underline = underline.intValue() == 0;
			}
			java.lang.Boolean strikethrough = attributes.get(java.awt.font.TextAttribute.STRIKETHROUGH) as java.lang.Boolean;
			if (strikethrough != null)
			{
				font.strikethrough = strikethrough.booleanValue();
			}
			return font;
		}

		/// <summary>The name the font was made with (a face or family name, or a logical name).</summary>
		public virtual string getName()
		{
			return name;
		}

		public virtual string getFamily()
		{
			return familyName;
		}

		public virtual string getFontName()
		{
			int s = style | faceStyle;
			if (logical)
			{
				return familyName + "." + ((s & BOLD) != 0 ? ((s & ITALIC) != 0 ? "bolditalic" : "bold") : (s & ITALIC) != 0 ? "italic" : "plain");
			}
			return familyName + ((s & BOLD) != 0 ? ((s & ITALIC) != 0 ? " Bold Italic" : " Bold") : (s & ITALIC) != 0 ? " Italic" : "");
		}

		public virtual int getSize()
		{
			return size;
		}

		public virtual int getStyle()
		{
			return style;
		}

		internal float getSize2D()
		{
			return pointSize;
		}

		// The System.Drawing font, sized in pixels so that the graphics' transform scales it as Java scales user units.
		internal global::System.Drawing.Font toDrawing()
		{
			if (drawingFont == null)
			{
				if (family == null)
				{
					resolve();
				}
				int s = style | faceStyle;
				FontStyle fontStyle = ((s & BOLD) != 0 ? FontStyle.Bold : FontStyle.Regular) | ((s & ITALIC) != 0 ? FontStyle.Italic : FontStyle.Regular);
				float emSize = global::System.Math.Max(pointSize, 0.001f);
				try
				{
					drawingFont = new global::System.Drawing.Font(family, emSize, fontStyle, GraphicsUnit.Pixel);
				}
				catch (global::System.ArgumentException)
				{
					// The family lacks that style: draw its regular face.
					drawingFont = new global::System.Drawing.Font(family, emSize, FontStyle.Regular, GraphicsUnit.Pixel);
				}
			}
			return drawingFont;
		}

		public override bool equals(object obj)
		{
			Font font = obj as Font;
			return font != null && font.name == name && font.style == style && font.pointSize == pointSize
				&& font.underline == underline && font.strikethrough == strikethrough;
		}

		public override int hashCode()
		{
			return java.lang.String.instancehelper_hashCode(name) ^ style ^ size;
		}

		public override string toString()
		{
			string styleText = (style & BOLD) != 0 ? ((style & ITALIC) != 0 ? "bolditalic" : "bold") : (style & ITALIC) != 0 ? "italic" : "plain";
			return getClass().getName() + "[family=" + getFamily() + ",name=" + name + ",style=" + styleText + ",size=" + size + "]";
		}
	}
}
