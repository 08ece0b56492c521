using System;
using net.obteren.utils.ado;

namespace Ixberia.net.obteren.utils.ado.SPList.custom {
    /// <summary>
    /// A table.
    /// </summary>
    public class WrSPListTable : WrTable {
        /// <summary>
        /// The list Guid.
        /// </summary>
        private string listId;

        /// <summary>
        /// Loads a table.
        /// </summary>
        /// <param name="title">The table name.</param>
        /// <param name="description">The table description (maybe blank)</param>
        /// <param name="id">The Guid.</param>
        /// <param name="isSystem">True if a system table.</param>
        /// <param name="columns">The columns in the table.</param>
        public WrSPListTable(string title, string description, string id, bool isSystem, WrColumn[] columns)
            : base(null, title, description, isSystem, columns) {
            // The id is kept exactly as given. No check is made that it is a valid Guid.
            listId = id;
        }

        /// <summary>
        /// The identifs for the list.
        /// </summary>
        public string ListID {
            // This returns the id string passed to the constructor, unchanged.
            get { return listId; }
        }
    }
}
