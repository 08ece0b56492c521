/*
 * Captures the raw XML of an sdtEndPr element. The reader starts a fragment when the element
 * opens, and on close the completed fragment replaces the last slot of sdtEndPrText, which
 * sdtControl pushed and later removes. Reader IOExceptions are rethrown as TemplateParseException
 * carrying the stack path and element count.
 */
using net.obteren.format;
using java.io;


namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal class sdtEndPrControl : WordMLControl
		{
			internal sdtEndPrControl(SyntheticAccess unused) : this()
			{
			}

			private sdtEndPrControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser parser, string s, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				try
				{
					parser.reader.startFragment();
				}
				catch (IOException ex)
				{
					throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
				}
			}

			internal override void endElement(WordMLParser parser, string s)
			{
				try
				{
					parser.sdtEndPrText.set(parser.sdtEndPrText.size() - 1, parser.reader.completeFragment());
				}
				catch (IOException ex)
				{
					throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
				}
			}
		}
	}
}
