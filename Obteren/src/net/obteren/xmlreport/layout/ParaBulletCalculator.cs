/*
 * Works out the bullet text, horizontal position and width of a list paragraph for layout.
 * calculateBullet looks up the paragraph's list numbers in the story state, derives a level offset
 * against a base number carried in listStart, and stores the resulting bullet string and start
 * number on the paragraph. calculateBulletX and calculateBulletWidth then measure the bullet
 * already stored on the paragraph with the document formatter, giving twips, so they depend on
 * calculateBullet having run first. resetForNewParagraph clears the carried base.
 */
using System;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;

namespace net.obteren.xmlreport.layout
{
	internal class ParaBulletCalculator : java.lang.Object
	{
		private DocState docState;
		/// <summary>
		/// Base list number carried between calculateBullet calls. -1 means no base yet, so the
		/// next call adopts the current last number.
		/// </summary>
		private int listStart = - 1;

		internal static int fontStyleFlags(bool isBold, bool isItalic)
		{
			int bold = (isBold ? 1 : 0);
			int italic = (isItalic ? 1 : 0);
			int fontStyleFlags = 0;
			if (bold != 0)
			{
				fontStyleFlags |= java.awt.Font.BOLD;
			}
			if (italic != 0)
			{
				fontStyleFlags |= java.awt.Font.ITALIC;
			}
			return fontStyleFlags;
		}

		/// <summary>
		/// Turns the bullet width in points into a leftward shift in twips. For example, a 6pt
		/// bullet gives 120 when right-justified and 60 when centred. Any other justification gives
		/// 0.
		/// </summary>
		internal static int bulletXAdjustTwips(int bulletJust, float bulletW)
		{
			if (bulletJust == 'r')
			{
				return (int) (bulletW * 20f);
			}
			if (bulletJust == 'c')
			{
				return (int) ((bulletW/2) * 20f);
			}
			return 0;
		}

		internal static int pointsToTwips(float pt)
		{
			return (int) (pt * 20f);
		}

		/// <summary>
		/// Returns {offset, base}. With numbers {1,3} and carryBase -1, the base becomes 3 and the
		/// offset 0. A later call with base 3 and numbers {1,5} gives offset 2. An empty array
		/// gives {0, carryBase}.
		/// </summary>
		internal static int[] computeListNumberOffsetAndBase(int[] numbers, int carryBase)
		{
			int lastIndex = numbers.Length-1;
			if (lastIndex < 0)
				return new int[] {0, carryBase};

			int baseValue = (carryBase != - 1) ? carryBase : numbers[lastIndex];
			int lastOffset = numbers[lastIndex]-baseValue;
			return new int[] {lastOffset, baseValue};
		}

		internal ParaBulletCalculator(DocState docState)
		{
			this.docState = docState;
		}

		internal virtual void resetForNewParagraph()
		{
			listStart = - 1;
		}

		/// <exception cref="java.io.IOException"></exception>
		/// <exception cref="net.windward.env.OutputLimitationException"></exception>
		internal virtual int calculateBulletX(State state, ElementPara para)
		{
			int adjustX = 0;
			net.obteren.document.ParaSubList sub = para.getProps().getSubList();
			// Left-justified bullets need no measuring, because they start exactly at the
			// first-line indent.
			if (sub.getJustify().getValue() != 'l')
			{
				net.obteren.document.element.ElementChar bulletAttr = para.getProps().getBulletRunProps();
				var bullet = para.getBullet();
				int styleFlags = fontStyleFlags(bulletAttr.isBold(), bulletAttr.isItalic());
				net.obteren.document.FontAttributes font = docState.getDocHeader().getFont(bulletAttr.getFullyPopulatedFont().getAscii());
				var width = docState.getFormatter().getWidth(font.getName(), bulletAttr.getCalculatedFontSize()/2.0f, font.getFamily(), styleFlags, bullet, true);
				adjustX = bulletXAdjustTwips(sub.getJustify().getValue(), width);
			}
			// The result is the left edge plus the first-line indent, moved left by the
			// justification shift.
			return state.leftEdge + para.getProps().getActualFirstIndent() - adjustX;
		}

		/// <exception cref="java.io.IOException"></exception>
		/// <exception cref="net.windward.env.OutputLimitationException"></exception>
		internal virtual int calculateBulletWidth(ElementPara para)
		{
			var sub = para.getProps().getSubList();
			net.obteren.document.element.ElementChar bulletAttr = para.getProps().getBulletRunProps();
			var bullet = para.getBullet();
			int styleFlags = fontStyleFlags(bulletAttr.isBold(), bulletAttr.isItalic());
			net.obteren.document.FontAttributes font = docState.getDocHeader().getFont(bulletAttr.getFullyPopulatedFont().getAscii());
			var width = docState.getFormatter().getWidth(font.getName(), bulletAttr.getCalculatedFontSize()/2.0f, font.getFamily(), styleFlags, bullet, true);
			return pointsToTwips(width);
		}

		/// <exception cref="java.io.IOException"></exception>
		/// <exception cref="net.windward.env.OutputLimitationException"></exception>
		internal virtual void calculateBullet(StoryState state, ElementPara para)
		{
			net.obteren.document.ParaList list = docState.getDocHeader().getListByIndex(para.getProps().getCalculatedListIndex().getIndex());
			var numbers = ((ListNumberState)state.getListNumbers().get(java.lang.Integer.valueOf(list.getId()))).getListNumbers();
            int lastIndex = (numbers.Length-1);
			int[] idxAndBase = computeListNumberOffsetAndBase(numbers, listStart);
			var idxOffset = idxAndBase[0];
			listStart = idxAndBase[1];
			// The sublist level is raised by how far the last number has moved past the carried
			// base.
			net.obteren.document.ParaSubList sub = docState.getDocHeader().getSubListByIndex(para.getProps().getCalculatedListIndex().getIndex(), para.getProps().getCalculatedListLevel() + idxOffset);
			String bullet = sub.getBullet(numbers, true, para.getProps().getCalculatedBidi());
			para.setBullet(bullet);
			// With no numbers, the paragraph's start number is left unchanged.
			if (numbers.Length > 0)
			{
				para.setStartAt(numbers[lastIndex]);
			}
		}
	}
}
