using System;
using net.obteren.env;
using net.obteren.util.datetime;
 
namespace net.obteren.datasource.abstract_datasource
{
/// <summary>
/// Base for a single result row; subclasses supply values, names and the query text. getFieldName
/// relies on getFieldNames, so an out-of-range index throws from the array access.
/// </summary>
public abstract class DataSourceResultRow : IDataSourceResultRow
{
    public abstract object getValue(int row, String field);
 
    public abstract String[] getFieldNames();
 
    public virtual String getFieldName(int index)  
      { return getFieldNames()[index]; }
 
    public abstract FieldResult getFieldEx(String field, int row, String dataParams);
 
    public abstract FieldResult getFieldEx(int field, int row, String dataParams);
 
    public abstract java.util.Map getAllFields();
 
    public abstract  String getQuery();
 
    public abstract String getUniquePath();
 
 	/// Currently all the databases we know about store date values in their own
 	/// formats on jdbc, so we need to convert. oracle is an example. This code
 	/// attempts to parse these non-Java Date formats,
 	/// and convert the, into Java Date values.
    protected internal static object ConvertDateTime(object result) {
        // The value is unboxed before parsing, so boxed wrapper values reach tryParse as plain
        // values.
        return IxriZa.tryParse(ObterenWrapper.unbox(result));
    }
}
 
}
