namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal partial class schemeClrControl : WordMLControl
		{
			private schemeClrControl() : base(null)
			{
			}

			/// <summary>
			/// Requires the top of colorables to implement Colorable; any other element there
			/// makes the cast throw InvalidCastException.
			/// </summary>
			internal override void startElement(WordMLParser parser, string s, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				string val = attrs.getValue("val");
				net.obteren.document.element.drawing.Colorable colorable = (net.obteren.document.element.drawing.Colorable) parser.colorables.peek();
				colorable.setColor(new net.obteren.document.element.drawing.SchemeColor(val));
				parser.curControl = schemeClrMap;
			}
		}
	}
}
