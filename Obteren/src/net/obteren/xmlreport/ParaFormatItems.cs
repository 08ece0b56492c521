/*
 * Models a paragraph as a flat, ordered list of items: Format items carry one font and style
 * setting, and Text items carry a run of characters. Both derive from Base. ParaFormatter.getBlock
 * walks such a list. It applies each Format it meets and adds each Text's length to find where the
 * next Format takes effect. Format defines value equality in equals and hashCode over all ten of
 * its fields.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.xmlreport
{
	/// <summary>
	/// Has no fields of its own. It is the outer class for Base, Format and Text.
	/// </summary>
	public class ParaFormatItems : java.lang.Object
	{
		[LineNumberTable(new byte[] { 160, 153, 104, 104 }), MethodImpl(MethodImplOptions.NoInlining)]
		public ParaFormatItems()
		{
		}

		public class Base : java.lang.Object
		{
			/// <summary>
			/// Starts false for every new item. It is protected internal, so subclasses and other
			/// code in the assembly can read or change it.
			/// </summary>
			protected internal bool placedInDocument;

			[LineNumberTable(new byte[] { 159, 167, 104, 103 }), MethodImpl(MethodImplOptions.NoInlining)]
			public Base()
			{
				this.placedInDocument = false;
			}
		}

		public class Format : ParaFormatItems.Base
		{
			private bool bold;

			private bool italic;

			private bool smallCaps;

			private bool allCaps;

			private int scaling;

			private int spacing;

			private string fontName;

			private int fontSize;

			private int fontType;

			/// <summary>
			/// Never null once constructed, because the constructor substitutes the default locale.
			/// </summary>
			private java.util.Locale locale;

			public virtual java.util.Locale getLocale()
			{
				return this.locale;
			}

			public virtual bool isAllCaps()
			{
				return this.allCaps;
			}

			public virtual string getFontName()
			{
				return this.fontName;
			}

			public virtual bool isSmallCaps()
			{
				return this.smallCaps;
			}

			public virtual int getFontSize()
			{
				return this.fontSize;
			}

			public virtual bool isBold()
			{
				return this.bold;
			}

			public virtual bool isItalic()
			{
				return this.italic;
			}

			public virtual int getFontType()
			{
				return this.fontType;
			}

			public virtual int getScaling()
			{
				return this.scaling;
			}

			public virtual int getSpacing()
			{
				return this.spacing;
			}

			[LineNumberTable(new byte[]
			{
				159, 129, 137, 105, 103, 103, 103, 103, 104, 104,
				104, 104, 104, 115
			}), MethodImpl(MethodImplOptions.NoInlining)]
			public Format(bool bold, bool italic, bool smallCaps, bool allCaps, int scaling, int spacing, string fontName, int fontSize, int fontType, java.util.Locale locale)
			{
				this.bold = bold;
				this.italic = italic;
				this.smallCaps = smallCaps;
				this.allCaps = allCaps;
				this.scaling = scaling;
				this.spacing = spacing;
				this.fontName = fontName;
				this.fontSize = fontSize;
				this.fontType = fontType;
				// A null locale becomes the JVM default here, so getLocale never returns null.
				// getBlock hands that value straight to the hyphenator.
				this.locale = ((locale == null) ? java.util.Locale.getDefault() : locale);
			}

			[LineNumberTable(new byte[]
			{
				99, 102, 147, 135, 112, 112, 112, 112, 112, 112,
				112, 112, 127, 8, 159, 8
			}), MethodImpl(MethodImplOptions.NoInlining)]
			public override bool equals(object o)
			{
				if (this == o)
				{
					return true;
				}
				// Compares exact runtime types rather than using an is-check, so an instance of a
				// Format subclass is never equal to a plain Format, even when every field matches.
				if (o == null || base.GetType() != o.GetType())
				{
					return false;
				}
				ParaFormatItems.Format format = (ParaFormatItems.Format)o;
				if (this.bold != format.bold)
				{
					return false;
				}
				if (this.italic != format.italic)
				{
					return false;
				}
				if (this.smallCaps != format.smallCaps)
				{
					return false;
				}
				if (this.allCaps != format.allCaps)
				{
					return false;
				}
				if (this.scaling != format.scaling)
				{
					return false;
				}
				if (this.spacing != format.spacing)
				{
					return false;
				}
				if (this.fontSize != format.fontSize)
				{
					return false;
				}
				if (this.fontType != format.fontType)
				{
					return false;
				}
				// fontName may be null, and two null names count as equal. The same pattern is
				// used for locale below.
				if (this.fontName != null)
				{
					if (!java.lang.@String.instancehelper_equals(this.fontName, format.fontName))
					{
						return false;
					}
				}
				else if (format.fontName != null)
				{
					return false;
				}
				if (this.locale != null)
				{
					if (!this.locale.equals(format.locale))
					{
						return false;
					}
				}
				else if (format.locale != null)
				{
					return false;
				}
				return true;
			}

			[LineNumberTable(new byte[]
			{
				120, 109, 114, 114, 114, 108, 108, 124, 108, 108,
				124
			}), MethodImpl(MethodImplOptions.NoInlining)]
			public override int hashCode()
			{
				// Folds the same fields that equals compares, with multiplier 31 and booleans as 1
				// or 0, so equal Formats get equal hashes. Example: bold true with three false
				// flags gives 1, then 31, then 961, then 29791 before the ints are added. Large
				// values wrap around in int arithmetic.
				int result = (!this.bold) ? 0 : 1;
				result = 31 * result + ((!this.italic) ? 0 : 1);
				result = 31 * result + ((!this.smallCaps) ? 0 : 1);
				result = 31 * result + ((!this.allCaps) ? 0 : 1);
				result = 31 * result + this.scaling;
				result = 31 * result + this.spacing;
				result = 31 * result + ((this.fontName == null) ? 0 : java.lang.@String.instancehelper_hashCode(this.fontName));
				result = 31 * result + this.fontSize;
				result = 31 * result + this.fontType;
				return 31 * result + ((this.locale == null) ? 0 : this.locale.hashCode());
			}
		}

		public class Text : ParaFormatItems.Base
		{
			/// <summary>
			/// getBlock reads the length of this text to find where the next item starts, so it
			/// must not be null in a list passed to the formatter.
			/// </summary>
			private string text;

			public virtual string getText()
			{
				return this.text;
			}

			[LineNumberTable(new byte[] { 160, 73, 104, 103 }), MethodImpl(MethodImplOptions.NoInlining)]
			public Text(string text)
			{
				this.text = text;
			}
		}
	}
}
