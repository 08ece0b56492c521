namespace net.obteren.report.data
{
    /// <summary>
    /// Builds a barcode image; the int arguments are passed through to the implementer as they are.
    /// </summary>
    internal interface TagImageGateway
    {
        /// <exception cref="java.lang.Exception"> </exception>
        byte[] createBarcode(int i1, string str1, string str2, int i2, int i3);
    }

}
