using net.obteren.datasource;

namespace net.obteren.debug
{
    /// <summary>
    /// Receives control at each pause point while a report is debugged. Every pause method returns
    /// a DebugCommand, and processing goes on only after the handler returns.
    /// </summary>
    public interface IDebugHandler
    {
        /// <returns> true if paused at a breakpoint. </returns>
        bool isPaused();

        /// <summary>
        /// Pause at a breakpoint. </summary>
        /// <param name="strarr"> the context of the pause (what is available to examine). </param>
        /// <param name="wd"> the document. </param>
        /// <returns> command. </returns>
        DebugCommand breakoutNodesStart(string[] strarr, ObterenDocument wd);

        /// <summary>
        /// Pause at a breakpoint. </summary>
        /// <param name="strarr"> the context of the pause (what is available to examine). </param>
        /// <param name="wdt"> the node the breakout started on. </param>
        /// <param name="wd1"> null if not in a merge yet (the source document). </param>
        /// <param name="wd2"> null if in the middle of a merge (the destination document). </param>
        /// <returns> command. </returns>
        DebugCommand breakoutBreakpointHit(string[] strarr, ObterenDocument.Tag wdt, ObterenDocument wd1, ObterenDocument wd2);

        /// <summary>
        /// Pause at a breakpoint. </summary>
        /// <param name="dsp"> the DataSourceProvider </param>
        /// <param name="dds"> </param>
        /// <param name="strarr"> the context of the pause (what is available to examine). </param>
        /// <param name="wd1"> null if not in a merge yet (the source document). </param>
        /// <param name="wd2"> null if in the middle of a merge (the destination document). </param>
        /// <returns> command. </returns>
        DebugCommand datasourceStart(DataSourceProvider dsp, DebugDatasourceState dds, string[] strarr, ObterenDocument wd1, ObterenDocument wd2);

        /// <summary>
        /// Pause at a breakpoint. </summary>
        /// <param name="dds"> contains info on the DataSourceProvider and other state info </param>
        /// <param name="strarr"> the context of the pause (what is available to examine). </param>
        /// <param name="wdt"> the node the breakout started on. </param>
        /// <param name="wd1"> null if not in a merge yet (the source document). </param>
        /// <param name="wd2"> null if in the middle of a merge (the destination document). </param>
        /// <returns> command. </returns>
        DebugCommand datasourceBreakpointHit(DebugDatasourceState dds, string[] strarr, ObterenDocument.Tag wdt, ObterenDocument wd1, ObterenDocument wd2);

        /// <summary>
        /// Called when an exception occurs during processing. obj is untyped, so the handler has to
        /// check what it was given before using it.
        /// </summary>
        DebugCommand exceptionHit(object obj, ObterenDocument.Tag wdt, ObterenDocument wd1, ObterenDocument wd2);
    }

}
