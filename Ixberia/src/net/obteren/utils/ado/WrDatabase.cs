namespace net.obteren.utils.ado
{
    /// <summary>
    /// What IWrDatabase.LoadMetadata reports as it goes.
    /// </summary>
    public static class WrDatabase
    {
        /// <summary>
        /// The kind of element being loaded.
        /// </summary>
        public enum TYPE
        {
            /// <summary>Loading of the database starts (name is the database).</summary>
            START,
            /// <summary>The tables are being read.</summary>
            TABLES,
            /// <summary>One table (name is the table).</summary>
            TABLE,
            /// <summary>One column of a table (name is "table.column").</summary>
            TABLE_COLUMN,
            /// <summary>The views are being read.</summary>
            VIEWS,
            /// <summary>One view (name is the view).</summary>
            VIEW,
            /// <summary>The stored procedures are being read.</summary>
            PROCEDURES,
            /// <summary>One stored procedure (name is the procedure).</summary>
            PROCEDURE,
            /// <summary>One parameter of a stored procedure.</summary>
            PARAMETER,
        }

        /// <summary>
        /// Called as loading the metadata progresses.
        /// </summary>
        /// <param name="type">What is being loaded.</param>
        /// <param name="name">The name of what is being loaded (may be null).</param>
        public delegate void LoadStatus(TYPE type, string name);
    }
}
