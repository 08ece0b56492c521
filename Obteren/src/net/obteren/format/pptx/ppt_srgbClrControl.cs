/*
 * Adds no behaviour of its own; all handling comes from _ClrControl.
 */
namespace net.obteren.format.pptx
{
    internal class ppt_srgbClrControl : _ClrControl
    {
        // line 3599
        internal ppt_srgbClrControl()
        {
        }
    }
}
