/*
 * Sets a cell's border color, either for all sides or for the single side taken from the rule's
 * prefix. It copies the cell's calculated border with the new color through dupWithOverrides and
 * stores the copy as the cell's border.
 */
namespace net.obteren.xmlreport.xsnv.conditionalformatter.rules
{
    using ProcessFormatState = net.obteren.report.data.ProcessFormatState;
    using ColorProperty = net.obteren.document.ColorProperty;
    using BorderProperty = net.obteren.document.BorderProperty;
    using RgbColor = net.obteren.document.RgbColor;
    using ElementCell = net.obteren.document.element.table.ElementCell;
    internal class BorderColorRule : BorderBaseRule
    {
        public BorderColorRule(string a) : base(a)
        {
        }

        protected internal override string getBorderBaseCode()
        {
            return "bordercolor";
        }

        protected internal override void applyCellRule(ProcessFormatState state)
        {
            ElementCell cellOn = state.cellOn;
            if (isAllSides())
            {
                // For all sides, the code is read as a hex color first and passed with null in
                // place of a side name and an extra true argument.
                RgbColor color = net.obteren.document.RgbColor.fromHexCode(getFormatCode());
                BorderProperty old = cellOn.getProps().getCalculatedBorder();
                BorderProperty newProp = old.dupWithOverrides(null, null, null, new ColorProperty(color), true);
                cellOn.getProps().setBorder(newProp);
            }
            else
            {
                // For a single side, the side name and the raw format code go to dupWithOverrides,
                // with null for the other arguments.
                cellOn.getProps().setBorder(cellOn.getProps().getCalculatedBorder().dupWithOverrides(side, null, null, new ColorProperty(getFormatCode())));
            }
        }
    }
}
