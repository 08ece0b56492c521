/*
 * Declares what a data source node must offer: iterators over its data, lookup of variables,
 * equations, links and cursors, condition checks, and one evaluation method per template tag kind.
 * Nearly every lookup takes a DataSourceNode array with the call, so answers can draw on more
 * nodes than this one. The interface itself fixes no call order.
 */
using IKVM.Attributes;

namespace net.obteren.datasource {
    /// <summary>
    /// Implements Cloneable, and clone is redeclared to return DataSourceNode, so copies need no
    /// cast.
    /// </summary>
    [Implements(new string[] {"java.lang.Cloneable"})]
    public interface DataSourceNode : java.lang.Cloneable.__Interface {
        // This getIterator takes no arguments and declares DataSourceException; the tag-driven
        // iterator method further down takes a ForEachTag and the node array and declares none.
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        net.obteren.datasource.DataSourceIterator getIterator();

        bool isLiteralDataSourceNode();

        net.obteren.datasource.DataSourceProvider getDataSourceProvider();

        // getNativeVariable, isSelect and getDatasourceState declare no exception, unlike most
        // members here, which throw DataSourceException.
        object getNativeVariable(net.obteren.datasource.DataSourceNode[] dsnarr, string str);

        bool isSelect(string str, bool b);

        // getLink and isExistingNode both take a BaseTag and the node array, and both declare
        // DataSourceException.
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        string getLink(net.obteren.tags.BaseTag bt, net.obteren.datasource.DataSourceNode[] dsnarr);

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        bool isExistingNode(net.obteren.tags.BaseTag bt, net.obteren.datasource.DataSourceNode[] dsnarr);

        // evaluate takes the string to evaluate, the node array and the macro state, and gives
        // back only true or false.
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        bool evaluate(string str, net.obteren.datasource.DataSourceNode[] dsnarr, net.obteren.util.macro.IMacroState ims);

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        void close();

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        object getCursor();

        // getVariableValue and getEquationData share one parameter list of name, node array and
        // Locale, and both return object arrays.
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        object[] getVariableValue(string str, net.obteren.datasource.DataSourceNode[] dsnarr, java.util.Locale l);

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        object[] getEquationData(string str, net.obteren.datasource.DataSourceNode[] dsnarr, java.util.Locale l);

        // This getQueryMode declares DataSourceException, while the DataSourceProvider method with
        // the same parameters declares none.
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        int getQueryMode(string str, net.obteren.tags.BaseTag bt);

        // getDatasourceState returns a DebugDatasourceState for the node array it is given.
        net.obteren.debug.DebugDatasourceState getDatasourceState(net.obteren.datasource.DataSourceNode[] dsnarr);

        net.obteren.datasource.DataSourceNode clone();

        // The evaluation of each tag kind against this node, as the tag evaluators call it.
        object getOut(net.obteren.tags.OutTag tag, net.obteren.datasource.DataSourceNode[] stack, java.util.Locale locale, net.obteren.util.macro.IMacroState state);

        // getOutStream and getBitmap take no Locale, unlike getOut and getCase.
        net.obteren.datasource.InputDataContainer getOutStream(net.obteren.tags.OutTag tag, net.obteren.datasource.DataSourceNode[] stack, net.obteren.util.macro.IMacroState state);

        java.io.InputStream getBitmap(net.obteren.tags.OutTag tag, net.obteren.datasource.DataSourceNode[] stack, net.obteren.util.macro.IMacroState state);

        net.obteren.datasource.DataSourceIterator iterator(net.obteren.tags.ForEachTag tag, net.obteren.datasource.DataSourceNode[] stack);

        bool isIf(net.obteren.tags.IfTag tag, net.obteren.datasource.DataSourceNode[] stack, net.obteren.util.macro.IMacroState macroState);

        // addSwitch and addQuery return a bool, while addSet returns nothing.
        bool addSwitch(net.obteren.tags.SwitchTag tag, net.obteren.datasource.DataSourceNode[] stack);

        object getCase(net.obteren.tags.CaseTag tag, net.obteren.datasource.DataSourceNode[] stack, java.util.Locale locale, net.obteren.util.macro.IMacroState state);

        void addSet(net.obteren.tags.SetTag tag, net.obteren.datasource.DataSourceNode[] stack, java.util.Locale locale, net.obteren.util.macro.IMacroState macroState);

        bool addQuery(net.obteren.tags.QueryTag tag, net.obteren.datasource.DataSourceNode[] stack);

        string getImport(net.obteren.tags.ImportTag tag, net.obteren.datasource.DataSourceNode[] stack, java.util.Locale locale, net.obteren.util.macro.IMacroState macroState);

        // getData returns an IChartDataSet for a ChartTag, while the other tag methods return
        // strings, streams, iterators or flags.
        net.obteren.chart.datasource.IChartDataSet getData(net.obteren.tags.ChartTag tag, net.obteren.datasource.DataSourceNode[] stack, java.util.Locale locale);
    }
}
