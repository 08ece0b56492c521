using IKVM.Attributes;

namespace net.obteren.datasource {
    /// <summary>
    /// Implements Cloneable, and clone is redeclared to return DataSourceNode, so copies need no
    /// cast.
    /// </summary>
    [Implements(new string[] {"java.lang.Cloneable"})]
    public interface DataSourceNode : java.lang.Cloneable.__Interface {
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        net.obteren.datasource.DataSourceIterator getIterator();

        bool isLiteralDataSourceNode();

        net.obteren.datasource.DataSourceProvider getDataSourceProvider();

        // getNativeVariable, isSelect and getDatasourceState declare no exception, unlike most
        // members here, which throw DataSourceException.
        object getNativeVariable(net.obteren.datasource.DataSourceNode[] dsnarr, string str);

        bool isSelect(string str, bool b);

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        string getLink(net.obteren.tags.BaseTag bt, net.obteren.datasource.DataSourceNode[] dsnarr);

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        bool isExistingNode(net.obteren.tags.BaseTag bt, net.obteren.datasource.DataSourceNode[] dsnarr);

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        bool evaluate(string str, net.obteren.datasource.DataSourceNode[] dsnarr, net.obteren.util.macro.IMacroState ims);

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        void close();

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        object getCursor();

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        object[] getVariableValue(string str, net.obteren.datasource.DataSourceNode[] dsnarr, java.util.Locale l);

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        object[] getEquationData(string str, net.obteren.datasource.DataSourceNode[] dsnarr, java.util.Locale l);

        // This getQueryMode declares DataSourceException, while the DataSourceProvider method with
        // the same parameters declares none.
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        int getQueryMode(string str, net.obteren.tags.BaseTag bt);

        net.obteren.debug.DebugDatasourceState getDatasourceState(net.obteren.datasource.DataSourceNode[] dsnarr);

        net.obteren.datasource.DataSourceNode clone();
    }
}
