/*
 * Turns bold on or off for the current character from a yes/no format code.
 */
using String = java.lang.String;

namespace net.obteren.xmlreport.xsnv.conditionalformatter.rules
{
    using ProcessFormatState = net.obteren.report.data.ProcessFormatState;
    internal class BoldRule : CharFormatRule
    {
        public BoldRule(string a) : base(a)
        {
            name = "bold";
        }

        protected internal override void applyCharRule(ProcessFormatState state)
        {
            // The comparison ignores case, so "YES" turns bold on and "No" turns it off; any other
            // value leaves the character's bold setting as it was.
            if (String.instancehelper_equalsIgnoreCase(getFormatCode(), "yes"))
                state.charOn.setBold(net.obteren.document.element.ToggleProp.ON);
            else if (String.instancehelper_equalsIgnoreCase(getFormatCode(), "no"))
                state.charOn.setBold(net.obteren.document.element.ToggleProp.OFF);
        }
    }
}
