using System.Data;
using net.obteren.utils.ado;

namespace Ixberia.net.obteren.utils.ado.SPList.custom
{
    /// <summary>
    /// A SharePoint List column. The user sees the display title in the Data Connection Editor, otherwise the raw name is used.
    /// </summary>
    public class WrSPListColumn : WrColumn
    {
        /// <summary>
        /// Value (read only).
        /// </summary>
        private string fieldName;

        /// <summary>
        /// The same as the standard constructor, but we also include the raw field name.
        /// </summary>
        /// <param name="name">The column name as exposed to the user, which is usually the display name (for instance, Time Created) or would be {disp name} ({raw fieldname}) if the disp name wasn't unique (for instance "Reply To ({reply_x0020_to})"  when the disp name would be a dup of another internal field and thus not exposed to the user).</param>
        /// <param name="fieldName">The field name. This is the name the provider would use in a From...</param>
        /// <param name="dbType">The .Net data type of the column.</param>
        public WrSPListColumn(string name, string fieldName, DbType dbType)
            : base(name, dbType)
        {
            this.fieldName = fieldName;
        }

        /// <summary>
        /// Gets the field name. This is the name the provider would use in a From...
        /// </summary>
        /// <value>The field name.</value>
        public string FieldName { get { return fieldName; } }
    }
}
