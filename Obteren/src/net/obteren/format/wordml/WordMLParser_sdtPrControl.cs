/*
 * Captures the raw XML of an sdtPr element into the last slot of sdtPrText, the slot sdtControl
 * pushed on start. The fragment begins when the element opens and is completed when it closes.
 * Reader IOExceptions are rethrown as TemplateParseException with the stack path and element
 * count.
 */
using net.obteren.format;
using java.io;


namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal class sdtPrControl : WordMLControl
		{
			internal sdtPrControl(SyntheticAccess unused) : this()
			{
			}

			private sdtPrControl() : base(null)
			{
			}

			/// <summary>
			/// Starts capturing the raw sdtPr XML before its children are read in sdtPrMap.
			/// </summary>
			internal override void startElement(WordMLParser parser, string s, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				try
				{
					parser.reader.startFragment();
					parser.curControl = sdtPrMap;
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
					// sdtControl.endElement passes this text to the tagged or factory-built
					// control.
					parser.sdtPrText.set(parser.sdtPrText.size() - 1, parser.reader.completeFragment());
				}
				catch (IOException ex)
				{
					throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
				}
			}
		}
	}
}
