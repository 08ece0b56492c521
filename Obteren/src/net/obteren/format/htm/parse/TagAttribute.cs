using System;

namespace net.obteren.format.htm.parse
{
	/// <summary>
	/// One attribute of an HtmlTag: a name, its value and whether it is a CSS property (from a
	/// style attribute, a style block or inheritance) or a plain HTML attribute.
	/// </summary>
	public class TagAttribute : java.lang.Object
	{
		/// <summary>
		/// The CSS properties a child takes from its parent when it does not set them itself.
		/// </summary>
		private static readonly java.util.Set inheritedCss;

		private readonly string name;

		private readonly string value;

		private readonly bool css;

		public TagAttribute(string name, string value, bool css)
		{
			this.name = name;
			this.value = value;
			this.css = css;
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual string getValue()
		{
			return value;
		}

		public virtual bool isCss()
		{
			return css;
		}

		/// <summary>
		/// True for a CSS property that CSS passes on to child elements (colour, font, text and
		/// list properties); plain HTML attributes are never inherited.
		/// </summary>
		public virtual bool isInherited()
		{
			return css && name != null && inheritedCss.contains(java.lang.String.instancehelper_toLowerCase(name));
		}

		public override string toString()
		{
			return new java.lang.StringBuilder().append(name).append("=").append(value).toString();
		}

		static TagAttribute()
		{
			inheritedCss = new java.util.HashSet(java.util.Arrays.asList(new string[] {
				"color", "direction", "font", "font-family", "font-size", "font-style", "font-variant", "font-weight",
				"letter-spacing", "line-height", "list-style", "list-style-type", "list-style-position", "text-align",
				"text-indent", "text-transform", "visibility", "white-space", "word-spacing" }));
		}
	}
}
