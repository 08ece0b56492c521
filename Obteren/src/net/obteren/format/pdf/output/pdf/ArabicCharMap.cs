/*
 * Chooses the positional form of a letter within a string. A static table maps each base char code
 * to its isolated, end, middle and beginning codes, and CheckArabicCharPosition picks one by
 * looking only at the chars directly before and after the given position. DoesNotConnect lists
 * chars after which a letter is not given a joined form; fonts whose name contains "GE SS Text"
 * use that list the other way round for middle forms. Both tables are built in the static
 * constructor and shared by all callers.
 */
using System;
using System.Runtime.CompilerServices;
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

namespace net.obteren.format.pdf.output.pdf;

public class ArabicCharMap : java.lang.Object
{
	/// <summary>
	/// Keyed by the base char code boxed as an Integer. A -1 field means the letter has no such
	/// form, and the method then keeps the base char.
	/// </summary>
	[Signature("Ljava/util/HashMap<Ljava/lang/Integer;Lnet/obteren/format/pdf/output/pdf/ArabicCharMapEntry;>;")]
	public static HashMap ArabicHashMap;

	/// <summary>
	/// Chars after which the next letter is treated as unjoined. Lookup uses Character equality, so
	/// any char not in the list counts as joining.
	/// </summary>
	[Signature("Ljava/util/List<Ljava/lang/Character;>;")]
	public static List DoesNotConnect;

