/*
 * Parsed HTML attributes that yield a java.awt.Color, internal to this package.
 */
namespace net.obteren.format.htm.parse
{
    internal interface ColorAttribute
    {
        java.awt.Color getColor();
    }

}
