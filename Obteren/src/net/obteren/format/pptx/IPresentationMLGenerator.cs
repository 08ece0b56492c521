namespace net.obteren.format.pptx
{
    using TinyDocument = net.obteren.env.xml.TinyDocument;

    /// <summary>
    /// Represents a generator that produces PresentationML from a given data source. Currently, this is meant for Datasource chart blocks.
    /// </summary>
    public interface IPresentationMLGenerator
    {
        /// <summary>
        /// Generates XmlML that represents this object. The root element in the returned TinyDocument will be
        /// the p:graphicFrame element with a nested a:graphic, to make it easy to place this in the document.
        /// </summary>
        /// <returns> a TinyDocument representing the generated XmlML. </returns>
        TinyDocument generatePresentationML();
    }

}
