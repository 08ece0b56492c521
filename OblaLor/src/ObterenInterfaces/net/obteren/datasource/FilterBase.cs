namespace ObterenInterfaces.net.obteren.datasource
{
    /// <summary>
    /// Base of the filters a designer puts on a select: the order it asks the rows in.
    /// </summary>
    public abstract class FilterBase
    {
        /// <summary>The order of the rows.</summary>
        public enum SORT_ORDER
        {
            /// <summary>As the select gives them.</summary>
            ORDER_NONE,
            ORDER_ASCENDING,
            ORDER_DESCENDING
        }

        /// <summary>The order the filter asks for.</summary>
        public SORT_ORDER Sort { get; set; }
    }
}
