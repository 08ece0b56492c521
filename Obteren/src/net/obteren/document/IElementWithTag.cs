/*
 * Pairs a document element with a BaseTag and a populated flag.
 */
using net.obteren.tags;

namespace net.obteren.document
{
    public interface IElementWithTag
    {
        BaseTag getTag();

        void setTag(BaseTag bt);

        bool isPopulated();

        void setPopulated(bool b);
    }

}
