/*
 * Renders an element onto a java.awt.Graphics2D, returning an int.
 */
namespace net.obteren.format.graphics2D
{
    public interface IElementGraphics2DRenderer
    {
        int draw(java.awt.Graphics2D gd);
    }
}