	/// <summary>
	/// Start of text or a space before, with any char after, selects the beginning form. Chars on
	/// both sides with no space after select middle. A char before with end of text or a space
	/// after selects end. Example: for a three-char string of code 1576 letters and a font without
	/// "GE SS Text", positions 0, 1 and 2 give 65169, 65170 and 65168.
	/// </summary>
	[Modifiers(Modifiers.Static)]
	[LineNumberTable(new byte[]
	{
		159, 120, 162, 98, 98, 130,
		132, 138, 139, 170, 139,
		125, 159, 2, 167, 236,
		70, 127, 0, 159, 16,
		191, 2, 167, 159, 16,
		191, 2, 231, 69, 142,
		159, 16, 190, 130, 131,
		194
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static char CheckArabicCharPosition(char ch, int pos, String text, String fontName)
	{
		// Zero stands for "no neighbour" at either edge of the text.
		int previousChar = 0, nextChar = 0, returnChar = 0;
		if (pos > 0)
		{
			previousChar = java.lang.String.instancehelper_charAt(text, pos - 1);
		}

		if (pos < java.lang.String.instancehelper_length(text) - 1)
		{
			nextChar = java.lang.String.instancehelper_charAt(text, pos + 1);
		}

		// A space (32) before counts like the start of text. nextChar only has to be nonzero, so a
		// letter followed by a space still takes the beginning form.
		if ((previousChar == 0 || previousChar == 32) && nextChar != 0)
		{
			if (((ArabicCharMapEntry)ArabicHashMap.get(Integer.valueOf(ch))).beginning != -1)
				returnChar = ((ArabicCharMapEntry)ArabicHashMap.get(Integer.valueOf(ch))).beginning;
			else
				returnChar = ch;
		}
		else if (previousChar != 0 && nextChar != 0 && nextChar != 32)
		{
			// For fonts whose name contains "GE SS Text", the middle form is used only when the
			// previous char is in DoesNotConnect; for every other font, only when it is not.
			if (java.lang.String.instancehelper_contains(fontName, CharSequence.Cast("GE SS Text")))
			{
				if (((ArabicCharMapEntry)ArabicHashMap.get(Integer.valueOf(ch))).middle != -1 && DoesNotConnect.contains(Character.valueOf((char)previousChar)))
					returnChar = ((ArabicCharMapEntry)ArabicHashMap.get(Integer.valueOf(ch))).middle;
				else
					returnChar = ch;
			}
			else if (((ArabicCharMapEntry)ArabicHashMap.get(Integer.valueOf(ch))).middle != -1 && !DoesNotConnect.contains(Character.valueOf((char)previousChar)))
				returnChar = ((ArabicCharMapEntry)ArabicHashMap.get(Integer.valueOf(ch))).middle;
			else
				returnChar = ch;
		}
		else if (previousChar != 0 && (nextChar == 0 || nextChar == 32))
		{
			// A letter after a non-joining char keeps its base code instead of taking the end
			// form, as would a letter whose end field is -1.
			if (((ArabicCharMapEntry)ArabicHashMap.get(Integer.valueOf(ch))).end != -1 && !DoesNotConnect.contains(Character.valueOf((char)previousChar)))
				returnChar = ((ArabicCharMapEntry)ArabicHashMap.get(Integer.valueOf(ch))).end;
			else
				returnChar = ch;
		}

		// returnChar stays 0 when no branch ran, for example with a single-char string, so the
		// input char is returned.
		if (returnChar == 0)
			return ch;
		else
			return (char)returnChar;
	}

	[LineNumberTable(new byte[]
	{
		159, 162, 138, 223, 160, 207,
		159, 7, 159, 15, 159, 15, 159, 15,
		159, 15, 159, 15, 159, 15, 159, 7,
		159, 7, 159, 7, 159, 7, 159, 15,
		159, 15, 159, 15, 159, 15, 159, 15,
		159, 15, 159, 15, 159, 15, 159, 15,
		159, 15, 159, 15, 159, 15, 159, 15,
		159, 15, 159, 15, 159, 7, 159, 15,
		159, 7, 159, 7, 127, 7
	})]
	static ArabicCharMap()
	{
		// Entries take isolated, end, middle and beginning codes in constructor order. Letters
		// with -1 for middle and beginning, such as key 1575, get only a distinct end form.
		ArabicHashMap = new HashMap();
		// Arrays.asList gives a fixed-size list, so DoesNotConnect cannot grow at run time.
		DoesNotConnect = Arrays.asList(new Character[]
		{
			Character.valueOf('ا'),
			Character.valueOf('ﺍ'),
			Character.valueOf('ﺎ'),
			Character.valueOf('د'),
			Character.valueOf('ﺪ'),
			Character.valueOf('ذ'),
			Character.valueOf('ﺬ'),
			Character.valueOf('ﺫ'),
			Character.valueOf('ر'),
			Character.valueOf('ﺮ'),
			Character.valueOf('ﺭ'),
			Character.valueOf('ز'),
			Character.valueOf('ﺯ'),
			Character.valueOf('ﺰ'),
			Character.valueOf('و'),
			Character.valueOf('ﻮ'),
			Character.valueOf('ﺁ'),
			Character.valueOf('ﺂ'),
			Character.valueOf('آ'),
			Character.valueOf('ﻭ'),
			Character.valueOf('ﺩ')
		});
		ArabicHashMap.put(Integer.valueOf(1575), new ArabicCharMapEntry(65165, 65166, -1, -1));
		ArabicHashMap.put(Integer.valueOf(1576), new ArabicCharMapEntry(65167, 65168, 65170, 65169));
		ArabicHashMap.put(Integer.valueOf(1578), new ArabicCharMapEntry(65173, 65174, 65176, 65175));
		ArabicHashMap.put(Integer.valueOf(1579), new ArabicCharMapEntry(65177, 65178, 65180, 65179));
		ArabicHashMap.put(Integer.valueOf(1580), new ArabicCharMapEntry(65181, 65182, 65184, 65183));
		ArabicHashMap.put(Integer.valueOf(1581), new ArabicCharMapEntry(65185, 65186, 65188, 65187));
		ArabicHashMap.put(Integer.valueOf(1582), new ArabicCharMapEntry(65189, 65190, 65192, 65191));
		ArabicHashMap.put(Integer.valueOf(1583), new ArabicCharMapEntry(65193, 65194, -1, -1));
		ArabicHashMap.put(Integer.valueOf(1584), new ArabicCharMapEntry(65195, 65196, -1, -1));
		ArabicHashMap.put(Integer.valueOf(1585), new ArabicCharMapEntry(65197, 65198, -1, -1));
		ArabicHashMap.put(Integer.valueOf(1586), new ArabicCharMapEntry(65199, 65200, -1, -1));
		ArabicHashMap.put(Integer.valueOf(1587), new ArabicCharMapEntry(65201, 65202, 65204, 65203));
		ArabicHashMap.put(Integer.valueOf(1588), new ArabicCharMapEntry(65205, 65206, 65208, 65207));
		ArabicHashMap.put(Integer.valueOf(1589), new ArabicCharMapEntry(65209, 65210, 65212, 65211));
		ArabicHashMap.put(Integer.valueOf(1590), new ArabicCharMapEntry(65213, 65214, 65216, 65215));
		ArabicHashMap.put(Integer.valueOf(1591), new ArabicCharMapEntry(65217, 65218, 65220, 65219));
		ArabicHashMap.put(Integer.valueOf(1592), new ArabicCharMapEntry(65221, 65222, 65224, 65223));
		ArabicHashMap.put(Integer.valueOf(1593), new ArabicCharMapEntry(65225, 65226, 65228, 65227));
		ArabicHashMap.put(Integer.valueOf(1594), new ArabicCharMapEntry(65229, 65230, 65232, 65231));
		ArabicHashMap.put(Integer.valueOf(1601), new ArabicCharMapEntry(65233, 65234, 65236, 65235));
		ArabicHashMap.put(Integer.valueOf(1602), new ArabicCharMapEntry(65237, 65238, 65240, 65239));
		ArabicHashMap.put(Integer.valueOf(1603), new ArabicCharMapEntry(65241, 65242, 65244, 65243));
		ArabicHashMap.put(Integer.valueOf(1604), new ArabicCharMapEntry(65245, 65246, 65248, 65247));
		ArabicHashMap.put(Integer.valueOf(1605), new ArabicCharMapEntry(65249, 65250, 65252, 65251));
		ArabicHashMap.put(Integer.valueOf(1606), new ArabicCharMapEntry(65253, 65254, 65256, 65255));
		ArabicHashMap.put(Integer.valueOf(1607), new ArabicCharMapEntry(65257, 65258, 65260, 65259));
		ArabicHashMap.put(Integer.valueOf(1608), new ArabicCharMapEntry(65261, 65262, -1, -1));
		ArabicHashMap.put(Integer.valueOf(1610), new ArabicCharMapEntry(65265, 65266, 65268, 65267));
		ArabicHashMap.put(Integer.valueOf(1570), new ArabicCharMapEntry(65153, 65154, -1, -1));
		ArabicHashMap.put(Integer.valueOf(1577), new ArabicCharMapEntry(65171, 65172, -1, -1));
		ArabicHashMap.put(Integer.valueOf(1609), new ArabicCharMapEntry(65263, 65264, -1, -1));
	}

	[LineNumberTable(18)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public ArabicCharMap()
	{
	}
}
