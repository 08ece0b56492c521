/*
 * A query helper for a data source. getQueryResults turns two strings into an
 * IDataSourceResultSet, and selectNodes returns an Iterator for such a result set.
 * substituteVariables takes a string array, an object array, a string and a List of VarResults and
 * returns a string. fixQuery takes a query string and an IDataSourceResultRow and returns a
 * string.
 */
using System;
using IKVM.Attributes;

namespace net.obteren.datasource.abstract_datasource {
    public interface IDataSourceQueryHelper {
        java.util.Iterator selectNodes(net.obteren.datasource.abstract_datasource.IDataSourceResultSet idsrs);

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        string valueToString(object obj);

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        net.obteren.datasource.abstract_datasource.IDataSourceResultSet getQueryResults(string str1, string str2);

        /// <summary>
        /// The list argument holds VarResults entries, as the Java signature records.
        /// </summary>
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        [Signature("([Ljava/lang/String;[Ljava/lang/Object;Ljava/lang/String;Ljava/util/List<Lnet/obteren/datasource/abstract_datasource/VarResults;>;)Ljava/lang/String;")]
        string substituteVariables(string[] strarr, object[] objarr, string str, java.util.List l);

        bool isValidSet(object obj);

        string getValueFromKey(object obj);

        bool isValidQuery(string str);

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        string fixQuery(string str, net.obteren.datasource.abstract_datasource.IDataSourceResultRow idsrr);

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        object resultSetToString(string str);
    }
}
