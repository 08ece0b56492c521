/*
 * Adds no behaviour of its own; all handling comes from _ClrControl.
 */
namespace net.obteren.format.pptx
{
    internal class ppt_sysClrControl : _ClrControl
    {
        // line 3611
        internal ppt_sysClrControl()
        {
        }
    }
}
