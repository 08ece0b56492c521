/*
 * Sets a cell's border style on all sides or on one side. The format code is converted with
 * Border.stringToBorderType, and the cell's calculated border is copied with that type in place.
 */
using Integer = java.lang.Integer;

namespace net.obteren.xmlreport.xsnv.conditionalformatter.rules
{
    using ProcessFormatState = net.obteren.report.data.ProcessFormatState;
    using ElementCell = net.obteren.document.element.table.ElementCell;
    internal class BorderTypeRule : BorderBaseRule
    {
        public BorderTypeRule(string a) : base(a)
        {
        }

        protected internal override string getBorderBaseCode()
        {
            return "border";
        }

        protected internal override void applyCellRule(ProcessFormatState state)
        {
            ElementCell cellOn = state.cellOn;
            if (isAllSides())
            {
                var old = cellOn.getProps().getCalculatedBorder();
                // The type is boxed as an Integer and passed as the second argument, with null in
                // place of a side name for all sides.
                var newProp = old.dupWithOverrides(null, Integer.valueOf(getBorderType()), null, null);
                cellOn.getProps().setBorder(newProp);
            }
            else
            {
                // Passes the rule's side name so only that side's type is overridden in the copy.
                cellOn.getProps().setBorder(cellOn.getProps().getCalculatedBorder().dupWithOverrides(side, Integer.valueOf(getBorderType()), null, null));
            }
        }
    }
}
