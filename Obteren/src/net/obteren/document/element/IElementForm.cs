using net.obteren.env;
using net.obteren.format;

namespace net.obteren.document.element
{
    /// <summary>
    /// Common contract for every form field element, whatever its kind.
    /// </summary>
    public interface IElementForm
    {
        /// <returns> name in document/XmlML (eg one "section" could contain 3 half-, 1 full-square, and 12 round fields) </returns>
        string getName();

        /// <param name="str"> name in document/XmlML (eg one "section" could contain 3 half-, 1 full-square, and 12 round fields) </param>
        void setName(string str);

        /// <returns> whether this form element should be enabled. </returns>
        bool isEnabled();

        /// <summary>
        /// Returns the extent of the form area (bounds).</summary>
        /// <param name="el"> the line the form is going into. </param>
        /// <returns> Extents of the form element. </returns>
        /// <exception cref="java.io.IOException"> </exception>
        /// <exception cref="OutputLimitationException"> If output limited and report too big for output. </exception>
        RectangleInt getExtent(ElementLine el);
    }
}
