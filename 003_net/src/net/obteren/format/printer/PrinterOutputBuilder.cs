namespace net.obteren.format.printer
{
    /// <summary>
    /// The output builder for printer output.
    /// </summary>
    public class PrinterOutputBuilder : net.obteren.format.PageOutputBuilder
    {
    }
}
