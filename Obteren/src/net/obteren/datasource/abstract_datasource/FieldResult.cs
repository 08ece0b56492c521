namespace net.obteren.datasource.abstract_datasource
{
    /// <summary>
    /// A field value together with its mode.
    /// </summary>
    public class FieldResult
    {
        /// <summary>The mode of a value that is a result set (or a query to run): the node reads it as a query.</summary>
        public const int RESULT_SET = 0;

        /// <summary>The mode of a plain value.</summary>
        public const int SIMPLE_VALUE = 1;

        private object value;

        private int mode;

        /// <summary>
        /// Holds a value with an integer mode; both are fixed once constructed and never changed
        /// here.
        /// </summary>
        public FieldResult(object value, int mode)
        {
            this.value = value;
            this.mode = mode;
        }

        public virtual object getValue()
        {
            return value;
        }

        public virtual int getMode()
        {
            return mode;
        }
    }
}
