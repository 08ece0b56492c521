namespace ObterenInterfaces.net.obteren.datasource
{
    /// <summary>
    /// Settings of a data source as the API and the programs name them.
    /// </summary>
    public static class DataSourceWrapper
    {
        /// <summary>
        /// How the values of variables go into a SQL select, with the engine's codes
        /// (BaseTag.PARAM_MODE_*, the "sql.parameters" values substitution, parameters,
        /// parameters.always).
        /// </summary>
        public enum PARAM_MODE
        {
            /// <summary>The values are written into the select's text.</summary>
            PARAM_SUBSTITUTION = 0,
            /// <summary>The values go in as parameters where the select allows them, else as text.</summary>
            PARAM_PLUS = 1,
            /// <summary>The values always go in as parameters.</summary>
            PARAM_ONLY = 2
        }
    }
}
