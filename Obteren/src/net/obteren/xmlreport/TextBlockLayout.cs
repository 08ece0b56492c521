/*
 * Holds the measured metrics of a block of text: its advance and character count, the ascent,
 * descent and leading, and a soft-hyphen flag with its hyphen advance. TextFormatter.getLayout
 * returns such objects from its engine. A layout can be duplicated with the copy constructor or
 * overwritten in place with assign.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.xmlreport
{
	public class TextBlockLayout : java.lang.Object
	{
		private float advance;

		private int characterCount;

		private float ascent;

		private float descent;

		private float leading;

		private bool softHyphen;

		private float hyphenAdvance;

		public virtual float getAscent()
		{
			return this.ascent;
		}

		public virtual float getDescent()
		{
			return this.descent;
		}

		public virtual float getLeading()
		{
			return this.leading;
		}

		public virtual float getAdvance()
		{
			return this.advance;
		}

		[LineNumberTable(new byte[]
		{
			159,
			164,
			104,
			127,
			24,
			103,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextBlockLayout()
		{
			// The chained assignment sets all five float metrics to 0, so a new layout describes
			// an empty block with no characters and no soft hyphen.
			this.advance = (this.ascent = (this.descent = (this.leading = (this.hyphenAdvance = 0f))));
			this.characterCount = 0;
			this.softHyphen = false;
		}

		public virtual void setAscent(float ascent)
		{
			this.ascent = ascent;
		}

		public virtual void setDescent(float descent)
		{
			this.descent = descent;
		}

		public virtual void setLeading(float leading)
		{
			this.leading = leading;
		}

		public virtual void setAdvance(float advance)
		{
			this.advance = advance;
		}

		public virtual void setCharacterCount(int characterCount)
		{
			this.characterCount = characterCount;
		}

		public virtual int getCharacterCount()
		{
			return this.characterCount;
		}

		/// <summary>
		/// Builds an independent layout with the same seven values, so later setters on either
		/// object leave the other unchanged.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			175,
			136,
			108,
			108,
			108,
			108,
			108,
			108,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextBlockLayout(TextBlockLayout src)
		{
			this.advance = src.getAdvance();
			this.characterCount = src.getCharacterCount();
			this.ascent = src.getAscent();
			this.descent = src.getDescent();
			this.leading = src.getLeading();
			this.softHyphen = src.isSoftHyphen();
			this.hyphenAdvance = src.hyphenAdvance;
		}

		/// <summary>
		/// Overwrites this instance's seven fields from src, so every holder of this reference sees
		/// the new metrics. The copy constructor, by contrast, leaves an existing layout untouched.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			191,
			108,
			108,
			108,
			108,
			108,
			108,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void assign(TextBlockLayout src)
		{
			this.advance = src.getAdvance();
			this.characterCount = src.getCharacterCount();
			this.ascent = src.getAscent();
			this.descent = src.getDescent();
			this.leading = src.getLeading();
			this.softHyphen = src.isSoftHyphen();
			this.hyphenAdvance = src.hyphenAdvance;
		}

		public virtual void setSoftHyphen(bool softHyphen)
		{
			this.softHyphen = softHyphen;
		}

		public virtual void setHyphenAdvance(float hyphenAdvance)
		{
			this.hyphenAdvance = hyphenAdvance;
		}

		public virtual bool isSoftHyphen()
		{
			return this.softHyphen;
		}

		public virtual float getHyphenAdvance()
		{
			return this.hyphenAdvance;
		}
	}
}
