/*
 * Holds a font choice split into four script regions, each with an explicit font name and a theme
 * font name, plus an optional integer hint. There are no setters, so changes are made by building
 * new instances through dupWithOverrides or dupUpdateFontByRegion. Region indices 0 to 3 select
 * the ascii, hAnsi, cs and eastAsia slots, in that order, in dupUpdateFontByRegion,
 * getExplicitNameByRegion and getThemeNameByRegion. equals and hashCode both cover all nine
 * fields, so instances work as hash keys, while isNil looks only at the eight name fields.
 * Java-style serialization is bridged to .NET through the IKVM serialization helpers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document
{
	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	public sealed class FontProperty : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		[LineNumberTable(new byte[]
		{
			42,
			104,
			127,
			9,
			127,
			9,
			103
		})]
		[Modifiers(Modifiers.Public)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontProperty()
		{
			// All nine fields start null, so isNil returns true for an instance built this way.
			this.eastAsia = null;
			this.cs = null;
			this.hAnsi = null;
			this.ascii = null;
			this.hAnsiTheme = null;
			this.eastAsiaTheme = null;
			this.csTheme = null;
			this.asciiTheme = null;
			this.hint = null;
		}

		[LineNumberTable(new byte[]
		{
			160,
			70,
			152,
			146,
			146,
			146,
			146
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontProperty dupUpdateFontByRegion(int region, string fontname)
		{
			// Regions 0 to 3 map to ascii, hAnsi, cs and eastAsia. Because the name goes in as an
			// explicit override, dupWithOverrides also clears that region's theme. For example,
			// region 2 with "X" gives cs = "X" and csTheme = null, with every other field kept. A
			// null fontname yields a new instance equal to this.
			if (region == 0)
			{
				return this.dupWithOverrides(fontname, null, null, null, null, null, null, null, null);
			}
			if (region == 1)
			{
				return this.dupWithOverrides(null, fontname, null, null, null, null, null, null, null);
			}
			if (region == 2)
			{
				return this.dupWithOverrides(null, null, fontname, null, null, null, null, null, null);
			}
			// Any region outside 0 to 3 returns this unchanged instead of throwing, unlike
			// getThemeNameByRegion and getExplicitNameByRegion.
			if (region != 3)
			{
				return this;
			}
			return this.dupWithOverrides(null, null, null, fontname, null, null, null, null, null);
		}

		public string getAscii()
		{
			return this.ascii;
		}

		[LineNumberTable(new byte[]
		{
			61,
			136,
			108,
			108,
			108,
			108,
			108,
			108,
			108,
			108,
			108
		})]
		[Modifiers(Modifiers.Public)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontProperty(FontProperty src)
		{
			// Copies the references of all nine fields one to one, so src must be non-null.
			this.ascii = src.ascii;
			this.cs = src.cs;
			this.eastAsia = src.eastAsia;
			this.hAnsi = src.hAnsi;
			this.asciiTheme = src.asciiTheme;
			this.csTheme = src.csTheme;
			this.eastAsiaTheme = src.eastAsiaTheme;
			this.hAnsiTheme = src.hAnsiTheme;
			this.hint = src.hint;
		}

		[LineNumberTable(new byte[]
		{
			160,
			142,
			102,
			147,
			135,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			6,
			98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(global::System.Object o)
		{
			// Identical references are equal without checking any fields.
			if (this == o)
			{
				return true;
			}
			// Requires an exact runtime type match, and since the class is sealed this rejects any
			// object that is not a FontProperty.
			if (o == null || base.GetType() != o.GetType())
			{
				return false;
			}
			FontProperty fontProperty = (FontProperty)o;
			// Each pair of fields matches when both are null or both hold equal strings, and the
			// first mismatch returns false.
			if (this.ascii != null)
			{
				if (!global::java.lang.String.instancehelper_equals(this.ascii, fontProperty.ascii))
				{
					return false;
				}
			}
			else if (fontProperty.ascii != null)
			{
				return false;
			}
			if (this.hAnsi != null)
			{
				if (!global::java.lang.String.instancehelper_equals(this.hAnsi, fontProperty.hAnsi))
				{
					return false;
				}
			}
			else if (fontProperty.hAnsi != null)
			{
				return false;
			}
			if (this.cs != null)
			{
				if (!global::java.lang.String.instancehelper_equals(this.cs, fontProperty.cs))
				{
					return false;
				}
			}
			else if (fontProperty.cs != null)
			{
				return false;
			}
			if (this.eastAsia != null)
			{
				if (!global::java.lang.String.instancehelper_equals(this.eastAsia, fontProperty.eastAsia))
				{
					return false;
				}
			}
			else if (fontProperty.eastAsia != null)
			{
				return false;
			}
			if (this.asciiTheme != null)
			{
				if (!global::java.lang.String.instancehelper_equals(this.asciiTheme, fontProperty.asciiTheme))
				{
					return false;
				}
			}
			else if (fontProperty.asciiTheme != null)
			{
				return false;
			}
			if (this.hAnsiTheme != null)
			{
				if (!global::java.lang.String.instancehelper_equals(this.hAnsiTheme, fontProperty.hAnsiTheme))
				{
					return false;
				}
			}
			else if (fontProperty.hAnsiTheme != null)
			{
				return false;
			}
			if (this.csTheme != null)
			{
				if (!global::java.lang.String.instancehelper_equals(this.csTheme, fontProperty.csTheme))
				{
					return false;
				}
			}
			else if (fontProperty.csTheme != null)
			{
				return false;
			}
			if (this.eastAsiaTheme != null)
			{
				if (!global::java.lang.String.instancehelper_equals(this.eastAsiaTheme, fontProperty.eastAsiaTheme))
				{
					return false;
				}
			}
			else if (fontProperty.eastAsiaTheme != null)
			{
				return false;
			}
			// hint is compared last with Integer.equals, so two hints match by value rather than
			// by reference.
			if (this.hint != null)
			{
				return this.hint.equals(fontProperty.hint);
			}
			return fontProperty.hint == null;
		}

		public string getAsciiTheme()
		{
			return this.asciiTheme;
		}

		public string gethAnsiTheme()
		{
			return this.hAnsiTheme;
		}

		public string getCsTheme()
		{
			return this.csTheme;
		}

		public string getEastAsiaTheme()
		{
			return this.eastAsiaTheme;
		}

		public string gethAnsi()
		{
			return this.hAnsi;
		}

		public string getCs()
		{
			return this.cs;
		}

		public string getEastAsia()
		{
			return this.eastAsia;
		}

		public global::java.lang.Integer getHint()
		{
			return this.hint;
		}

		[LineNumberTable(new byte[]
		{
			87,
			104,
			103,
			103,
			103,
			104,
			104,
			104,
			104,
			104,
			104
		})]
		[Modifiers(Modifiers.Public)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontProperty(string ascii, string hAnsi, string cs, string eastAsia, string asciiTheme, string hAnsiTheme, string csTheme, string eastAsiaTheme, global::java.lang.Integer hint)
		{
			// Arguments are stored as given, and a null means that slot is unset.
			this.ascii = ascii;
			this.hAnsi = hAnsi;
			this.cs = cs;
			this.eastAsia = eastAsia;
			this.asciiTheme = asciiTheme;
			this.hAnsiTheme = hAnsiTheme;
			this.csTheme = csTheme;
			this.eastAsiaTheme = eastAsiaTheme;
			this.hint = hint;
		}

		[LineNumberTable(164)]
		[Modifiers(Modifiers.Public)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontProperty dupWithOverrides(string ascii, string hAnsi, string cs, string eastAsia, string asciiTheme, string hAnsiTheme, string csTheme, string eastAsiaTheme, global::java.lang.Integer hint)
		{
			// Each non-null argument replaces its field, while a null argument keeps the current
			// value, so no field can be cleared this way except the theme rule below. Setting an
			// explicit name without its theme drops that theme. For example, with ascii "A" and
			// asciiTheme "T", passing ascii "B" gives ascii "B" and asciiTheme null, but passing
			// asciiTheme "U" as well keeps "U".
			return new FontProperty((ascii != null) ? ascii : this.ascii, (hAnsi != null) ? hAnsi : this.hAnsi, (cs != null) ? cs : this.cs, (eastAsia != null) ? eastAsia : this.eastAsia, (asciiTheme != null) ? asciiTheme : ((ascii != null) ? null : this.asciiTheme), (hAnsiTheme != null) ? hAnsiTheme : ((hAnsi != null) ? null : this.hAnsiTheme), (csTheme != null) ? csTheme : ((cs != null) ? null : this.csTheme), (eastAsiaTheme != null) ? eastAsiaTheme : ((eastAsia != null) ? null : this.eastAsiaTheme), (hint != null) ? hint : this.hint);
		}

		[LineNumberTable(new byte[]
		{
			160,
			125,
			152,
			135,
			135,
			135,
			167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getThemeNameByRegion(int region)
		{
			// An index outside 0 to 3 throws IndexOutOfBoundsException with "Unknown index "
			// followed by the index.
			switch (region)
			{
			case 0:
				return this.asciiTheme;
			case 1:
				return this.hAnsiTheme;
			case 2:
				return this.csTheme;
			case 3:
				return this.eastAsiaTheme;
			default:
				throw new global::java.lang.IndexOutOfBoundsException(new global::java.lang.StringBuilder().append("Unknown index ").append(region).toString());
			}
		}

		[LineNumberTable(new byte[]
		{
			160,
			105,
			152,
			135,
			135,
			135,
			167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getExplicitNameByRegion(int region)
		{
			// Uses the same index-to-slot order as getThemeNameByRegion but returns the explicit
			// name, which may be null.
			switch (region)
			{
			case 0:
				return this.ascii;
			case 1:
				return this.hAnsi;
			case 2:
				return this.cs;
			case 3:
				return this.eastAsia;
			default:
				throw new global::java.lang.IndexOutOfBoundsException(new global::java.lang.StringBuilder().append("Unknown index ").append(region).toString());
			}
		}

		[LineNumberTable(new byte[]
		{
			160,
			163,
			119,
			124,
			124,
			124,
			124,
			124,
			124,
			124,
			124
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Uses the usual 31-multiplier polynomial over the same nine fields as equals, with
			// null counting as 0, so equal instances hash alike. The int arithmetic wraps silently
			// on overflow.
			int hash = ((this.ascii == null) ? 0 : global::java.lang.String.instancehelper_hashCode(this.ascii));
			hash = 31 * hash + ((this.hAnsi == null) ? 0 : global::java.lang.String.instancehelper_hashCode(this.hAnsi));
			hash = 31 * hash + ((this.cs == null) ? 0 : global::java.lang.String.instancehelper_hashCode(this.cs));
			hash = 31 * hash + ((this.eastAsia == null) ? 0 : global::java.lang.String.instancehelper_hashCode(this.eastAsia));
			hash = 31 * hash + ((this.asciiTheme == null) ? 0 : global::java.lang.String.instancehelper_hashCode(this.asciiTheme));
			hash = 31 * hash + ((this.hAnsiTheme == null) ? 0 : global::java.lang.String.instancehelper_hashCode(this.hAnsiTheme));
			hash = 31 * hash + ((this.csTheme == null) ? 0 : global::java.lang.String.instancehelper_hashCode(this.csTheme));
			hash = 31 * hash + ((this.eastAsiaTheme == null) ? 0 : global::java.lang.String.instancehelper_hashCode(this.eastAsiaTheme));
			return 31 * hash + ((this.hint == null) ? 0 : this.hint.hashCode());
		}

		[LineNumberTable(new byte[]
		{
			51,
			104,
			127,
			9,
			127,
			9,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontProperty(string fontname)
		{
			// The one name fills all four explicit slots, while the themes and the hint stay null.
			this.eastAsia = fontname;
			this.cs = fontname;
			this.hAnsi = fontname;
			this.ascii = fontname;
			this.hAnsiTheme = null;
			this.eastAsiaTheme = null;
			this.csTheme = null;
			this.asciiTheme = null;
			this.hint = null;
		}

		[LineNumberTable(202)]
		[Modifiers(Modifiers.Public | Modifiers.Static)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FontProperty createDefaultValues()
		{
			// Puts a fixed font name in all four explicit slots with no themes and a hint of 0
			// rather than null. The result is therefore not nil, and it differs from new
			// FontProperty(name) by its hint.
			global::java.lang.Integer hint = global::java.lang.Integer.valueOf(0);
			return new FontProperty("Calibri", "Calibri", "Calibri", "Calibri", null, null, null, null, hint);
		}

		public bool isNil()
		{
			// hint is not examined, so an instance with only a hint set still counts as nil.
			return this.ascii == null && this.hAnsi == null && this.cs == null && this.eastAsia == null && this.asciiTheme == null && this.hAnsiTheme == null && this.csTheme == null && this.eastAsiaTheme == null;
		}

		[LineNumberTable(292)]
		[Modifiers(Modifiers.Public)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Name fields are wrapped in single quotes but hint is not, and null fields print as
			// null.
			return new global::java.lang.StringBuilder().append("FontProperty{ascii='").append(this.ascii).append('\'').append(", hAnsi='").append(this.hAnsi).append('\'').append(", cs='").append(this.cs).append('\'').append(", eastAsia='").append(this.eastAsia).append('\'').append(", asciiTheme='").append(this.asciiTheme).append('\'').append(", hAnsiTheme='").append(this.hAnsiTheme).append('\'').append(", csTheme='").append(this.csTheme).append('\'').append(", eastAsiaTheme='").append(this.eastAsiaTheme).append('\'').append(", hint=").append(hint).append('}').toString();
		}

		[SecurityCritical]
		[HideFromJava]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the fields through the IKVM Java-serialization bridge, and the protected
			// constructor below is the matching reader.
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		[HideFromJava]
		protected FontProperty(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}

		// Explicit font name for region 0. A null here lets dupWithOverrides keep the old value
		// and makes this slot count as empty in isNil.
		private global::System.String ascii;

		private global::System.String hAnsi;

		private global::System.String cs;

		private global::System.String eastAsia;

		// Theme font names for the four regions. dupWithOverrides clears each one when its
		// explicit name is overridden without a new theme.
		private global::System.String asciiTheme;

		private global::System.String hAnsiTheme;

		private global::System.String csTheme;

		private global::System.String eastAsiaTheme;

		// Optional hint that dupUpdateFontByRegion keeps, isNil ignores and toString prints
		// without quotes.
		private global::java.lang.Integer hint;
	}
}
