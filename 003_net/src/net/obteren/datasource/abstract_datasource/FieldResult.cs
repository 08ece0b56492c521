namespace net.obteren.datasource.abstract_datasource
{
    /// <summary>
    /// A field value together with its mode.
    /// </summary>
    public class FieldResult
    {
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
