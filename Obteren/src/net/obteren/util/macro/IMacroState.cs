/*
 * Gives a macro's event handler, XML type number and attribute map.
 */
namespace net.obteren.util.macro
{
    public interface IMacroState
    {
        net.obteren.xmlreport.ObterenEventHandler getEventHandler();

        int getXmlType();

        java.util.Map getAttributes();
    }

}
