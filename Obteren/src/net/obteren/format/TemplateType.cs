/*
 * Classifies a template as one of ten fixed kinds in Java-enum style, with a static constructor
 * building each instance and the shared array that values() copies. guess first trusts a
 * recognized caller-supplied code. Otherwise it reads up to 255 leading bytes from the stream,
 * checks them against PDF and ZIP signatures and then against OLE, XML and RTF markers, and
 * defaults to HTML. The uppercase properties and the __Enum mirror expose the same instances and
 * ordinals.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.nio.charset;
using net.obteren.util;

namespace net.obteren.format
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lnet/obteren/format/TemplateType;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class TemplateType : java.lang.Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)] internal static TemplateType docm;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TemplateType docx;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TemplateType html;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TemplateType officeMl;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TemplateType pdf;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TemplateType pptm;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TemplateType pptx;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TemplateType unknown;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TemplateType xlsm;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static TemplateType xlsx;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static TemplateType[] allValues;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureInitialized()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 187, 191, 23, 134, 134, 134, 134, 134, 134,
			134, 108, 127, 7, 99, 134, 127, 5, 131, 134,
			150, 127, 0, 127, 37, 109, 108, 166
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new[]
		{
			"java.io.IOException"
		})]
		public static TemplateType guess(int providedType, InputStream stream)
		{
			// Known provided codes return at once without reading the stream. Any other code,
			// including 0, falls through to content sniffing.
			switch (providedType)
			{
				case 8:
					return docx;
				case 9:
					return xlsx;
				case 10:
					return pptx;
				case 12:
					return docm;
				case 11:
					return xlsm;
				case 13:
					return pptm;
				case 3:
					return html;
			}

			byte[] header = StreamUtils.readSomeBytes(stream, 255);
			// PDF is tested first, so it wins over every later check. The four signature bytes
			// must sit at offset 0.
			int isPdf = ((header.Length > 4) && (header[0] == 37) && (header[1] == 80) && (header[2] == 68) && (header[3] == 70))
				? 1
				: 0;
			if (isPdf != 0)
			{
				return pdf;
			}

			// A ZIP signature maps to the generic officeMl kind, since the header alone is not
			// used here to tell docx, xlsx and pptx apart.
			int isZip = ((header.Length > 4) && (header[0] == 80) && (header[1] == 75) && (header[2] == 0x03) &&
			       (header[3] == 0x04))
				? 1
				: 0;
			if (isZip != 0)
			{
				return officeMl;
			}

			// Decoding as US-ASCII, then trimming and lowercasing, lets the XML and RTF tests
			// ignore leading whitespace and letter case. For example, "  <?XML" still matches.
			string text = java.lang.String.instancehelper_toLowerCase(java.lang.String.instancehelper_trim(java.lang.String.newhelper(header, StandardCharsets.US_ASCII)));
			// OLE is judged on the raw bytes rather than the decoded text, and needs at least
			// three bytes of header.
			int isOle = ((header.Length > 2) && (header[0] == 0xD0) && (header[1] == 0xCF)) ? 1 : 0;
			CharSequence xmlTag = "<?xml";
			CharSequence htmlTag = "<htm";
			// An XML declaration counts as non-HTML only when no "<htm" appears in the same
			// header. So an XHTML page starting "<?xml ...><html>" still reaches the HTML default.
			int isXml = (java.lang.String.instancehelper_contains(text, xmlTag) && !java.lang.String.instancehelper_contains(text, htmlTag))
				? 1
				: 0;
			int isRtf = java.lang.String.instancehelper_startsWith(text, "{\\rtf") ? 1 : 0;
			// OLE, plain XML and RTF inputs are all reported as unknown rather than being narrowed
			// further.
			if ((isOle != 0) || (isXml != 0) || (isRtf != 0))
			{
				return unknown;
			}

			// Anything unmatched, including an empty header, is treated as HTML.
			return html;
		}

		/// <summary>
		/// Only the static constructor creates instances, each with its enum name and ordinal.
		/// </summary>
		[LineNumberTable(24)]
		[Signature("()V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TemplateType(string name, int ordinal) : base(name, ordinal)
		{
			GC.KeepAlive(this);
		}

		[LineNumberTable(24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TemplateType[] values()
		{
			// Cloning keeps the shared allValues array unchanged by callers.
			return (TemplateType[]) allValues.Clone();
		}

		[LineNumberTable(24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TemplateType valueOf(string name)
		{
			// Looks up by the uppercase constant name such as "DOCX". A name like "docx" matches
			// no constant, and java.lang.Enum.valueOf throws IllegalArgumentException for an
			// unmatched name.
			return (TemplateType) java.lang.Enum.valueOf(ClassLiteral<TemplateType>.Value, name);
		}
		
		[LineNumberTable(new byte[] { 159, 167, 112, 112, 112, 112, 112, 112, 112, 112, 112, 241, 54 })]
		static TemplateType()
		{
			// Ordinals follow alphabetical name order. They must stay equal to the matching __Enum
			// values and to each instance's position in allValues.
			docm = new TemplateType("DOCM", 0);
			docx = new TemplateType("DOCX", 1);
			html = new TemplateType("HTML", 2);
			officeMl = new TemplateType("OFFICEML", 3);
			pdf = new TemplateType("PDF", 4);
			pptm = new TemplateType("PPTM", 5);
			pptx = new TemplateType("PPTX", 6);
			unknown = new TemplateType("UNKNOWN", 7);
			xlsm = new TemplateType("XLSM", 8);
			xlsx = new TemplateType("XLSX", 9);
			allValues = new[]
			{
				docm,
				docx,
				html,
				officeMl,
				pdf,
				pptm,
				pptx,
				unknown,
				xlsm,
				xlsx
			};
		}

		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			DOCM = 0,
			DOCX = 1,
			HTML = 2,
			OFFICEML = 3,
			PDF = 4,
			PPTM = 5,
			PPTX = 6,
			UNKNOWN = 7,
			XLSM = 8,
			XLSX = 9
		}

		/// <summary>
		/// The uppercase properties return the same instances as the lowercase fields, under the
		/// constant names.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TemplateType DOCM
		{
			[HideFromJava]
			get
			{
				return docm;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TemplateType DOCX
		{
			[HideFromJava]
			get
			{
				return docx;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TemplateType HTML
		{
			[HideFromJava]
			get
			{
				return html;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TemplateType OFFICEML
		{
			[HideFromJava]
			get
			{
				return officeMl;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TemplateType PDF
		{
			[HideFromJava]
			get
			{
				return pdf;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TemplateType PPTM
		{
			[HideFromJava]
			get
			{
				return pptm;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TemplateType PPTX
		{
			[HideFromJava]
			get
			{
				return pptx;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TemplateType UNKNOWN
		{
			[HideFromJava]
			get
			{
				return unknown;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TemplateType XLSM
		{
			[HideFromJava]
			get
			{
				return xlsm;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static TemplateType XLSX
		{
			[HideFromJava]
			get
			{
				return xlsx;
			}
		}
	}
}
