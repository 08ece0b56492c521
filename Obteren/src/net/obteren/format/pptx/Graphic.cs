using System;
using net.obteren.env;
using net.obteren.env.xml;

namespace net.obteren.format.pptx
{
    /// <summary>
    /// A graphic frame that keeps its content document and graphic data.
    /// </summary>
    [Serializable]
    public class Graphic : PptxObject, IPresentationMLGenerator
    {
        private TinyDocument contentDoc;
        private GraphicData graphicData;

        public virtual void setContentDoc(TinyDocument doc)
        {
            contentDoc = doc;
        }

        public Graphic()
        {
            graphicData = new GraphicData();
        }

        public Graphic(Graphic src)
        {
            // This first object is replaced at once by the next line.
            graphicData = new GraphicData();
            // Takes a copy of the source's graphic data, or null when the source has none; the
            // content document is shared, as it is only read through copies.
            graphicData = src.graphicData != null ? new GraphicData(src.graphicData) : null;
            contentDoc = src.contentDoc;
        }

        public virtual GraphicData getGraphicData()
        {
            return graphicData;
        }

        /// <summary>
        /// Generate PresentationML for this element. </summary>
        /// <returns> a copy of the content document as the generated PresentationML. </returns>
        public virtual TinyDocument generatePresentationML()
        {
            // Returns a copy, so changes to the result leave the stored document untouched.
            return TinyDocument.load(contentDoc);
        }
    }
}
