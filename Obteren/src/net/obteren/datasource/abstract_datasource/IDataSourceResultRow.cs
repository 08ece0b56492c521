/*
 * One result row whose fields can be read as a Map from String to Object, as a name array, by
 * position through getFieldName, or through getFieldEx and getValue.
 */
using System;
using IKVM.Attributes;

namespace net.obteren.datasource.abstract_datasource {
    public interface IDataSourceResultRow {

        [Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
        java.util.Map getAllFields();

        string[] getFieldNames();

        /// <summary>
        /// The two getFieldEx overloads differ only in the first argument, a string in one and an
        /// int in the other, and both return a FieldResult.
        /// </summary>
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        net.obteren.datasource.abstract_datasource.FieldResult getFieldEx(string str1, int i, string str2);

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        object getValue(int i, string str);

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        net.obteren.datasource.abstract_datasource.FieldResult getFieldEx(int i1, int i2, string str);

        string getFieldName(int i);

        string getQuery();

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        string getUniquePath();
    }
}
