using net.obteren.env;
using net.obteren.tags;

namespace net.obteren.report.data
{
    /// <summary>
    /// Works out the target of a link tag.
    /// </summary>
    internal interface TagEvaluatorGateway
    {
        /// <exception cref="DataSourceException"> </exception>
        /// <exception cref="TagException"> </exception>
        string evaluateLink(BaseTag bt);
    }

}
