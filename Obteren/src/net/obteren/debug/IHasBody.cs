/*
 * Gives debug code a body held as an untyped java.util.List.
 */
namespace net.obteren.debug
{
    public interface IHasBody
    {
        java.util.List getBody();
    }
}
