/*
 * Sets the semi-hidden flag of the style being read, using isOnValue on the w:val attribute;
 * styleOn must already be set.
 */
namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal class semiHiddenControl : WordMLControl
		{
			internal semiHiddenControl(SyntheticAccess unused) : this()
			{
			}

			private semiHiddenControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser parser, string s, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				parser.styleOn.setSemiHidden(isOnValue(attrs.getValue("w:val")));
			}
		}
	}
}
