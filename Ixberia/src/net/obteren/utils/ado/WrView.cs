/*
 * Models a database view by passing all of its metadata unchanged to WrBaseTable.
 */
namespace net.obteren.utils.ado
{
    public class WrView : WrBaseTable
    {
        public WrView(string schema, string name, string description, bool isSystem, WrColumn[] columns)
            : base(schema, name, description, isSystem, columns)
        {
        }
    }
}
