/*
 * Parsed HTML attributes that yield a text style as a string.
 */
namespace net.obteren.format.htm.parse
{
    internal interface TextStyleAttribute
    {
        string getStyle();
    }

}
