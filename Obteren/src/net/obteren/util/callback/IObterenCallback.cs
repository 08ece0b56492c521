using net.obteren.datasource;
using net.obteren.env;
using net.obteren.tags;

namespace net.obteren.util.callback
{
    /// <summary>
    /// A callback.
    /// </summary>
    public interface IObterenCallback
    {
        /// <summary>
        /// WARNING!!! Called from multiple threads. Use only query string - no calls to DataSourceProvider (or if you do, you turn off multi-threading).
        /// </summary>
        /// <exception cref="DataSourceException"> </exception>
        string approveSelect(string sqlSelect, DataSourceProvider dsp, BaseTag bt);
    }
}
