/*
 * Holds a trio of locales, one each for latin, bidirectional and East Asian text, as a value
 * object whose three fields are set only in constructors. Equality and hashing cover all three
 * fields, with null treated as a normal value, so instances work as map keys and in comparisons.
 * New variants come from duplicate, which overrides only the fields given non-null arguments. A
 * shared default instance is built once from the default locales. The static getOpenXmlLocale
 * formats any Locale as a hyphenated tag. Serialization is routed through the Java serialization
 * bridge.
 */
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.xmlreport;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace net.obteren.document
{
	[System.Serializable]
	[Implements(new string[] { "java.io.Serializable" })]
	public sealed class LangProperty : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Locale latin;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Locale bidi;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Locale eastAsia;

		// Assigned once in the static constructor. It is a plain public static field, not
		// readonly, so any reassignment is seen by every later reader.
		public static LangProperty DEFAULT_LOCALES;


		public Locale getLatin()
		{
			return latin;
		}

		[LineNumberTable(new byte[]
		{
			159,
			185,
			104,
			103,
			103,
			103
		})]
		public LangProperty(Locale latin, Locale bidi, Locale eastAsia)
		{
			this.latin = latin;
			this.bidi = bidi;
			this.eastAsia = eastAsia;
		}

		[LineNumberTable(new byte[]
		{
			57,
			102,
			147,
			135,
			127,
			8,
			127,
			8,
			159,
			8
		})]
		public override bool equals(object o)
		{
			if (this == o)
			{
				return true;
			}
			if (o == null || this.GetType() != o.GetType())
			{
				return false;
			}
			LangProperty other = (LangProperty)o;
			// Null-safe comparison: two nulls count as equal, while null against non-null is
			// unequal. The same pattern repeats for bidi and eastAsia.
			if (this.latin != null ? !this.latin.equals(other.latin) : other.latin != null)
			{
				return false;
			}
			if (this.bidi != null ? !this.bidi.equals(other.bidi) : other.bidi != null)
			{
				return false;
			}
			if (this.eastAsia != null ? !this.eastAsia.equals(other.eastAsia) : other.eastAsia != null)
			{
				return false;
			}
			return true;
		}

		public Locale getEastAsia()
		{
			return eastAsia;
		}

		public Locale getBidi()
		{
			return bidi;
		}

		[LineNumberTable(new byte[]
		{
			3,
			104,
			108,
			108,
			108
		})]
		public LangProperty(LangProperty src)
		{
			// Copies the references only, so the source and the copy share the same Locale
			// objects.
			latin = src.latin;
			bidi = src.bidi;
			eastAsia = src.eastAsia;
		}

		[LineNumberTable(67)]
		public LangProperty duplicate(Locale latin, Locale bidi, Locale eastAsia)
		{
			// A null argument means "keep the current value", so duplicate(null, b, null) replaces
			// only bidi. A field cannot be cleared to null this way.
			return new LangProperty((latin != null) ? latin : this.latin, (bidi != null) ? bidi : this.bidi, (eastAsia != null) ? eastAsia : this.eastAsia);
		}

		[LineNumberTable(new byte[]
		{
			42,
			103,
			107,
			110
		})]
		public static string getOpenXmlLocale(Locale locale)
		{
			// With a country, en/us becomes "en-US". Without one, a bare "de" yields "DE", because
			// the language alone is upper-cased.
			string country = locale.getCountry();
			if (country != null && java.lang.String.instancehelper_length(country) != 0)
			{
				return new java.lang.StringBuilder().append(java.lang.String.instancehelper_toLowerCase(locale.getLanguage())).append("-").append(java.lang.String.instancehelper_toUpperCase(country))
					.toString();
			}
			return java.lang.String.instancehelper_toUpperCase(locale.getLanguage());
		}

		public bool anySet()
		{
			// True as soon as at least one of the three locales is non-null.
			if (latin == null && bidi == null && eastAsia == null)
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(new byte[]
		{
			71,
			119,
			124,
			124
		})]
		public override int hashCode()
		{
			// Null fields contribute 0 and the fields are combined with multiplier 31. This
			// matches equals, so equal instances hash alike.
			int hash = (latin != null) ? latin.hashCode() : 0;
			hash = hash * 31 + ((bidi != null) ? bidi.hashCode() : 0);
			hash = hash * 31 + ((eastAsia != null) ? eastAsia.hashCode() : 0);
			return hash;
		}

		[LineNumberTable(129)]
		public override string toString()
		{
			return new java.lang.StringBuilder().append("LangProperty{latin=").append(latin).append(", bidi=")
				.append(bidi)
				.append(", eastAsia=")
				.append(eastAsia)
				.append('}')
				.toString();
		}

		[LineNumberTable(35)]
		static LangProperty()
		{
			// Shared instance built once, when the class is first used, from ObriTro's default
			// locales.
			DEFAULT_LOCALES = new LangProperty(ObriTro.getDefaultLocale(), ObriTro.getDefaultBidiLocale(), ObriTro.getDefaultAsianLocale());
		}

		[System.Security.SecurityCritical]
		[HideFromJava]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		[HideFromJava]
		protected LangProperty(SerializationInfo info, StreamingContext context)
		{
			// Deserialization constructor: the bridge fills the fields from info, the counterpart
			// of GetObjectData above.
			ikvm.@internal.Serialization.readObject(this, info);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void __clinit()
		{
		}
	}
}
