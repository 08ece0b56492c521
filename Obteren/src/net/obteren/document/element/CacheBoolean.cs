using System;

namespace net.obteren.document.element
{
    /// <summary>Used in ElementContentControlCheckbox to allow it to be cached with boolean values.</summary>
    [Serializable]
    public class CacheBoolean : Object
    {
        /// <summary>Construct new instance of CacheBoolean. </summary>
        /// <param name="value">The value to cache.</param>
        public CacheBoolean( global::java.lang.Boolean value )
        {
            this.value = value;
        }

        /// <summary>
        /// Nullable so that "no value" can be cached as distinct from false.
        /// </summary>
        private global::java.lang.Boolean value;

        /// <summary>Returns the value cached in this.</summary>
        /// <returns>A Boolean.</returns>
        public virtual global::java.lang.Boolean getValue()
        {
            return value;
        }
    }
}
