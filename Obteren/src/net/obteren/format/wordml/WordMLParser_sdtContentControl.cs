/*
 * Starts reading a content control's content element by switching the parser's active control map.
 * It overrides only startElement.
 */
namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal class sdtContentControl : WordMLControl
		{
			internal sdtContentControl(SyntheticAccess unused) : this()
			{
			}

			private sdtContentControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser parser, string s, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// Child elements are then read in sdtContentMap.
				parser.curControl = sdtContentMap;
			}
		}
	}
}
