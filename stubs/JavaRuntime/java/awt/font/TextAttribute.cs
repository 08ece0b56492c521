// Replacement for the Java runtime (JDK): java.awt.font.TextAttribute, the keys and values of styled text that fonts and text layouts read.

namespace java.awt.font
{
	/// <summary>
	/// Keys and values of styled text. Only eight of Java's keys are here, so FAMILY, SIZE, WIDTH
	/// and the rest have no field.
	/// </summary>
	[global::System.Serializable]
	public sealed class TextAttribute : java.text.AttributedCharacterIterator.Attribute
	{
		public static readonly TextAttribute WEIGHT = new TextAttribute("weight");
		public static readonly java.lang.Float WEIGHT_BOLD = java.lang.Float.valueOf(2.0f);
		public static readonly TextAttribute POSTURE = new TextAttribute("posture");
		public static readonly java.lang.Float POSTURE_OBLIQUE = java.lang.Float.valueOf(0.20f);
		public static readonly TextAttribute FONT = new TextAttribute("font");
		public static readonly TextAttribute FOREGROUND = new TextAttribute("foreground");
		public static readonly TextAttribute BACKGROUND = new TextAttribute("background");
		public static readonly TextAttribute UNDERLINE = new TextAttribute("underline");
		public static readonly java.lang.Integer UNDERLINE_ON = java.lang.Integer.valueOf(0);
		public static readonly TextAttribute STRIKETHROUGH = new TextAttribute("strikethrough");
		public static readonly java.lang.Boolean STRIKETHROUGH_ON = java.lang.Boolean.TRUE;
		public static readonly TextAttribute SUPERSCRIPT = new TextAttribute("superscript");
		public static readonly java.lang.Integer SUPERSCRIPT_SUPER = java.lang.Integer.valueOf(1);
		public static readonly java.lang.Integer SUPERSCRIPT_SUB = java.lang.Integer.valueOf(-1);

		private TextAttribute(string name)
			: base(name)
		{
		}

		// Reads the number an attribute holds, or def when it holds none.
		internal static float floatOf(java.util.Map attributes, TextAttribute key, float def)
		{
			java.lang.Number value = attributes.get(key) as java.lang.Number;
			return value == null ? def : value.floatValue();
		}
	}
}
