/*
 * Reads the w:multiLine attribute into the current content control's state. A missing or empty
 * attribute leaves the flag unchanged, and a new SdtStatus starts it as false.
 */
namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal class sdtPrTextControl : WordMLControl
		{
			internal sdtPrTextControl(SyntheticAccess unused) : this()
			{
			}

			private sdtPrTextControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser parser, string s, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				string value = attrs.getValue("w:multiLine");
				if (value != null && value.Length != 0)
				{
					parser.sdtStatus.multiLine = isOnValue(value);
				}
			}
		}
	}
}
