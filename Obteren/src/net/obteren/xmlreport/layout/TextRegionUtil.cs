/*
 * Splits a string into runs that share a script region and writes those runs into a document.
 * splitByRegion picks a starting region from the first strongly directional character. It then
 * cuts the text wherever a non-neutral character maps to a different region, and gives each tab or
 * line feed its own control chunk. processChunkList walks those chunks and, through a
 * ChunkOutputHandler, writes text, tab, line-end or paragraph elements, emitting a new ElementChar
 * whenever a chunk's region differs from the current charset. needsComplexScriptHandling is a
 * quick check for when this splitting is needed, and getUpdatedCharForUniformText handles text
 * treated as a single region, judged by its first character.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.util;
using net.obteren.util.enums;

namespace net.obteren.xmlreport.layout
{
	/// <summary>
	/// Holds static helpers only; the private constructor prevents instances.
	/// </summary>
	public class TextRegionUtil : java.lang.Object
	{
		/// <summary>
		/// One piece of split text: its characters, the region they were assigned, and whether it
		/// is a lone tab or line feed. Only the constructor sets these values, because the property
		/// setters are private.
		/// </summary>
		public class TextChunk : java.lang.Object
		{
			internal string textValue;

			internal int regionValue;

			internal bool controlCharValue;

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final)]
			public string text
			{
				[HideFromJava]
				get
				{
					return textValue;
				}

				[HideFromJava]
				private set
				{
					textValue = value;
				}
			}

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final)]
			public int region
			{
				[HideFromJava]
				get
				{
					return regionValue;
				}

				[HideFromJava]
				private set
				{
					regionValue = value;
				}
			}

			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final)]
			public bool isControlChar
			{
				[HideFromJava]
				get
				{
					return controlCharValue;
				}

				[HideFromJava]
				private set
				{
					controlCharValue = value;
				}
			}

			[LineNumberTable(new byte[]
			{
				159,
				128,
				130,
				104,
				103,
				103,
				103
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public TextChunk(string text, int region, bool isControlChar)
			{
				int isControlChar2 = isControlChar ? 1 : 0;
				this.textValue = text;
				this.regionValue = region;
				this.controlCharValue = (isControlChar2 != 0);
			}
		}

		/// <summary>
		/// Does the actual writing. Each call receives the current DocIterator and returns the one
		/// the next call must use, so processChunkList passes the returned iterator into every
		/// following write.
		/// </summary>
		public interface ChunkOutputHandler
		{
			[Throws(new string[]
			{
				"java.lang.Exception"
			})]
			DocIterator writeElement(Element e, DocIterator di, bool b);

			[Throws(new string[]
			{
				"java.lang.Exception"
			})]
			DocIterator writeText(string str, DocIterator di);
		}

		/// <summary>
		/// Matches an ASCII character followed later on the same line by a non-ASCII one, or the
		/// reverse, so it finds strings that mix both ranges.
		/// </summary>
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static java.util.regex.Pattern MIXED_SCRIPT_PATTERN;

		[LineNumberTable(44)]
		static TextRegionUtil()
		{
			TextRegionUtil.MIXED_SCRIPT_PATTERN = java.util.regex.Pattern.compile("[\\x00-\\x7F].*[^\\x00-\\x7F]|[^\\x00-\\x7F].*[\\x00-\\x7F]");
		}

		[LineNumberTable(new byte[]
		{
			21,
			139,
			162,
			150,
			162
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool needsComplexScriptHandling(string text)
		{
			// Null or empty text returns false. A tab or line feed alone forces true, since each
			// must become a separate element. Otherwise the result depends on whether ASCII and
			// non-ASCII characters both appear: "abc" gives false, while "a" followed by a Hebrew
			// letter gives true.
			if (text != null && text.Length != 0)
			{
				if (text.IndexOf('\n') != -1 || text.IndexOf('\t') != -1)
				{
					return true;
				}
				java.util.regex.Pattern pattern = TextRegionUtil.MIXED_SCRIPT_PATTERN;
				object obj = text;
				return pattern.matcher(java.lang.CharSequence.Cast(obj)).find();
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			160,
			66,
			139,
			162,
			200,
			136,
			196,
			130,
			135,
			229,
			60,
			230,
			70,
			132,
			226,
			69,
			105,
			194,
			103,
			103,
			178,
			100,
			116,
			180
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ElementChar getUpdatedCharForUniformText(string text, ElementChar currentChar)
		{
			// Returns null both for empty text and when no change is needed, so in either case the
			// caller keeps currentChar.
			if (text == null || text.Length == 0)
			{
				return null;
			}
			// Only the first character decides the region for the whole string. ASCII goes
			// straight to region 0 without consulting CharsetTranslate, and region 1 is folded
			// into 0 as in splitByRegion.
			int firstChar = text[0];
			int region;
			if (firstChar < 128)
			{
				region = 0;
			}
			else
			{
				region = CharsetTranslate.getRegion((char)firstChar, java.lang.Integer.valueOf(0), true, currentChar.getLocale());
				if (region == 1)
				{
					region = 0;
				}
			}
			if (currentChar.getCharset() == region)
			{
				return null;
			}
			// The change is applied to a new ElementChar built from currentChar, so setCharset is
			// not called on the caller's object. Region 2 is the only region marked right-to-left,
			// and it also copies bold and italic into their complex-script toggles so those styles
			// carry over.
			var updatedChar = new ElementChar(currentChar);
			updatedChar.setCharset(region);
			updatedChar.ltr = java.lang.Boolean.valueOf(!(region == 2));
			if (region == 2)
			{
				if (updatedChar.isBold())
				{
					updatedChar.setBoldCs(new ToggleProp(true));
				}
				if (updatedChar.isItalic())
				{
					updatedChar.setItalicCs(new ToggleProp(true));
				}
			}
			return updatedChar;
		}

		[LineNumberTable(new byte[]
		{
			160,
			179,
			190,
			191,
			0,
			102,
			109,
			101,
			114,
			105,
			179,
			113,
			115,
			147,
			133,
			142,
			104,
			108,
			151,
			105,
			116,
			180,
			172,
			144,
			101
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[Signature("(Ljava/util/List<Lnet/obteren/xmlreport/layout/TextRegionUtil$TextChunk;>;Lnet/obteren/document/DocIterator;Lnet/obteren/document/element/ElementChar;Lnet/obteren/document/element/ElementPara;Lnet/obteren/util/enums/TextModeSetting;Lnet/obteren/xmlreport/layout/TextRegionUtil$ChunkOutputHandler;)Lnet/obteren/document/DocIterator;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DocIterator processChunkList(java.util.List chunks, DocIterator docIterator, ElementChar charOn, ElementPara prevPara, TextModeSetting expandOutSetting, TextRegionUtil.ChunkOutputHandler handler)
		{
			// charOn is reassigned whenever the region changes, so a switch applies to all later
			// chunks until another region differs. The caller's own reference is left as it was.
			java.util.Iterator iterator = chunks.iterator();
			while (iterator.hasNext())
			{
				var chunk = (TextRegionUtil.TextChunk)iterator.next();
				// Under IGNORE (not expanded), tab and line-break chunks fall to the else branch and
				// are written out as text.
				bool writeAsElement = chunk.controlCharValue && expandOutSetting != TextModeSetting.IGNORE;
				if (writeAsElement)
				{
					// A control chunk holds one character. Anything other than a tab is handled as
					// a line break, which matches the only two control characters splitByRegion
					// produces.
					int controlChar = chunk.textValue[0];
					if (controlChar == 9)
					{
						docIterator = handler.writeElement(new ElementTab(), docIterator, true);
					}
					else
					{
						if (expandOutSetting == TextModeSetting.NEWLINE)
						{
							docIterator = handler.writeElement(new ElementEoln(1), docIterator, true);
						}
						else
						{
							// Outside NEWLINE mode a line break ends the paragraph and reopens
							// it with copies of the previous paragraph and character formatting,
							// so the new paragraph looks the same.
							docIterator = handler.writeElement(new ElementParaEnd(prevPara), docIterator, true);
							docIterator = handler.writeElement(prevPara.duplicate(1, 0), docIterator, true);
							docIterator = handler.writeElement(charOn.duplicate(1, 0), docIterator, true);
						}
					}
				}
				else
				{
					// A new run format is written only when the region differs from the charset in
					// effect, so consecutive chunks of one region share one ElementChar. It is
					// written with false as the handler flag, unlike the true used for structural
					// elements.
					if (chunk.regionValue != charOn.getCharset())
					{
						charOn = new ElementChar(charOn);
						charOn.setCharset(chunk.regionValue);
						charOn.ltr = java.lang.Boolean.valueOf(!(chunk.regionValue == 2));
						if (chunk.regionValue == 2)
						{
							if (charOn.isBold())
							{
								charOn.setBoldCs(new ToggleProp(true));
							}
							if (charOn.isItalic())
							{
								charOn.setItalicCs(new ToggleProp(true));
							}
						}
						docIterator = handler.writeElement(charOn, docIterator, false);
					}
					docIterator = handler.writeText(chunk.textValue, docIterator);
				}
			}
			return docIterator;
		}

		/// <summary>
		/// Uses the java.lang.Character directionality codes 12 (whitespace), 13 (other neutrals),
		/// 9 (common number separator), 7 (boundary neutral) and 10 (nonspacing mark). Characters
		/// in these classes never start a new chunk.
		/// </summary>
		private static bool isNeutral(byte directionality)
		{
			int value = (sbyte)directionality;
			return value == 12 || value == 13 || value == 9 || value == 7 || value == 10;
		}

		[LineNumberTable(new byte[]
		{
			159,
			188,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TextRegionUtil()
		{
		}

		[LineNumberTable(new byte[]
		{
			44,
			102,
			130,
			98,
			132,
			194,
			139,
			111,
			100,
			98,
			98,
			106,
			98,
			226,
			56,
			230,
			77,
			110,
			137,
			178,
			119,
			200,
			111,
			227,
			69,
			103,
			109,
			111,
			143,
			210,
			136,
			100,
			118,
			194,
			100,
			227,
			69,
			100,
			117,
			228,
			22,
			233,
			111,
			105,
			181
		})]
		[Signature("(Ljava/lang/String;ILjava/util/Locale;)Ljava/util/List<Lnet/obteren/xmlreport/layout/TextRegionUtil$TextChunk;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.util.List splitByRegion(string text, int initialRegion, java.util.Locale locale)
		{
			// Returns an empty list for empty text.
			var chunks = new java.util.ArrayList();
			int chunkStart = 0;
			int region = initialRegion;
			if (region == 1)
			{
				region = 0;
			}
			// In the first pass, the first strongly left-to-right character sets region 0, and the
			// first right-to-left or Arabic one sets region 2. If neither appears, the folded
			// initialRegion stays. This pass only chooses the starting region; the second pass
			// builds the chunks.
			int i = 0;
			while (i < text.Length)
			{
				int directionality = java.lang.Character.getDirectionality(text[i]);
				if (directionality == 0)
				{
					region = 0;
					break;
				}
				if (directionality == 1 || directionality == 2)
				{
					region = 2;
					break;
				}
				i++;
			}
			i = 0;
			while (i < text.Length)
			{
				char c = text[i];
				bool isControl = c == '\n' || c == '\t';
				// Passes the current region as context, and the boolean is false only while in
				// region 2.
				int charRegion = CharsetTranslate.getRegion(c, java.lang.Integer.valueOf(region), region != 2, locale);
				if (charRegion == 1)
				{
					charRegion = 0;
				}
				bool neutral = TextRegionUtil.isNeutral(java.lang.Character.getDirectionality(c));
				bool regionChanged = false;
				// A change is detected only when a non-neutral character maps to region 0, 2 or 3
				// and that region differs from the current one; any other result keeps the current
				// region. Neutral characters such as spaces stay in whichever chunk is open.
				if (!neutral)
				{
					bool enteredRegion0 = region != 0 && charRegion == 0;
					bool enteredRegion2 = region != 2 && charRegion == 2;
					bool enteredRegion3 = region != 3 && charRegion == 3;
					regionChanged = (enteredRegion0 || enteredRegion2 || enteredRegion3);
				}
				if (isControl || regionChanged)
				{
					// Pending text before the split point is emitted with the old region before
					// region is updated. If nothing is pending, the new region simply applies to
					// the chunk starting here.
					if (i > chunkStart)
					{
						chunks.add(new TextRegionUtil.TextChunk(text.Substring(chunkStart, i - chunkStart), region, false));
						chunkStart = i;
					}
					if (regionChanged)
					{
						region = charRegion;
					}
				}
				// Each tab or line feed becomes its own one-character control chunk, and
				// chunkStart moves past it. Example with no region change: "a\tb" gives "a", a
				// control "\t", then "b".
				if (isControl)
				{
					chunks.add(new TextRegionUtil.TextChunk(c.ToString(), region, true));
					chunkStart = i + 1;
				}
				i++;
			}
			// Emits any trailing text. If the text ends in a control character, there is nothing
			// left to emit here.
			if (chunkStart < text.Length)
			{
				chunks.add(new TextRegionUtil.TextChunk(text.Substring(chunkStart), region, false));
			}
			return chunks;
		}
	}
}
