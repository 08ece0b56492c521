/*
 * Lets tag handling write string data as XML elements and push or pop elements for a BaseTag.
 */
using net.obteren.tags;
using net.obteren.util.xml;

namespace net.obteren.report.data
{
    internal interface TagDataWriterGateway
    {
        ITinyWriteElement writeData(BaseTag bt, string str);

        void pushElement(ITinyWriteElement itwe, BaseTag bt);

        void popElement(BaseTag bt);
    }

}
