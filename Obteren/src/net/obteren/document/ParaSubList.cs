using System;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.document.element;
using net.obteren.document.element.word;

namespace net.obteren.document
{
	using global::System.Diagnostics;
	using global::System.ComponentModel;
	using global::System.Runtime.CompilerServices;

	using global::java.lang;
	using global::java.io;
	using global::java.util;

	using global::System.Runtime.Serialization;
	
	
	
	/// <summary>Contains all the data about a bullet or number "paragraph" (driven by lvltext@val in "word") for
	/// one level</summary>
	/// <remarks>
	/// Contains all the data about a bullet or number "paragraph" (driven by lvltext@val in "word") for
	/// one level. May also be driven by a PowerPoint buNone tag. Only the local specifically changed
	/// style is held - no merger from the paragraph style is done (otherwise places that don't override
	/// the value get the para - not autonumber definition).
	/// </remarks>
	[global::System.Serializable]
	public partial class ParaSubList
		: java.lang.Object, net.obteren.document.IPropParent, java.io.Serializable.__Interface, ISerializable
	{
		/// <summary>
		/// Values a suffix property may hold: a tab, a space, or nothing after the number or bullet
		/// text.
		/// </summary>
		public const int SUFFIX_TAB = 0;

		public const int SUFFIX_SPACE = 1;

		public const int SUFFIX_NOTHING = 2;

		private int templateId;

		/// <summary>
		/// Shared with other code through this public field. The copy constructor builds a fresh
		/// instance, and equals compares this field by reference.
		/// </summary>
		public net.obteren.document.element.word.NumberFormatProperty numFmt;

		/// <summary>
		/// Indices into the bullet string where a level number goes. An empty array, never null,
		/// marks a plain bullet list, so isNumbers and getBullet can read Length directly.
		/// </summary>
		private int[] numPos;

		private IntProperty startAt;

		private IntProperty lvlRestart;

		private string bullet;

		private BoolProperty legal;

		private bool used;

		private int level;

		private net.obteren.document.element.ElementParaProps paraProps;

		// The run formatting of the number or bullet text.
		private net.obteren.document.element.ElementChar chr;

		public net.obteren.document.HorzAlignProperty align;

		private IntProperty suffix;

		private string style;

		private bool powerPointList;

		private net.obteren.document.ParaList parent;

		/// <summary>
		/// Returns the live property, so changes made by the caller also change this level.
		/// </summary>
		public virtual IntProperty getSuffix()
		{
			return suffix;
		}

		/// <summary>Gets the list of custom tabs.</summary>
		/// <remarks>
		/// Gets the list of custom tabs. This may be overwritten by each paragraph - a null means there are no tabs for this
		/// paragraph, but a later paragraph could override this (not included in Paragraph tab support - if using one, it overrides
		/// all parent tabs).
		/// </remarks>
		/// <returns>the list (null if not set).</returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)242)]
		public virtual TabsProperty getTabList()
		{
			// Reads the calculated tab list, not just the tabs stored locally on this level.
			return paraProps.getCalculatedTabList(null);
		}
		
		/// <summary>Return the bullet string for this paragraph, or a bullet configuration for this level.</summary>
		/// <remarks>
		/// Return the bullet string for this paragraph, or a bullet configuration for this level. Note it can contain Unicode
		/// Symbol characters that are based in the Windows Wingdings font (for example '<80>' is part of a line interconnect string
		/// the Windows <code>Wingdings</code> font). The below described changes are made to the returned bullet string.
		/// <p>
		/// Only the number and bullet format levels should be used to get numbers and the associated formatting - not the text
		/// formatting levels (because the user will not see the number formats... so it doesn't matter if accurate but it does
		/// matter that the text flows nicely). As an example, if the user wants "1." for the 1st level and "1.1." for the next. The
		/// <code>NumPositions</code> here would accurately show that we need to put the 2nd level format at the final place, but we don't
		/// necessarily want to use the text formatting at that position so we leave it unchanged.
		/// </remarks>
		/// <returns>The bullet string for this paragraph (null if not set).</returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				159, 44, 132, 104, 103, 227, 72, 103, 144, 99, 
				99, 105, 104, 112, 110, 136, 99, 226, 57, 232, 
				75, 133, 107, 145, 104, 105, 130, 240, 40, 235, 
				90
			})]
		public virtual string getBullet(int[] levels, bool convertChars, bool rtl)
		{
			// Converted or raw text, depending on convertChars. Each character is either copied,
			// or replaced by a formatted number when its index appears in numPos.
			string text = getBullet(convertChars);
			// Not null-checked: setNumbers and both constructors always store an array here.
			int[] positions = numPos;
			StringBuilder stringBuilder = new StringBuilder();
			int index = 0;
			// Walks every character index of the bullet text, so an empty bullet yields an empty
			// result.
			while (true)
			{
				if (index >= String.instancehelper_length(text))
				{
					break;
				}
				// -1 means "no number here". Any match in positions sets number to a level value,
				// or to 0, so the character is then replaced rather than copied.
				int number = -1;
				int atLevel = -1;
				int i = 0;
				while (true)
				{
					if (i >= positions.Length)
					{
						break;
					}
					// Only the first matching entry in positions is used, so a duplicate index is
					// formatted once.
					if (index == positions[i])
					{
						// Positions are right-aligned to this level: the last entry maps to this
						// level and earlier entries to the levels above it. For example, at level
						// 2 with three positions, i = 0 maps to level 0 and i = 2 maps to level 2.
						// With only one position at level 2, i = 0 maps to level 2.
						atLevel = i + level + 1 - positions.Length;
						// A null levels array, or a mapped level outside it, still replaces the
						// character, using the number 0.
						if (levels != null && 0 <= atLevel && atLevel < levels.Length)
						{
							number = levels[atLevel];
							break;
						}
						number = 0;
						break;
					}
					i++;
				}
				if (number != -1)
				{
					// Uses the format of the level the number belongs to. A mapped level outside
					// the parent's sublist falls back to this level's own format.
					net.obteren.document.element.word.NumberFormatProperty formatAtLevel = getFormatAtLevel(atLevel, levels);
					stringBuilder.append(formatAtLevel.formatNumber(number));
					// For PowerPoint lists the whole bullet text is appended after each number,
					// and the matched character itself is not copied.
					if (powerPointList)
					{
						stringBuilder.append(text);
					}
				}
				else
				{
					stringBuilder.append(String.instancehelper_charAt(text, index));
				}
				index++;
			}
			return stringBuilder.toString();
		}
		
		/// <summary>Debug version.</summary>
		/// <remarks>Debug version.</remarks>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				161, 162, 127, 42, 112, 63, 3, 134, 127, 22, 
				127, 37, 113, 107, 108, 108, 108, 155, 255, 4, 
				60, 230, 69, 140, 140
			})]
		public override string toString()
		{
			// Throws if bullet is null, because the loop below reads its length.
			StringBuffer stringBuffer = new StringBuffer(new StringBuilder().append("subList{id:").append(templateId).append(",bul:").append(bullet).append("(").toString());
			int i = 0;
			while (true)
			{
				if (i >= String.instancehelper_length(bullet))
				{
					break;
				}
				// Each bullet character is written as "x" plus its hex code. For example, "o"
				// becomes "x6f".
				stringBuffer.append("x").append(Integer.toHexString(String.instancehelper_charAt(bullet, i)));
				i++;
			}
			// Reads align and startAt without null checks. The copy constructor copies align from
			// the source, so a source that lacks it passes the lack on here.
			stringBuffer.append("),num:").append(numFmt).append(",algn:").append(align.getValue()).append(",start:").append(startAt.getValue()).append(",").append(chr).append(",Ind:").append(getIndent()).append(",tab:").append(getTabList());
			// numPos is never null when set through the shown code; this check only guards state
			// restored by other routes, such as deserialization.
			if (numPos != null)
			{
				stringBuffer.append(",pos[");
				i = 0;
				while (true)
				{
					if (i >= numPos.Length)
					{
						break;
					}
					// The last position is written without a trailing comma. For example, {0,2}
					// prints as "pos[0,2]".
					if (i == numPos.Length - 1)
					{
						stringBuffer.append("").append(numPos[i]);
					}
					else
					{
						stringBuffer.append("").append(numPos[i]).append(",");
					}
					i++;
				}
				stringBuffer.append("]");
			}
			stringBuffer.append("}");
			return stringBuffer.toString();
		}
		
		/// <summary>Return TRUE if these are numbers, FALSE if it is a bullet list.</summary>
		/// <remarks>
		/// Return TRUE if these are numbers, FALSE if it is a bullet list. Note this means the actual character pointed to it is not
		/// significant - but rather whether takes on a numerical property, as actual bullet values do not increment from paragraph to
		/// paragraph in a list (since the value is not significant). This is distinct from special <code>isNumber</code>s.
		/// </remarks>
		/// <returns>TRUE if this is a number, FALSE if it is a bullet list (may change from paragraph to paragraph.</returns>
		[LineNumberTable((ushort)306)]
		public virtual bool isNumbers()
		{
			// Numbering is decided only by whether number positions exist, not by the bullet text
			// or the format.
			return numPos != null && numPos.Length > 0;
		}
		
		/// <summary>
		/// Copy constructor. Field defaults are assigned first and then overwritten from src, so
		/// every field ends up with src's value except parent, which is the new list passed in.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				63, 232, 159, 190, 167, 236, 71, 236, 70, 140, 
				235, 72, 108, 231, 71, 236, 71, 231, 91, 103, 
				108, 118, 114, 122, 113, 113, 113, 108, 108, 108, 
				108, 119, 119, 108, 108
			})]
		public ParaSubList(net.obteren.document.ParaList parent, net.obteren.document.ParaSubList src)
		{
			templateId = -1;
			numFmt = new net.obteren.document.element.word.NumberFormatProperty(6);
			numPos = new int[0];
			startAt = new IntProperty(0);
			lvlRestart = new IntProperty();
			legal = new BoolProperty(false);
			used = false;
			suffix = new IntProperty(0);
			powerPointList = false;
			this.parent = parent;
			templateId = src.templateId;
			// Number format, positions, flags, start and restart values are copied into new
			// objects, so later edits to the copy do not reach src.
			numFmt = new net.obteren.document.element.word.NumberFormatProperty(src.numFmt);
			numPos = new int[src.numPos.Length];
			// src.numPos must not be null: its Length is read before the copy.
			ByteCodeHelper.arraycopy_primitive_4(src.numPos, 0, numPos, 0, numPos.Length);
			legal = new BoolProperty(src.legal);
			startAt = new IntProperty(src.startAt);
			lvlRestart = new IntProperty(src.lvlRestart);
			suffix = new IntProperty(src.suffix);
			// Strings are immutable, so sharing the bullet and style references with src is
			// enough.
			bullet = src.bullet;
			used = src.used;
			level = src.level;
			// align is shared with src, not copied: an alignment property keeps its value for its
			// whole life, so sharing it is enough.
			align = src.align;
			// The paragraph and character properties are rebuilt with this object as their owner.
			paraProps = new ElementParaProps(this, src.paraProps);
			chr = new net.obteren.document.element.ElementChar(this, src.chr);
			style = src.style;
			powerPointList = src.powerPointList;
		}
		
		/// <summary>Return if another object equals this one.</summary>
		/// <remarks>Return if another object equals this one.</remarks>
		[LineNumberTable(new byte[]
			{
				161, 184, 107, 130, 135, 110, 98, 110, 98, 110, 
				130, 115, 98, 115, 98, 115, 98, 115, 130, 115, 
				98, 115, 130, 115, 130
			})]
		public override bool equals(object obj)
		{
			// Equality ignores templateId, numPos, used, suffix and powerPointList. Two levels
			// that differ only in those fields compare equal.
			if (obj == null || !(obj is net.obteren.document.ParaSubList))
			{
				return false;
			}
			net.obteren.document.ParaSubList paraSubList = (net.obteren.document.ParaSubList)obj;
			// Compared by reference: two distinct but equal number formats make the lists unequal.
			if (numFmt != paraSubList.numFmt)
			{
				return false;
			}
			if (level != paraSubList.level)
			{
				return false;
			}
			// Also compared by reference, like numFmt.
			if (align != paraSubList.align)
			{
				return false;
			}
			if (!legal.equals(paraSubList.legal))
			{
				return false;
			}
			if (!startAt.equals(paraSubList.startAt))
			{
				return false;
			}
			if (!lvlRestart.equals(paraSubList.lvlRestart))
			{
				return false;
			}
			if (!paraProps.equals(paraSubList.paraProps))
			{
				return false;
			}
			// Null-safe string comparison, since bullet and style may both be null.
			if (!compareString(bullet, paraSubList.bullet))
			{
				return false;
			}
			if (!compareString(style, paraSubList.style))
			{
				return false;
			}
			if (!chr.equals(paraSubList.chr))
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Returns the live start value. Changes made through it apply to this level.
		/// </summary>
		public virtual IntProperty getStartAt()
		{
			return startAt;
		}
		
		/// <summary>
		/// Overwrite the tab list, setting tab at input position to a particular size (just the tab at
		/// that position - any other tabs are accepted as is).
		/// </summary>
		/// <remarks>
		/// Overwrite the tab list, setting tab at input position to a particular size (just the tab at
		/// that position - any other tabs are accepted as is). You probably shouldn't use this unless
		/// you know what you are doing.
		/// </remarks>
		/// <param name="position">tab position (twips).</param>
		/// <param name="tabStop">kind of tab stop.</param>
		/// <param name="leader">type of tab line (' ' for none).</param>
		[LineNumberTable(new byte[] { 159, 30, 100, 117 })]
		public virtual void setSingleTab(int position, char tabStop, char leader)
		{
			// Replaces the whole local tab list with this one tab. position is in twips.
			paraProps.setTabList(new TabAttributes(position, tabStop, leader));
		}
		
		/// <summary>Return the bullet string for this paragraph without any changed to the bullet string.</summary>
		/// <remarks>
		/// Return the bullet string for this paragraph without any changed to the bullet string. This version assumes that Unicode Symbol
		/// characters and characters based in the Windows Wingdings font (for example '<80>' is part of a line interconnect string in
		/// the Windows <code>Wingdings</code> font). These are normally converted to match standard Unicode fonts (since the value is
		/// not coming from an RTF). However, to match the original file (for example if using this to create another file from it), then
		/// this should be used.
		/// <p>
		/// If you use a <code>NumberFormatProperty</code> to format a number using the bullet format tables, unless the user
		/// changes the values there, you should get the same bullet string (however, a bullet list never changes its text as it is
		/// non-numerical... so a number list may change its bullet but a bullet list never will).
		/// </remarks>
		/// <param name="convertChars">
		/// if set, any Unicode <i>Symbol</i> and character using the <i>Wingdings</i> font will have
		/// their characters modified to match the font of the template. If FALSE, the characters are returned unmodified.
		/// </param>
		/// <returns>The bullet string for this paragraph (null if not set).</returns>
		[LineNumberTable(new byte[]
			{
				159, 50, 66, 99, 135, 102, 112, 121, 156, 243, 
				60, 230, 70
			})]
		public virtual string getBullet(bool convertChars)
		{
			// Without conversion the stored string is returned as is, and may be null.
			if (!convertChars)
			{
				return bullet;
			}
			// A null bullet throws here when convertChars is true, because the loop reads its
			// length.
			StringBuffer stringBuffer = new StringBuffer();
			int i = 0;
			while (true)
			{
				if (i >= String.instancehelper_length(bullet))
				{
					break;
				}
				// A character is rewritten only when all four top bits of its code are set. The
				// mask keeps the low 12 bits. For example, code 0xF06F becomes 0x006F ("o"), while
				// 0x006F is copied unchanged.
				if ((String.instancehelper_charAt(bullet, i) & 61440) == 61440)
				{
					stringBuffer.append((char)(String.instancehelper_charAt(bullet, i) & 4095));
				}
				else
				{
					stringBuffer.append(String.instancehelper_charAt(bullet, i));
				}
				i++;
			}
			return stringBuffer.toString();
		}
		
		/// <summary>Get the format at the input level (if none, use this paragraph's numFmt or bullet).</summary>
		/// <remarks>Get the format at the input level (if none, use this paragraph's numFmt or bullet).</remarks>
		/// <returns>The format of the bullet or number at this level (if none, it returns the format for this level.</returns>
		[LineNumberTable(new byte[]
			{
				161, 65, 103, 103, 109, 103
			})]
		private net.obteren.document.element.word.NumberFormatProperty getFormatAtLevel(int level, int[] levels)
		{
			// The parent must be non-null here, or getting the sublist throws.
			net.obteren.document.ParaList parent = getParent();
			ArrayList sublist = parent.sublist;
			// A level outside the parent's sublist falls back to this level's own format instead
			// of throwing. This also covers a negative mapped level from getBullet.
			if (level < 0 || level >= ((List)sublist).size())
			{
				return numFmt;
			}
			// Only the number format of the other level is used. Its bullet text and positions are
			// ignored.
			return ((ParaSubList)((List)sublist).get(level)).numFmt;
		}
		
		/// <summary>Gets the parent for this sub-list - null if this list is top-level.</summary>
		/// <remarks>Gets the parent for this sub-list - null if this list is top-level.</remarks>
		public virtual net.obteren.document.ParaList getParent()
		{
			return parent;
		}
		
		/// <summary>
		/// Gets the indentation of the paragraph - may be built up from several layers - only the differences from the
		/// bracketing layers are stored.
		/// </summary>
		/// <remarks>
		/// Gets the indentation of the paragraph - may be built up from several layers - only the differences from the
		/// bracketing layers are stored.
		/// </remarks>
		/// <returns>the object with the current properties (left, right, firstLine).</returns>
		[LineNumberTable((ushort)222)]
		public virtual IndentProperty getIndent()
		{
			// Returns the calculated indent, which may combine values from several layers.
			return paraProps.getCalculatedIndent();
		}
		
		/// <param name="a">first string</param>
		/// <param name="b">second string</param>
		/// <returns>TRUE if same.</returns>
		[LineNumberTable(new byte[]
			{
				161, 218, 102, 98, 102, 98
			})]
		private static bool compareString(string a, string b)
		{
			// Treats two nulls as equal and a single null as unequal, avoiding a call on a null
			// string.
			if (a == null && b == null)
			{
				return true;
			}
			if (a == null || b == null)
			{
				return false;
			}
			return String.instancehelper_equals(a, b);
		}

		/// <summary>
		/// New level with defaults: bullet "o", left alignment, no number positions (so a bullet
		/// list), start 0, and a single left tab at 720 twips with no leader.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				48, 232, 13, 167, 236, 71, 236, 70, 140, 235, 
				72, 108, 231, 71, 236, 71, 231, 76, 103, 108, 
				103, 103, 109, 109, 135, 107, 108, 113
			})]
		public ParaSubList(net.obteren.document.ParaList parent, int level)
		{
			templateId = -1;
			numFmt = new net.obteren.document.element.word.NumberFormatProperty(6);
			numPos = new int[0];
			startAt = new IntProperty(0);
			lvlRestart = new IntProperty();
			legal = new BoolProperty(false);
			used = false;
			suffix = new IntProperty(0);
			powerPointList = false;
			this.parent = parent;
			chr = new net.obteren.document.element.ElementChar(this);
			this.level = level;
			style = null;
			align = new HorzAlignProperty('l');
			// The parent and its document header must be non-null, because they are read here to
			// decide the PowerPoint behaviour in getBullet.
			if (parent.getDocHeader().isPowerPointTemplate())
			{
				powerPointList = true;
			}
			// The default bullet is set before the paragraph properties are created; the tab is
			// then added through those properties.
			bullet = "o";
			paraProps = new ElementParaProps(this);
			// Must run after paraProps is created, because setSingleTab writes into it.
			setSingleTab(720, 'l', ' ');
		}
		
		/// <summary>Sets the ID of the template used to create this object.</summary>
		/// <remarks>Sets the ID of the template used to create this object.</remarks>
		/// <param name="listId">the ID.</param>
		public virtual void setTemplateId(int listId)
		{
			templateId = listId;
		}
		
		/// <returns>the ID of the template used to create this object.</returns>
		public virtual int getTemplateId()
		{
			return templateId;
		}
		
		/// <returns>the level of this object.</returns>
		public virtual int getLevel()
		{
			return level;
		}
		
		public virtual net.obteren.document.element.word.NumberFormatProperty getNumFmt()
		{
			return numFmt;
		}
		
		public virtual net.obteren.document.HorzAlignProperty getJustify()
		{
			return align;
		}
		
		/// <summary>
		/// The <i>isLegal</i> value defines the legal property for legal numbered lists. When this is true, any inherited
		/// values are converted to Arabic with a warning in the status dialog. It is use to ensure that no Roman or letter
		/// numbers are in the final document and is typically used with legal pleading documents.
		/// </summary>
		public virtual BoolProperty isLegal()
		{
			// Returns the live flag. The default of false is set at construction.
			return legal;
		}
		
		public virtual net.obteren.document.IntProperty getLvlRestart()
		{
			return lvlRestart;
		}
		
		/// <summary>Sets a new indentation value for each of the values that are non-null.</summary>
		/// <remarks>Sets a new indentation value for each of the values that are non-null.</remarks>
		/// <param name="left">left to set, null for unchanged.</param>
		/// <param name="right">right to set, null for unchanged.</param>
		/// <param name="firstLine">first line to set (value may be negative), null unchanged.</param>
		/// <param name="hanging">is first-line hanging indent, null unchanged.</param>
		[LineNumberTable(new byte[]
			{
				160, 120, 114
			})]
		public virtual void setIndent(java.lang.Integer left, java.lang.Integer right, java.lang.Integer firstLine, java.lang.Integer hanging)
		{
			// Null arguments leave the matching indent value unchanged.
			paraProps.setIndent(left, right, firstLine, hanging);
		}
		
		/// <summary>Return TRUE if tabs are defined for this (or previous) list (a list shows the character and format things).</summary>
		/// <remarks>Return TRUE if tabs are defined for this (or previous) list (a list shows the character and format things).</remarks>
		/// <returns>TRUE if there are any custom tabs.</returns>
		[LineNumberTable((ushort)246)]
		public virtual bool hasTabs()
		{
			// Calculates the tab list twice. A null list and an empty list both count as having no
			// tabs.
			return paraProps.getCalculatedTabList(null) != null && paraProps.getCalculatedTabList(null).getNumTabs() > 0;
		}
		
		public virtual net.obteren.document.element.ElementChar getChar()
		{
			return chr;
		}
		
		public virtual net.obteren.document.element.ElementParaProps getParaProps()
		{
			return paraProps;
		}
		
		/// <returns>the Word style number if any.</returns>
		public virtual string getStyleOrDefault()
		{
			// Returns the stored style as is. It is null unless set, despite the method's name.
			return style;
		}

		/// <returns>TRUE if sublist</returns>
		public virtual bool isSubList()
		{
			// A level is never reported as a sublist, and getSubList returns null to match.
			return false;
		}

		public virtual net.obteren.document.ParaSubList getSubList()
		{
			return null;
		}

		/// <summary>set the Word style number.</summary>
		/// <remarks>set the Word style number.</remarks>
		/// <param name="style">the style number to set (1-5) - null to use autonumber.</param>
		public virtual void setStyle(string style)
		{
			this.style = style;
		}
		
		/// <summary>set the Word bullet string.</summary>
		/// <remarks>
		/// set the Word bullet string. Note this string should only contain an actual character for
		/// 1st level bullet - next levels (2-6) should contain <80> characters in any place where the bullet symbol is to go.
		/// </remarks>
		/// <param name="text">the bullet string.</param>
		public virtual void setBullet(string text)
		{
			// Stored without copying or checking. A null here makes toString, and getBullet with
			// conversion, throw.
			bullet = text;
		}
		
		/// <summary>Sets the numbers that show up to the left of the bullet.</summary>
		/// <remarks>
		/// Sets the numbers that show up to the left of the bullet. Each array has one array for each number used by
		/// this list for that level, and the array contains numbers into the bullet (or number) at that level to show where to put
		/// it.
		/// </remarks>
		/// <param name="positions">
		/// The positions array, or null if none are to be displayed. This will be copied into the object.
		/// </param>
		[LineNumberTable(new byte[]
			{
				160, 219, 99, 108, 161, 109, 114
			})]
		public virtual void setNumbers(int[] positions)
		{
			// Null is stored as an empty array, so callers never see null and isNumbers turns
			// false.
			if (positions == null)
			{
				numPos = new int[0];
				return;
			}
			numPos = new int[positions.Length];
			// Copied, so later changes to the caller's array do not affect this level.
			ByteCodeHelper.arraycopy_primitive_4(positions, 0, numPos, 0, positions.Length);
		}
		
		/// <returns>
		/// TRUE if this is a number, FALSE if it is a bullet list (may change from paragraph to paragraph.
		/// Any array has one array for each number used by this list for that level, and the array contains
		/// numbers into the bullet (or number)
		/// at that level to show where to put it.
		/// </returns>
		public virtual int[] getNumbers()
		{
			// Returns the internal array, not a copy: writing into it changes this level's number
			// positions.
			return numPos;
		}
		
		/// <summary>Sets tabs for this paragraph (just sets tabs at this level).</summary>
		/// <remarks>Sets tabs for this paragraph (just sets tabs at this level).</remarks>
		/// <param name="tab">the tab to set.</param>
		[LineNumberTable(new byte[]
			{
				161, 87, 110
			})]
		public virtual void setSingleTab(TabAttributes tab)
		{
			paraProps.setTabList(tab);
		}
		
		/// <param name="inUse">TRUE if this is in list for the specific paragraph</param>
		public virtual void setUsed(bool inUse)
		{
			used = inUse;
		}
		
		/// <returns>TRUE if this is in list for the specific paragraph</returns>
		public virtual bool isUsed()
		{
			return used;
		}

		[LineNumberTable((ushort)490)]
		public virtual DocHeader getDocHeader()
		{
			// Always delegates to the parent, which must be set.
			return parent.getDocHeader();
		}

		/// <summary>
		/// A list level has no paragraph, table, row or cell of its own, so these owner lookups
		/// return null.
		/// </summary>
		public virtual net.obteren.document.element.ElementPara getPara()
		{
			return null;
		}

		public virtual net.obteren.document.element.table.ElementTable getTable()
		{
			return null;
		}

		public virtual net.obteren.document.element.table.ElementRow getRow()
		{
			return null;
		}

		public virtual net.obteren.document.element.table.ElementCell getCell()
		{
			return null;
		}

		[HideFromJava]
		[global::System.Security.SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			// Serialization is delegated to the IKVM runtime, which writes the Java-style field
			// state.
			ikvm.@internal.Serialization.writeObject(this, p0);
		}

		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			GetObjectData(p0, p1);
		}

		[HideFromJava]
		protected ParaSubList(SerializationInfo p0, StreamingContext p1)
		{
			// Fields are restored by the IKVM runtime, not by the normal constructors, so their
			// defaults are not applied here.
			ikvm.@internal.Serialization.readObject(this, p0);
		}
	}
}
