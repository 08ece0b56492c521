/*
 * Estimates a page count: document elements are fed in one at a time as a Consumer, and the total
 * is then read with getCount. Page breaks, and section breaks that force a new page, are counted
 * directly. Paragraphs and table rows are tallied and converted to pages afterwards.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.document.element;
using net.obteren.document.element.table;
namespace net.obteren.util.function
{
	public class PageCount : java.lang.Object, java.util.function.Consumer
	{
		private const int approxParasPerPage = 8;

		private const int approxRowsPerPage = 40;

		private int pageCount;

		private int paraCount;

		private int rowCount;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(26)]
		public PageCount()
		{
		}

		[LineNumberTable(66)]
		public virtual int getCount()
		{
			// Paragraphs count 8 per page and rows 40 per page, each rounded down; one page break,
			// 20 paragraphs and 50 rows give 2 + 2 + 1 = 5.
			return pageCount + paraCount / 8 + rowCount / 40;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(46)]
		private bool isHardPage(Element el)
		{
			return ((el is ElementBreak && ((ElementBreak)el).getBreakType() == ElementBreak.PAGE_BREAK) ? true : false) != false;
		}

		[LineNumberTable(50)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isSectionBreak(Element el)
		{
			return ((el is ElementSection && ((ElementSection)el).getPageBreak() != ElementSection.PAGEBREAK_NONE) ? true : false) != false;
		}

		[LineNumberTable(new byte[] { 4, 168, 142, 110 })]
		private void incPageCount()
		{
			// The first break counts twice so that the page before it is included; later breaks
			// add one each.
			if (pageCount == 0)
			{
				pageCount++;
			}
			pageCount++;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 178, 114, 104, 104, 112, 104, 152 })]
		public virtual void accept(Element el)
		{
			if (isHardPage(el) || isSectionBreak(el))
			{
				incPageCount();
			}
			else if (el is ElementPara)
			{
				paraCount++;
			}
			else if (el is ElementTable)
			{
				rowCount += ((ElementTable)el).getNumRows();
			}
		}

		[LineNumberTable(26)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		public virtual void accept(object obj)
		{
			// Because of the cast, a non-Element argument throws InvalidCastException.
			accept((Element)obj);
		}

		[HideFromJava]
		public virtual java.util.function.Consumer andThen(java.util.function.Consumer after)
		{
			return java.util.function.Consumer.__DefaultMethods.andThen(this, after);
		}
	}
}
