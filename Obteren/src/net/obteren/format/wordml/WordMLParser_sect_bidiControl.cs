/*
 * Handles the section bidi element: its on/off value goes into parser.currentSection, the section
 * whose properties are being read.
 */
namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal class sect_bidiControl : WordMLControl
		{
			internal sect_bidiControl(SyntheticAccess unused) : this()
			{
			}

			private sect_bidiControl() : base(null)
			{
			}

			/// <summary>
			/// Sets section bidirectional layout from w:val through isOnValue.
			/// </summary>
			internal override void startElement(WordMLParser parser, string s, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// currentSection must be non-null here, or this call throws.
				parser.currentSection.bidi.setValue(isOnValue(attrs.getValue("w:val")));
			}
		}
	}
}
