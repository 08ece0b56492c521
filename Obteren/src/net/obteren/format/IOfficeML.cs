using net.obteren.document;
using net.obteren.env.xml;
using net.obteren.xmlreport;

namespace net.obteren.format
{
    /// <summary>
    /// This is used on all the formats that are based on OfficeML: Word, Presentation, and Chart. It is defined as an
    /// interface because the format can be parsed with an instance that was built for a different format.
    /// </summary>
    public interface IOfficeML : TemplateParser, TinyReadHandler
    {
        /// <returns> the streams in/stream open. </returns>
        OfficeZipParser getZipParser();

        /// <summary>
        /// This adds an image to the Document if the image type is allowed or throws an exception if not.</summary>
        /// <param name="imagePath"> Path of image to parse/add ("Word/media/image2.png"). </param>
        /// <param name="type"> Image type (see <link>document.drawing.Picture</link>). </param>
        /// <param name="bytes"> Bytes of the image (if null we try to open it from the path specified). </param>
        int addPicture(string imagePath, int type, byte[] bytes, bool deleteOriginal);

        /// <summary>
        /// Path of the element stack at the current parse point.
        /// </summary>
        string getStackPath();

        int getNumElements();

        Theme getTheme();

        ReportProperties getProperties();
    }

}
