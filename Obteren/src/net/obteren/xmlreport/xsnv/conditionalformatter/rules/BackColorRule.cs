/*
 * Replaces the current character's background with one whose color is built from the format code.
 * The code is passed to ColorProperty unchanged, so it must use a form that ColorProperty accepts.
 */
namespace net.obteren.xmlreport.xsnv.conditionalformatter.rules
{
    using ProcessFormatState = net.obteren.report.data.ProcessFormatState;
    using ElementChar = net.obteren.document.element.ElementChar;
    using Background = net.obteren.document.Background;
    using ColorProperty = net.obteren.document.ColorProperty;
    internal class BackColorRule : CharFormatRule
    {
        public BackColorRule(string a) : base(a)
        {
            name = "backcolor";
        }

        protected internal override void applyCharRule(ProcessFormatState state)
        {
            ElementChar charOn = state.charOn;
            charOn.setBackground(new Background("clear", null, new ColorProperty(getFormatCode())));
        }
    }
}
