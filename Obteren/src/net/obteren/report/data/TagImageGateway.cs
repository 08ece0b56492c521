/*
 * Lets report code build tag images: raw barcode bytes, and ElementPict pictures read from a
 * picture stream, either for an OutTag with its Context or for an ImportTag with a DocHeader and
 * name.
 */
namespace net.obteren.report.data
{
    internal interface TagImageGateway
    {
        /// <exception cref="java.lang.Exception"> </exception>
        byte[] createBarcode(int i1, string str1, string str2, int i2, int i3);

        net.obteren.document.element.ElementPict createOutImage(net.obteren.tags.OutTag tag, Context context, java.io.InputStream pictData);

        net.obteren.document.element.ElementPict createImportedImage(net.obteren.tags.ImportTag tag, net.obteren.document.DocHeader docHeader, java.io.InputStream pictData, string name);
    }

}
