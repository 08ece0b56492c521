using TinyElement = net.obteren.env.xml.TinyElement;
using TinyException = net.obteren.env.xml.TinyException;
using TinyList = net.obteren.env.xml.TinyList;

namespace net.obteren.util.xml
{
    /// <summary>
    /// Implement this interface to create an element that can be used with TinyWrite.
    /// </summary>
    public interface ITinyWriteElement
    {
        /// <summary>
        /// Add comments to this element. </summary>
        /// <param name="string"> to comment on. </param>
        /// <returns> tiny element. </returns>
        /// <exception cref="TinyException"> </exception>
        ITinyWriteElement addComment(string str);

        /// <summary>
        /// Add an element with the given name to this and return it. </summary>
        /// <param name="strName"> element name. </param>
        /// <returns> tiny element. </returns>
        /// <exception cref="TinyException"> </exception>
        ITinyWriteElement addElement(string str);

        /// <summary>
        /// Add an attribute to this element. </summary>
        /// <param name="strName"> for the attribute. </param>
        /// <param name="strValue"> for the attribute. </param>
        /// <returns> tiny element. </returns>
        /// <exception cref="TinyException"> </exception>
        ITinyWriteElement addAttribute(string str1, string str2);

        /// <summary>
        /// Add text to this element. </summary>
        /// <param name="strValue"> for the text. </param>
        /// <exception cref="TinyException"> </exception>
        void setText(string str);

        /// <returns> the reference ID for this element (a unique integer assigned to it). </returns>
        int getReferenceId();

        /// <summary>
        /// Adds another element to the tree with a namespace.
        /// </summary>
        /// <param name="strName"> name of the element. </param>
        /// <param name="strNs"> for the namespace. </param>
        /// <returns> tiny element. </returns>
        /// <exception cref="TinyException"> </exception>
        ITinyWriteElement addElement(string str1, string str2);

        /// <summary>
        /// Adds another element (including attributes and nested elements) to this element. </summary>
        /// <param name="te"> the element to add (including all its nested carriages). </param>
        /// <returns> tiny element. </returns>
        ITinyWriteElement addElement(TinyElement te);

        /// <summary>
        /// Add a list of elements to this element. </summary>
        /// <param name="tl"> the elements. </param>
        /// <returns> the number of elements added. </returns>
        int addList(TinyList tl);

        /// <summary>
        /// Add any masquerading namespace setting. </summary>
        /// <param name="strNs"> for the namespace. </param>
        /// <param name="strUri"> for the namespace. </param>
        /// <returns> tiny element. </returns>
        /// <exception cref="TinyException"> </exception>
        ITinyWriteElement addNamespace(string str1, string str2);

        /// <summary>
        /// Returns the namespace URI from a given namespace prefix. </summary>
        /// <param name="strNs"> for the namespace to get the URI for. </param>
        /// <returns> the URI corresponding to the prefix passed in. </returns>
        /// <exception cref="TinyException"> </exception>
        string getNamespaceURI(string str);

        /// <summary>
        /// Add an attribute to this element. </summary>
        /// <param name="strName"> for the attribute. </param>
        /// <param name="strNs"> for the attribute. </param>
        /// <param name="strValue"> for the attribute. </param>
        /// <returns> tiny element. </returns>
        /// <exception cref="TinyException"> </exception>
        ITinyWriteElement addAttribute(string str1, string str2, string str3);

        /// <summary>
        /// Add text to this element. </summary>
        /// <param name="charr"> for the text. </param>
        /// <param name="start"> character to start at (.GT. 0). </param>
        /// <param name="length"> . </param>
        /// <exception cref="TinyException"> </exception>
        void setText(char[] charr, int start, int length);

        /// <summary>
        /// Add text to this element without escaping any protected characters. Use with care. </summary>
        /// <param name="str"> for the text. </param>
        /// <exception cref="TinyException"> </exception>
        void setRawText(string str);

        /// <summary>
        /// Add the input data as literal XML characters into the XML tree output.
        /// NOTE: The XML in the string passed will NOT be error checked or ammended, so garbage in will be garbage out
        /// and the output file may be corrupted, so use this with caution. It may NOT be used with XmlML options.
        /// </summary>
        /// <param name="str"> for the text (literal XML). </param>
        /// <exception cref="TinyException"> </exception>
        void addInnerXml(string str);
    }

}
