/*
 * Builds picture elements for tags and holds no state of its own. Barcode bytes come from
 * DataHelper. Out-tag pictures are built directly as ElementPict. Imported pictures go through
 * ElementPict.addToOrCreateElementPict, which may add to an existing element or create a new one.
 */
using System;

using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;
using net.obteren.format.htm;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.xmlreport.xsnv;

using Exception=System.Exception;
using OutOfMemoryError=java.lang.OutOfMemoryError;

namespace net.obteren.report.data
{
    internal class DefaultTagImageGateway : TagImageGateway
    {
        internal DefaultTagImageGateway()
        {
        }

        public virtual byte[] createBarcode(int type, System.String data, System.String format, int width, int height)
        {
            return DataHelper.createBarcode(type, data, format, width, height);
        }

        public virtual ElementPict createOutImage(net.obteren.tags.OutTag tag, Context context, java.io.InputStream pictData)
        {
            // If the tag already carries an ElementPict, the new picture is built from that
            // element and the tag's "type" attribute. Otherwise it is built from the tag itself,
            // with a type parsed by the no-error conversion.
            if (tag.getData() is ElementPict)
            {
                return new ElementPict(context.getDestHeader(), pictData, (ElementPict)tag.getData(), tag.getAttribute("type"));
            }
            else
            {
                return new ElementPict(context.getDestHeader(), pictData, tag, net.obteren.format.htm.HtmlImage.stringToTypeNoError(""));
            }
        }

        public virtual net.obteren.document.element.ElementPict createImportedImage(net.obteren.tags.ImportTag tag, DocHeader docHeader, java.io.InputStream pictData, System.String name)
        {
            return net.obteren.document.element.ElementPict.addToOrCreateElementPict(tag, docHeader, pictData, name);
        }
    }
}
