/*
 * Holds the attributes of one font entry in a document's font table. These are its number, name,
 * alternate name, charset and the codepage derived from it, pitch, family and panose string. It
 * also records which style variants are in use, plus embedded-font details for regular, bold,
 * italic and bold-italic. Callers fill it through setters: setCharset also derives the codepage,
 * getName falls back to a family-based default, and getRtfFamily turns the family into an RTF
 * family keyword. Equality and hashing use charset, pitch, family, codepage, name and altName,
 * while compareTo sorts by name, then codepage, then number.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Runtime;
using IKVM.Attributes;
namespace net.obteren.document
{
	[Implements(new string[] { "java.io.Serializable", "java.lang.Comparable" }), Serializable]
	public class FontAttributes : java.lang.Object, java.io.Serializable.__Interface, java.lang.Comparable, ISerializable
	{
		// Family codes: getRtfFamily maps 1 to 7 onto keywords, while FAMILY_AUTO, the default
		// constructor's family, takes the default branch there and in getName.
		public const int FAMILY_BIDI = 1;
		public const int FAMILY_DECORATIVE = 2;
		public const int FAMILY_MONOSPACE = 3;
		public const int FAMILY_SWISS_SANSERIF = 4;
		public const int FAMILY_SCRIPT = 5;
		public const int FAMILY_ROMAN_SERIF = 6;
		public const int FAMILY_SYMBOL = 7;
		public const int FAMILY_AUTO = 8;
		// Pitch codes are stored as given by setPitch; nothing in this class checks their range.
		public const int PITCH_DEFAULT = 0;
		public const int PITCH_FIXED = 1;
		public const int PITCH_VARIABLE = 2;
		private int charset;
		private int pitch;
		private int family;
		private string panose;
		private string name;
		private string altName;
		private int num;
		private int codepage;
		// Flags recording which style variants of this font occur; mergeUsed combines the bold,
		// italic and both flags from another entry.
		private bool used;
		private bool boldUsed;
		private bool italicUsed;
		private bool bothUsed;
		// Each embedded-details field is paired with a separate boolean; only the booleans drive
		// the isXxxEmbedded methods and isFontEmbedded, so details and flag are set independently.
		private EmbeddedFont regularEmbedded;
		private bool regularIsEmbedded;
		private EmbeddedFont boldEmbedded;
		private bool boldIsEmbedded;
		private EmbeddedFont italicsEmbedded;
		private bool italicsIsEmbedded;
		private EmbeddedFont boldItalicsEmbedded;
		private bool boldItalicsIsEmbedded;
		[LineNumberTable(new byte[] { 161, 66, 118, 167, 159, 4, 134, 134, 134, 198 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getName()
		{
			// A null or empty name falls back by family: 6 gives Times New Roman, 4 Arial, 3
			// Courier New, 7 Symbol, and any other value Arial. For example, after the default
			// constructor (name "", family 8) this returns "Arial"; getRealName returns the raw
			// name instead.
			if (name != null && name.Length > 0)
			{
				return name;
			}
			switch (family)
			{
			case 6:
				return "Times New Roman";
			case 4:
				return "Arial";
			case 3:
				return "Courier New";
			case 7:
				return "Symbol";
			default:
				return "Arial";
			}
		}
		[LineNumberTable(new byte[] { 75, 136, 103, 103, 107, 103, 103, 127, 2, 127, 9 }), MethodImpl(MethodImplOptions.NoInlining)]
		public FontAttributes()
		{
			// Starts with charset 1 and codepage 1252; since setCharset(1) leaves the codepage
			// alone, an entry kept at charset 1 keeps whatever codepage was set last.
			this.num = 0;
			this.charset = 1;
			this.codepage = 1252;
			this.pitch = 0;
			this.family = 8;
			this.panose = this.name = this.altName = "";
			this.used = this.boldUsed = this.italicUsed = this.bothUsed = false;
		}
		[LineNumberTable(new byte[] { 161, 41, 108 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setName(string font)
		{
			// Trim throws NullReferenceException on null; the stored name is trimmed, so equals,
			// hashCode and compareTo see the trimmed form.
			this.name = font.Trim();
		}
		public virtual void setNum(int font)
		{
			this.num = font;
		}
		public virtual void setFamily(int type)
		{
			this.family = type;
		}
		[LineNumberTable(new byte[]
		{
			160, 120, 167, 159, 160, 124, 107, 133, 133, 103,
			165, 107, 133, 107, 133, 107, 133, 107, 165, 107,
			133, 107, 130, 107, 130, 107, 130, 107, 130, 107,
			130, 107, 130, 107, 162, 169
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCharset(int num)
		{
			// The charset is stored first, then the codepage is overwritten through setCodepage.
			// Charset 1 keeps the current codepage and unlisted values give 0. For example,
			// setCharset(128) sets codepage 932, while setCharset(77) sets 0.
			this.charset = num;
			switch (num)
			{
			case 0:
				this.setCodepage(1252);
				break;
			case 1:
				break;
			case 2:
				this.setCodepage(2);
				break;
			case 128:
				this.setCodepage(932);
				break;
			case 129:
				this.setCodepage(949);
				break;
			case 134:
				this.setCodepage(936);
				break;
			case 136:
				this.setCodepage(950);
				break;
			case 161:
				this.setCodepage(1253);
				break;
			case 162:
				this.setCodepage(1254);
				break;
			case 163:
				this.setCodepage(1258);
				break;
			case 177:
				this.setCodepage(1255);
				break;
			case 178:
				this.setCodepage(1256);
				break;
			case 186:
				this.setCodepage(1257);
				break;
			case 204:
				this.setCodepage(1251);
				break;
			case 222:
				this.setCodepage(874);
				break;
			case 238:
				this.setCodepage(1250);
				break;
			default:
				this.setCodepage(0);
				break;
			}
		}
		public virtual int getNum()
		{
			return this.num;
		}
		public virtual int getCharset()
		{
			return this.charset;
		}
		[LineNumberTable(new byte[]
		{
			91, 136, 108, 108, 108, 108, 108, 108, 108, 108,
			108, 108, 108, 108, 108, 108, 108, 108, 108, 108,
			108, 108
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public FontAttributes(FontAttributes src)
		{
			// Copies all twenty fields one by one, including the used flags and the embedded
			// details and flags.
			this.num = src.num;
			this.charset = src.charset;
			this.codepage = src.codepage;
			this.pitch = src.pitch;
			this.family = src.family;
			this.panose = src.panose;
			this.name = src.name;
			this.altName = src.altName;
			this.used = src.used;
			this.boldUsed = src.boldUsed;
			this.italicUsed = src.italicUsed;
			this.bothUsed = src.bothUsed;
			this.regularEmbedded = src.regularEmbedded;
			this.regularIsEmbedded = src.regularIsEmbedded;
			this.boldEmbedded = src.boldEmbedded;
			this.boldIsEmbedded = src.boldIsEmbedded;
			this.italicsEmbedded = src.italicsEmbedded;
			this.italicsIsEmbedded = src.italicsIsEmbedded;
			this.boldItalicsEmbedded = src.boldItalicsEmbedded;
			this.boldItalicsIsEmbedded = src.boldItalicsIsEmbedded;
		}
		public virtual string getAltName()
		{
			return this.altName;
		}
		[LineNumberTable(613), MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Builds "num-name;charset-codepage;pitch(family):panose"; for example num 3, name
			// Arial, charset 0, codepage 1252, pitch 2, family 4 and empty panose give
			// "3-Arial;0-1252;2(4):".
			return new StringBuilder().Append(java.lang.Integer.toString(this.num)).Append('-').Append(this.name).Append(';').Append(this.charset).Append('-').Append(this.codepage).Append(';').Append(this.pitch).Append('(').Append(this.family).Append("):").Append(this.panose).ToString();
		}
		public virtual int getFamily()
		{
			return this.family;
		}
		[LineNumberTable(new byte[]
		{
			160, 67, 102, 147, 135, 112, 112, 112, 112, 127,
			8, 159, 8
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			if (this == o)
			{
				return true;
			}
			// Requires the exact same runtime type, so a subclass instance never equals a base
			// instance. num, panose and the used and embedded fields take no part in equality.
			if (o == null || this.GetType() != o.GetType())
			{
				return false;
			}
			FontAttributes fontAttributes = (FontAttributes)o;
			if (this.charset != fontAttributes.charset)
			{
				return false;
			}
			if (this.pitch != fontAttributes.pitch)
			{
				return false;
			}
			if (this.family != fontAttributes.family)
			{
				return false;
			}
			if (this.codepage != fontAttributes.codepage)
			{
				return false;
			}
			// Null-aware comparison: two null names match, while a null and a non-null name do
			// not; altName below follows the same rule.
			if (this.name != null)
			{
				if (!this.name.Equals(fontAttributes.name))
				{
					return false;
				}
			}
			else if (fontAttributes.name != null)
			{
				return false;
			}
			if (this.altName != null)
			{
				if (!this.altName.Equals(fontAttributes.altName))
				{
					return false;
				}
			}
			else if (fontAttributes.altName != null)
			{
				return false;
			}
			return true;
		}
		[LineNumberTable(new byte[] { 160, 84, 103, 108, 108, 124, 124, 108 }), MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Combines the same six fields that equals compares, with multiplier 31 and the Java
			// string hash, so entries that are equal produce the same hash.
			int hash = this.charset;
			hash = 31 * hash + this.pitch;
			hash = 31 * hash + this.family;
			hash = 31 * hash + ((this.name != null) ? java.lang.String.instancehelper_hashCode(this.name) : 0);
			hash = 31 * hash + ((this.altName != null) ? java.lang.String.instancehelper_hashCode(this.altName) : 0);
			return 31 * hash + this.codepage;
		}
		public virtual void setCodepage(int cp)
		{
			this.codepage = cp;
		}
		public virtual bool isRegularEmbedded()
		{
			return this.regularIsEmbedded;
		}
		public virtual bool isBoldEmbedded()
		{
			return this.boldIsEmbedded;
		}
		public virtual bool isItalicsEmbedded()
		{
			return this.italicsIsEmbedded;
		}
		public virtual bool isBoldItalicsEmbedded()
		{
			return this.boldItalicsIsEmbedded;
		}
		[LineNumberTable(new byte[] { 118, 136, 103, 103, 107, 103, 103, 125, 127, 9 }), MethodImpl(MethodImplOptions.NoInlining)]
		public FontAttributes(string fontname)
		{
			// Unlike the default constructor, this one uses family 4 and sets name and altName to
			// fontname as given, untrimmed, whereas setName would trim it.
			this.num = 0;
			this.charset = 1;
			this.codepage = 1252;
			this.pitch = 0;
			this.family = 4;
			this.panose = this.name = this.altName = fontname;
			this.used = this.boldUsed = this.italicUsed = this.bothUsed = false;
		}
		public virtual int getCodepage()
		{
			return this.codepage;
		}
		public virtual void setPitch(int num)
		{
			this.pitch = num;
		}
		public virtual int getPitch()
		{
			return this.pitch;
		}
		public virtual void setPanose(string num)
		{
			this.panose = num;
		}
		public virtual string getPanose()
		{
			return this.panose;
		}
		public virtual string getRtfFamily()
		{
			// Maps the family code to RTF font-family keyword text; FAMILY_AUTO and any unknown
			// code give "modern", the same as FAMILY_MONOSPACE.
			switch (this.family)
			{
			case 1:
				return "bidi";
			case 2:
				return "decor";
			case 3:
				return "modern";
			case 4:
				return "swiss";
			case 5:
				return "script";
			case 6:
				return "roman";
			case 7:
				return "tech";
			default:
				return "modern";
			}
		}
		[LineNumberTable(new byte[] { 161, 50, 104, 103, 127, 20, 127, 21, 116, 118 }), MethodImpl(MethodImplOptions.NoInlining)]
		public static string getBaseName(string name)
		{
			// Strips one script or region suffix from a font name; for example "Arial CE" gives
			// "Arial" and "Times New Roman (Hebrew)" gives "Times New Roman". A null argument
			// throws.
			name = name.Trim();
			string text = name.ToLower();
			// Suffixes are checked on a lowercased copy, so the match ignores case, but the cut is
			// made on the trimmed original. Every suffix starts with a space, so LastIndexOf(' ')
			// finds the cut point. Only one suffix is removed: "Arial Greek CE" gives "Arial
			// Greek".
			if (text.EndsWith(" (hebrew)") || text.EndsWith(" (arabic)") || text.EndsWith(" (vietnamese)") || text.EndsWith(" (thai)") || text.EndsWith(" ce") || text.EndsWith(" baltic") || text.EndsWith(" tur") || text.EndsWith(" greek") || text.EndsWith(" cyr"))
			{
				name = name.Substring(0, name.LastIndexOf(' ')).Trim();
			}
			return name;
		}
		public virtual string getRealName()
		{
			return this.name;
		}
		public virtual void setAltName(string font)
		{
			this.altName = font;
		}
		public virtual void setUsed(bool inUse)
		{
			this.used = inUse;
		}
		public virtual bool isUsed()
		{
			return this.used;
		}
		public virtual void setBoldUsed(bool inUse)
		{
			this.boldUsed = inUse;
		}
		public virtual bool isBoldUsed()
		{
			return this.boldUsed;
		}
		public virtual void setItalicUsed(bool inUse)
		{
			this.italicUsed = inUse;
		}
		public virtual bool isItalicUsed()
		{
			return this.italicUsed;
		}
		public virtual void setBothUsed(bool inUse)
		{
			this.bothUsed = inUse;
		}
		public virtual bool isBothUsed()
		{
			return this.bothUsed;
		}
		public virtual void setRegularEmbeddedDetails(EmbeddedFont embeddedDetails)
		{
			this.regularEmbedded = embeddedDetails;
		}
		public virtual EmbeddedFont getRegularEmbeddedDetails()
		{
			return this.regularEmbedded;
		}
		public virtual void setRegularEmbedded(bool embedded)
		{
			this.regularIsEmbedded = embedded;
		}
		public virtual void setBoldEmbeddedDetails(EmbeddedFont embeddedDetails)
		{
			this.boldEmbedded = embeddedDetails;
		}
		public virtual EmbeddedFont getBoldEmbeddedDetails()
		{
			return this.boldEmbedded;
		}
		public virtual void setBoldEmbedded(bool embedded)
		{
			this.boldIsEmbedded = embedded;
		}
		public virtual void setItalicsEmbeddedDetails(EmbeddedFont embeddedDetails)
		{
			this.italicsEmbedded = embeddedDetails;
		}
		public virtual EmbeddedFont getItalicsEmbeddedDetails()
		{
			return this.italicsEmbedded;
		}
		public virtual void setItalicsEmbedded(bool embedded)
		{
			this.italicsIsEmbedded = embedded;
		}
		public virtual void setBoldItalicsEmbeddedDetails(EmbeddedFont embeddedDetails)
		{
			this.boldItalicsEmbedded = embeddedDetails;
		}
		public virtual EmbeddedFont getBoldItalicsEmbeddedDetails()
		{
			return this.boldItalicsEmbedded;
		}
		public virtual void setBoldItalicsEmbedded(bool embedded)
		{
			this.boldItalicsIsEmbedded = embedded;
		}
		[LineNumberTable(603), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isFontEmbedded()
		{
			// True when any of the four style flags is set, whether or not matching details were
			// stored.
			return this.isRegularEmbedded() || this.isBoldEmbedded() || this.isItalicsEmbedded() || this.isBoldItalicsEmbedded();
		}
		[LineNumberTable(new byte[]
		{
			161, 252, 104, 103, 104, 103, 104, 103, 112, 103
		})]
		public virtual void mergeUsed(FontAttributes fnt)
		{
			// Only ever sets flags to true and never clears them; the plain used flag is not
			// merged.
			if (fnt.bothUsed)
			{
				this.bothUsed = true;
			}
			if (fnt.boldUsed)
			{
				this.boldUsed = true;
			}
			if (fnt.italicUsed)
			{
				this.italicUsed = true;
			}
			// bothUsed is also derived here: if this entry had bold and fnt brings italic, both
			// becomes true even when neither entry had bothUsed set.
			if (this.boldUsed && this.italicUsed)
			{
				this.bothUsed = true;
			}
		}
		[LineNumberTable(new byte[]
		{
			162, 8, 103, 114, 99, 98, 110, 99, 98
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compareTo(object src)
		{
			// The cast throws InvalidCastException for any other type. CompareOrdinal puts a null
			// name before any string; ties fall to codepage and then number, so "Arial"/1252/2
			// against "Arial"/1252/5 returns -3.
			FontAttributes fontAttributes = (FontAttributes)src;
			int result = string.CompareOrdinal(this.name, fontAttributes.name);
			if (result != 0)
			{
				return result;
			}
			result = this.codepage - fontAttributes.codepage;
			if (result != 0)
			{
				return result;
			}
			return this.num - fontAttributes.num;
		}
		[HideFromJava]
		public static implicit operator java.io.Serializable(FontAttributes value)
		{
			// Lets the font be passed wherever a java.io.Serializable is expected.
			return java.io.Serializable.Cast(value);
		}
		int IComparable.CompareTo(object o)
		{
			// Forwards to compareTo, so .NET sorting uses the same name, codepage, number order.
			return this.compareTo(o);
		}
		[System.Security.SecurityCritical, HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the fields through IKVM's Java-style serialization helper; the protected
			// constructor below reads them back the same way.
			ikvm.@internal.Serialization.writeObject(this, info);
		}
		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			// Forwards to the virtual method so that subclasses can override what gets serialized.
			this.GetObjectData(p0, p1);
		}
		[HideFromJava]
		protected FontAttributes(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
