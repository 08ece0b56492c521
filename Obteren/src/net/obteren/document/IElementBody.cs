using net.obteren.document.element;

namespace net.obteren.document
{
    /// <summary>
    /// An element that holds a body of child elements, such as a ForEach block.
    /// </summary>
    public interface IElementBody
    {
        ListBody getElementBody();

        /// <summary>
        /// Create an element to return at the end of this element. This element stores the body in the 
        /// start element so this should be called after reading the body of that/this element.
        /// </summary>
        /// <returns>  null if this type doesn't have end tags. </returns>
        Element createElementEnd();

        /// <summary>
        /// If this element is delimited or undelimited (no <<EndForEach...>> to close it).
        /// </summary>
        /// <returns>  true if is delimited (wrapped in a StartForEach...EndForEach). </returns>
        bool isDynamic();
    }

}
