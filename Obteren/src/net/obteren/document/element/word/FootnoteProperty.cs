/*
 * Collects a section's or document's footnote settings: an ordered list of footnote ids plus
 * number format, restart mode, start number and position. It maps the restart and position codes
 * to and from their docx attribute strings, and assign merges a source into this one according to
 * a copy mode. getSeparatorId resolves ids through a DocHeader to find the separator footnote,
 * looking first here and then in the header's global footnotes. equals and hashCode cover the
 * settings but not the id list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.env;
namespace net.obteren.document.element.word
{
	[Serializable]
	public class FootnoteProperty : Property
	{
		public const int NUM_RESTART_CONTINUOUS = 0;

		public const int NUM_RESTART_EACH_PAGE = 1;

		public const int NUM_RESTART_EACH_SECT = 2;

		public const int POS_BENEATH_TEXT = 0;

		public const int POS_DOC_END = 1;

		public const int POS_PAGE_BOTTOM = 2;

		public const int POS_SECT_END = 3;

		/// <summary>
		/// Footnote ids in insertion order, resolved through DocHeader.getFootnote.
		/// </summary>
		[Signature("Ljava/util/List<Ljava/lang/Integer;>;")]
		private java.util.List footnotes;

		/// <summary>
		/// Built once in the static constructor and returned whenever numFmt is null.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static NumberFormatProperty DEFAULT_FOOTNOTE_NUMBER_FORMAT;

		/// <summary>
		/// Null means no format of its own; getNumFmt then supplies the default.
		/// </summary>
		public NumberFormatProperty numFmt;

		private IntProperty numRestart;

		private IntProperty numStart;

		private IntProperty pos;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			18,
			104,
			107,
			108,
			108,
			108
		})]
		public FootnoteProperty() : base()
		{
			// Defaults are continuous numbering, starting at 1, placed beneath the text.
			footnotes = new java.util.ArrayList();
			numRestart = new IntProperty(0);
			numStart = new IntProperty(1);
			pos = new IntProperty(0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			29,
			104,
			107,
			114,
			108,
			113,
			113,
			113
		})]
		public FootnoteProperty(FootnoteProperty src) : base()
		{
			// The copy gets its own list holding the same ids, so adding to one list does not
			// change the other; numFmt is the same object as the source's.
			footnotes = new java.util.ArrayList();
			footnotes.addAll(src.footnotes);
			numFmt = src.numFmt;
			numRestart = new IntProperty(src.numRestart);
			numStart = new IntProperty(src.numStart);
			pos = new IntProperty(src.pos);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			121,
			116,
			105,
			107,
			146,
			108,
			114,
			114,
			116
		})]
		public virtual void assign(FootnoteProperty src, int mode)
		{
			// The footnote list is replaced only when the assign mode allows it and the mode does
			// not carry COPY_NONE. numFmt is taken from the source only when the assign mode
			// allows it.
			if (calcAssignMode(isSet(), src.isSet(), mode) && (mode & COPY_NONE) == 0)
			{
				footnotes.clear();
				footnotes.addAll(src.footnotes);
			}
			if (calcAssignMode(numFmt != null, src.numFmt != null, mode))
			{
				numFmt = src.numFmt;
			}
			// Each sub-property applies the mode through its own assign.
			numRestart.assign(src.numRestart, mode);
			numStart.assign(src.numStart, mode);
			pos.assign(src.pos, mode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(253)]
		public override bool isSet()
		{
			// Any listed footnote counts as set, even when every other setting is at its default.
			return footnotes.size() > 0 || numFmt != null || numRestart.isSet() || numStart.isSet() || pos.isSet();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			43,
			127,
			1,
			109,
			110,
			105,
			98,
			127,
			6,
			109,
			110,
			105,
			98
		})]
		public virtual int getSeparatorId(DocHeader header)
		{
			// Returns the first id whose footnote has type 4, checking this list before the
			// header's global list. For example, own ids [7, 9] where only 9 has type 4 give 9
			// without looking at the globals.
			java.util.Iterator iterator = footnotes.iterator();
			while (iterator.hasNext())
			{
				java.lang.Integer integer = (java.lang.Integer)iterator.next();
				ElementFootnote footnote = header.getFootnote(integer.intValue());
				if (footnote.getFootnoteType().intValue() == 4)
				{
					return integer.intValue();
				}
			}
			iterator = header.getGlobalFootnotes().footnotes.iterator();
			while (iterator.hasNext())
			{
				java.lang.Integer integer = (java.lang.Integer)iterator.next();
				ElementFootnote footnote = header.getFootnote(integer.intValue());
				if (footnote.getFootnoteType().intValue() == 4)
				{
					return integer.intValue();
				}
			}
			// With no type-4 match anywhere it returns the first global id; an empty global list
			// makes get(0) throw IndexOutOfBoundsException.
			return ((java.lang.Integer)header.getGlobalFootnotes().footnotes.get(0)).intValue();
		}

		public virtual NumberFormatProperty getNumFmt()
		{
			NumberFormatProperty result;
			// Never returns null, because the default is set in the static constructor.
			if (numFmt == null)
			{
				result = DEFAULT_FOOTNOTE_NUMBER_FORMAT;
			}
			else
			{
				result = numFmt;
			}
			return result;
		}

		public virtual IntProperty getNumRestart()
		{
			return numRestart;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			82,
			158,
			134,
			134,
			134,
			101
		})]
		public virtual string getDocxNumRestart()
		{
			switch (numRestart.getValue())
			{
			case 0:
				return "continuous";
			case 1:
				return "eachPage";
			case 2:
				return "eachSect";
			// Any code other than 0–2 calls TRAP.trap() and is written as continuous.
			default:
				TRAP.trap();
				return "continuous";
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			99,
			109,
			110,
			109,
			110,
			109,
			110
		})]
		public virtual void setDocxNumRestart(string val)
		{
			// Matching is exact and case-sensitive; an unrecognised string leaves numRestart
			// unchanged.
			if (java.lang.String.instancehelper_equals(val, "continuous"))
			{
				numRestart.setValue(0);
				return;
			}
			if (java.lang.String.instancehelper_equals(val, "eachPage"))
			{
				numRestart.setValue(1);
				return;
			}
			if (java.lang.String.instancehelper_equals(val, "eachSect"))
			{
				numRestart.setValue(2);
				return;
			}
		}

		public virtual IntProperty getNumStart()
		{
			return numStart;
		}

		public virtual IntProperty getPos()
		{
			return pos;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			67,
			159,
			3,
			134,
			134,
			134,
			134,
			101
		})]
		public virtual string getDocxPos()
		{
			switch (pos.getValue())
			{
			case 0:
				return "beneathText";
			case 1:
				return "docEnd";
			case 2:
				return "pageBottom";
			case 3:
				return "sectEnd";
			default:
				TRAP.trap();
				return "continuous";
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			86,
			109,
			110,
			109,
			110,
			109,
			110,
			109,
			110
		})]
		public virtual void setDocxPos(string val)
		{
			// Unrecognised strings leave pos unchanged.
			if (java.lang.String.instancehelper_equals(val, "beneathText"))
			{
				pos.setValue(0);
				return;
			}
			if (java.lang.String.instancehelper_equals(val, "docEnd"))
			{
				pos.setValue(1);
				return;
			}
			if (java.lang.String.instancehelper_equals(val, "pageBottom"))
			{
				pos.setValue(2);
				return;
			}
			if (java.lang.String.instancehelper_equals(val, "sectEnd"))
			{
				pos.setValue(3);
				return;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			101,
			114
		})]
		public virtual void addFootnote(int id)
		{
			// Duplicates are not checked, so the same id can appear twice.
			footnotes.add(java.lang.Integer.valueOf(id));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(223)]
		public virtual java.util.Iterator iterator()
		{
			// Iterates the live list, so changing the list while iterating is not allowed by
			// java.util rules.
			return footnotes.iterator();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			146,
			107,
			103,
			107,
			107,
			109
		})]
		public override void reset()
		{
			// After reset getNumFmt returns the default format again.
			footnotes.clear();
			numFmt = null;
			numRestart.reset();
			numStart.reset();
			pos.reset();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			154,
			102,
			147,
			135,
			117,
			117,
			117,
			149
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
			FootnoteProperty footnoteProperty = (FootnoteProperty)o;
			bool result;
			// Footnote ids are not compared, so two properties with different id lists but the
			// same settings are equal.
			if (numFmt == null ? footnoteProperty.numFmt != null : !numFmt.equals(footnoteProperty.numFmt))
			{
				result = false;
			}
			else if (!numRestart.equals(footnoteProperty.numRestart))
			{
				result = false;
			}
			else if (!numStart.equals(footnoteProperty.numStart))
			{
				result = false;
			}
			else
			{
				if (pos.equals(footnoteProperty.pos))
				{
					return true;
				}
				result = false;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			168,
			108,
			113,
			113,
			113
		})]
		public override int hashCode()
		{
			// Uses the same four fields as equals, so equal properties get equal hashes.
			int hash = numFmt != null ? numFmt.hashCode() : 0;
			hash = 31 * hash + numRestart.hashCode();
			hash = 31 * hash + numStart.hashCode();
			return 31 * hash + pos.hashCode();
		}

		[LineNumberTable(52)]
		static FootnoteProperty()
		{
			DEFAULT_FOOTNOTE_NUMBER_FORMAT = new NumberFormatProperty(2);
		}

		[HideFromJava]
		protected FootnoteProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}
	}
}
