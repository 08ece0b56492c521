/*
 * Breaks a paragraph into lines that fit a width, one line per getBlock call, with the cursor
 * currentPosition carried between calls. Subclasses supply the state that getBlock reads. prepare
 * takes the item list, buildCharWidths fills charWidths, and applyFormattingChange applies a
 * Format to the layout and returns the hyphen width for that format. Widths are handled in points
 * inside the class, while getBlock takes and getWidth returns twips (one twentieth of a point).
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.format.pdf;
using net.obteren.util;

namespace net.obteren.xmlreport
{
	public abstract class ParaFormatter : java.lang.Object
	{
		/// <summary>
		/// Format and Text items in paragraph order. getBlock casts every item that is not a Format
		/// to Text.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Lnet/obteren/xmlreport/ParaFormatItems$Base;>;")]
		protected internal java.util.ArrayList items;

		/// <summary>
		/// Index in textForMeasurer of the next character to lay out. getBlock leaves it at the
		/// chosen break, so the next call starts the following line.
		/// </summary>
		protected internal int currentPosition;

		protected internal string textOriginal;

		/// <summary>
		/// getBlock indexes this text for characters, spaces and words. charWidths is indexed in
		/// parallel with it, and strlen bounds both.
		/// </summary>
		protected internal string textForMeasurer;

		protected internal int strlen;

		/// <summary>
		/// Width of each character in points, the unit getBlock compares against twips / 20.
		/// </summary>
		protected internal float[] charWidths;

		[Throws(new string[] { "java.io.IOException", "net.obteren.env.OutputLimitationException" })]
		protected internal abstract void buildCharWidths();

		[Throws(new string[] { "java.io.IOException", "net.obteren.env.OutputLimitationException" })]
		protected internal abstract float applyFormattingChange(TextBlockLayout tbl, ParaFormatItems.Format pfif);

		[Signature("(Ljava/util/ArrayList<Lnet/obteren/xmlreport/ParaFormatItems$Base;>;)V")]
		public abstract void prepare(java.util.ArrayList al);

		public virtual string getText()
		{
			return this.textOriginal;
		}

		public virtual int getPosition()
		{
			return this.currentPosition;
		}

		public virtual int getEndIndex()
		{
			return this.strlen;
		}

		/// <summary>
		/// Lays out one line starting at the cursor and returns it, moving the cursor past what
		/// fits. Spaces never trigger a break, so trailing spaces may run past the width. If
		/// noCharOk is false, the first character is always taken even when it alone is too wide.
		/// If nothing can break the line, noCharOk true returns an empty layout with the cursor
		/// restored, while false returns the overflowing run as is.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 120, 132, 134, 106, 103, 104, 103, 103, 163,
			167, 99, 99, 199, 177, 99, 121, 122, 105, 105,
			130, 118, 101, 100, 105, 204, 179, 115, 123, 162,
			137, 112, 174, 105, 103, 100, 138, 137, 165, 110,
			103, 169, 109, 119, 113, 101, 136, 113, 235, 69,
			111, 103, 143, 109, 108, 110, 104, 104, 114, 226,
			55, 235, 30, 100, 131, 104, 169, 166, 103
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TextBlockLayout getBlock(int twips, bool noCharOk, bool hyphenate)
		{
			this.buildCharWidths();
			// Example: 7200 twips gives a limit of 360 points.
			float maxWidth = twips / 20f;
			int breakPosition = this.currentPosition;
			int startPosition = this.currentPosition;
			float advance = 0f;
			TextBlockLayout layout = new TextBlockLayout();
			TextBlockLayout breakLayout = null;
			float hyphenWidth = 0f;
			int textEnd = 0;
			// itemIndex and textEnd restart at zero on every call. On a later line, the first pass
			// of the inner loop therefore skips through all items before the cursor and applies
			// the last Format among them, so the line starts in the format in effect there.
			int itemIndex = 0;
			java.util.Locale locale = java.util.Locale.getDefault();
			while (this.currentPosition < this.strlen)
			{
				ParaFormatItems.Format format = null;
				// textEnd is the end of the text covered by the Text items consumed so far. Items
				// are consumed until a Text reaches past the cursor, and the last Format met wins.
				// Example: for [Format A, Text "ab", Format B, Text "cd"], position 0 consumes A
				// and "ab" (textEnd 2), and position 2 consumes B and "cd" (textEnd 4).
				while (textEnd <= this.currentPosition && itemIndex < this.items.size())
				{
					ParaFormatItems.Base item = (ParaFormatItems.Base)this.items.get(itemIndex);
					itemIndex++;
					if (item is ParaFormatItems.Format)
					{
						format = (ParaFormatItems.Format)item;
					}
					else
					{
						textEnd += java.lang.@String.instancehelper_length(((ParaFormatItems.Text)item).getText());
					}
				}
				if (format != null)
				{
					locale = format.getLocale();
					hyphenWidth = this.applyFormattingChange(layout, format);
				}
				// The character's own width is included before testing, so a character is refused
				// if it would end past the limit.
				advance += this.charWidths[this.currentPosition];
				int ch = java.lang.String.instancehelper_charAt(this.textForMeasurer, this.currentPosition);
				if (advance > maxWidth && (noCharOk || this.currentPosition > startPosition) && !java.lang.Character.isSpaceChar((char)ch))
				{
					break;
				}
				layout.setAdvance(advance);
				layout.setCharacterCount(layout.getCharacterCount() + 1);
				this.currentPosition++;
				// A split character is kept on the current line, and the break point and a
				// snapshot of the layout are recorded just after it. assign reuses the snapshot
				// object on later split points.
				if (StringUtils.isSplitCharacter((char)ch))
				{
					breakPosition = this.currentPosition;
					if (breakLayout == null)
					{
						breakLayout = new TextBlockLayout(layout);
					}
					else
					{
						breakLayout.assign(layout);
					}
				}
			}
			// All remaining text fit, so the whole run is the line and no hyphenation is tried.
			if (this.currentPosition == this.strlen)
			{
				breakPosition = this.currentPosition;
				breakLayout = layout;
			}
			else if (hyphenate && breakLayout != null)
			{
				// Takes the space-delimited word around the character that did not fit. With no
				// earlier space, lastIndexOf gives -1 and the word starts at 0.
				int wordStart = java.lang.@String.instancehelper_lastIndexOf(this.textForMeasurer, 32, this.currentPosition) + 1;
				int wordEnd = java.lang.@String.instancehelper_indexOf(this.textForMeasurer, 32, wordStart);
				if (wordEnd == -1)
				{
					wordEnd = this.strlen;
				}
				string strHy = java.lang.@String.instancehelper_substring(this.textForMeasurer, wordStart, wordEnd);
				int[] breakOffsets = ITextHyphenator.getBreakOffsets(locale, strHy);
				// Scans the hyphenation offsets from last to first. The first one whose line fits
				// is used, and the loop stops.
				int index = breakOffsets.Length - 1;
				while (index >= 0)
				{
					int offset = breakOffsets[index];
					if (breakPosition + offset <= this.currentPosition)
					{
						// Candidate width: the advance saved at the last split point, plus the
						// hyphen, plus each character from that split point up to the hyphenation
						// point in the word.
						float width = (float)(breakLayout.getAdvance() + (double)hyphenWidth);
						for (int pos = breakPosition; pos < wordStart + offset; pos++)
						{
							width += this.charWidths[pos];
						}
						if (width <= maxWidth)
						{
							breakPosition += offset;
							breakLayout.setAdvance(width);
							breakLayout.setCharacterCount(breakLayout.getCharacterCount() + offset);
							breakLayout.setSoftHyphen(true);
							breakLayout.setHyphenAdvance((float)(breakLayout.getAdvance() + (double)hyphenWidth));
							break;
						}
					}
					index--;
				}
			}
			// No split character was seen before the overflow.
			if (breakLayout == null)
			{
				if (noCharOk)
				{
					this.currentPosition = startPosition;
					breakLayout = new TextBlockLayout();
				}
				else
				{
					breakLayout = layout;
				}
			}
			else
			{
				// Rewinds the cursor to the break, so characters laid out after it are measured
				// again on the next line.
				this.currentPosition = breakPosition;
			}
			return breakLayout;
		}

		/// <summary>
		/// Sums the widths of characters start through end - 1 and converts points to twips,
		/// truncating. Example: widths 3.5 and 4.25 give 7.75 points, which is 155 twips. An empty
		/// range returns 0 without calling buildCharWidths.
		/// </summary>
		[LineNumberTable(new byte[] { 160, 99, 100, 130, 102, 102, 102, 44, 198 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getWidth(int start, int end)
		{
			if (start == end)
			{
				return 0;
			}
			this.buildCharWidths();
			float totalWidth = 0f;
			for (int i = start; i < end; i++)
			{
				totalWidth += this.charWidths[i];
			}
			return (int)(totalWidth * 20.0);
		}

		[LineNumberTable(new byte[] { 161, 162, 104, 103, 104, 114 }), MethodImpl(MethodImplOptions.NoInlining)]
		public ParaFormatter()
		{
		}
	}
}
