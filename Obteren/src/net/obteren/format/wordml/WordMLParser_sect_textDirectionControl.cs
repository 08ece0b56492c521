/*
 * Handles the section textDirection element by replacing the text direction of
 * parser.currentSection with what assignTextDirection returns for w:val.
 */
namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal class sect_textDirectionControl : WordMLControl
		{
			internal sect_textDirectionControl(SyntheticAccess unused) : this()
			{
			}

			private sect_textDirectionControl() : base(null)
			{
			}

			/// <summary>
			/// Maps w:val to the section text direction through assignTextDirection.
			/// </summary>
			internal override void startElement(WordMLParser parser, string s, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// Any earlier direction is overwritten, not merged; currentSection must be
				// non-null.
				parser.currentSection.textDirection = assignTextDirection(attrs.getValue("w:val"));
			}
		}
	}
}
