namespace net.obteren.utils.ado
{
    /// <summary>
    /// A table and its columns.
    /// </summary>
    public class WrTable : WrBaseTable
    {
        public WrTable(string schema, string name, string description, bool isSystem, WrColumn[] columns)
            : base(schema, name, description, isSystem, columns)
        {
        }
    }
}
