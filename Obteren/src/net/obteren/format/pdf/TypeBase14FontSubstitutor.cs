/*
 * Maps the fourteen standard PDF base font names to substitute font names through a fixed static
 * table, and leaves any other name unchanged. The table is filled once in the static constructor
 * and afterwards only read through the static substitute method, so callers never need an
 * instance.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.net;
using java.security;
using java.util;
using net.obteren.format.pdf.output;
using net.obteren.format.pdf.output.pdf;
using net.obteren.xmlreport;
using org.xmlpull.mxp1;
using org.xmlpull.v1;
using Class = java.lang.Class;
using String = System.String;
using ser = System.Runtime.Serialization;

namespace net.obteren.format.pdf;

public class TypeBase14FontSubstitutor : java.lang.Object
{
	/// <summary>
	/// A HashMap subclass whose constructor adds all fourteen pairs, so creating it is the whole
	/// setup of the table.
	/// </summary>
	[Modifiers(Modifiers.Final)]
	[Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
	[Serializable]
	[EnclosingMethod(null, null, null)]
	[SpecialName]
	internal sealed class Base14FontNames : HashMap
	{
		[LineNumberTable(new byte[]
		{
			159, 152, 136, 113, 113, 113, 113, 113,
			113, 113, 113, 113, 113, 113, 113, 113,
			113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Base14FontNames()
		{
			this.put("Courier", "CourierNewPSMT");
			this.put("Courier-Bold", "CourierNewPS-BoldMT");
			this.put("Courier-Oblique", "CourierNewPS-ItalicMT");
			this.put("Courier-BoldOblique", "CourierNewPS-BoldItalicMT");
			this.put("Helvetica", "ArialMT");
			this.put("Helvetica-Bold", "Arial-BoldMT");
			this.put("Helvetica-Oblique", "Arial-ItalicMT");
			this.put("Helvetica-BoldOblique", "Arial-BoldItalicMT");
			this.put("Times-Roman", "TimesNewRomanPSMT");
			this.put("Times-Bold", "TimesNewRomanPS-BoldMT");
			this.put("Times-Italic", "TimesNewRomanPS-ItalicMT");
			this.put("Times-BoldItalic", "TimesNewRomanPS-BoldItalicMT");
			this.put("Symbol", "SymbolMT");
			this.put("ZapfDingbats", "ZapfDingbatsITC");
		}

		[HideFromJava]
		protected Base14FontNames(ser.SerializationInfo info, ser.StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
	[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
	private static Map fontMap;

	[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
	private static net.obteren.env.Logger log;

	[Modifiers(Modifiers.Static)]
	[LineNumberTable(new byte[]
	{
		159, 151, 111
	})]
	static TypeBase14FontSubstitutor()
	{
		log = net.obteren.env.Logger.getLogger(ClassLiteral<TypeBase14FontSubstitutor>.Value);
		fontMap = new Base14FontNames();
	}

	/// <summary>
	/// Lookup is exact and case-sensitive: "Helvetica-Bold" gives "Arial-BoldMT", while
	/// "helvetica-bold" or an unknown name is returned as passed.
	/// </summary>
	[LineNumberTable(new byte[]
	{
		159, 172, 109, 130, 113
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static String substitute(String fontName)
	{
		// The containsKey test keeps unmapped names, because get would return null for them.
		if (!fontMap.containsKey(fontName))
		{
			return fontName;
		}
		String text = (String)fontMap.get(fontName);
		return text;
	}

	[LineNumberTable(8)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public TypeBase14FontSubstitutor()
	{
	}
}
