/*
 * Tracks section properties. On start the current section goes to the front of the paragraph
 * state's section queue and child elements go to sectPrMap. On end, columns that are set are
 * recalculated against the usable width, the main-section flag is set and the queued entry is
 * removed.
 */
namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal class sectPrControl : WordMLControl
		{
			internal sectPrControl(SyntheticAccess unused) : this()
			{
			}

			private sectPrControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser parser, string s, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				parser.getCurParaStatus().secPropsQueue.addFirst(parser.currentSection);
				parser.curControl = sectPrMap;
			}

			internal override void endElement(WordMLParser parser, string s)
			{
				if (parser.currentSection.getColumns().isSet())
				{
					// Usable width is paper width minus both margins, for example 12240 - 1440 -
					// 1440 = 9360.
					int value = parser.currentSection.getPaperWidth().getValue() - parser.currentSection.getMarginLeft() - parser.currentSection.getMarginRight();
					parser.currentSection.setColumns(parser.currentSection.getColumns().calculateIfNeeded(value));
				}
				parser.isMainSecPr = true;
				parser.getCurParaStatus().secPropsQueue.removeFirst();
			}
		}
	}
}
