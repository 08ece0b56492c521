/*
 * Replaces the current cell's background with one colored by the format code.
 */
using Integer = java.lang.Integer;

namespace net.obteren.xmlreport.xsnv.conditionalformatter.rules
{
    using ProcessFormatState = net.obteren.report.data.ProcessFormatState;
    using ColorProperty = net.obteren.document.ColorProperty;
    using Background = net.obteren.document.Background;
    using ElementCellProps = net.obteren.document.element.table.ElementCellProps;
    using ElementCell = net.obteren.document.element.table.ElementCell;
    internal class CellColorRule : CellFormatRule
    {
        public CellColorRule(string a) : base(a)
        {
            name = "cellcolor";
        }

        protected internal override void applyCellRule(ProcessFormatState state)
        {
            ElementCell cell = state.cellOn;
            ElementCellProps props = cell.getProps();
            ColorProperty color = new ColorProperty(getFormatCode());
            // Builds two separate ColorProperty objects from the same code and passes them along
            // with null and the fixed integers 10000 and 0.
            props.setBackground(new Background(color, new ColorProperty(getFormatCode()), null, Integer.valueOf(10000), Integer.valueOf(0)));
        }
    }
}
