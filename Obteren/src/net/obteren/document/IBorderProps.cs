/*
 * Lets a document item take seven Border values and return its calculated border and background.
 */
using net.obteren.util;

namespace net.obteren.document
{
    public interface IBorderProps
    {
        BorderProperty getCalculatedBorder();

        void setBorder(Border b1, Border b2, Border b3, Border b4, Border b5, Border b6, Border b7);

        Background getCalculatedBackground();
    }

}
