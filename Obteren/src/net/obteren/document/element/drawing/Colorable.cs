/*
 * Lets a drawing item report, read and set an optional DrawingColorProperty.
 */
using net.obteren.chart;

namespace net.obteren.document.element.drawing
{
    public interface Colorable
    {
        bool hasColor();
        DrawingColorProperty getColor();
        void setColor(DrawingColorProperty dcp);
    }

}
