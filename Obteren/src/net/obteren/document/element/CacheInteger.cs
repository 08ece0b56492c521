using System;

namespace net.obteren.document.element
{
    /// <summary>Used in ElementContentControl to allow it to be cached with int values.</summary>
    [Serializable]
    public class CacheInteger : Object
    {
        /// <summary>Construct new instance of CacheInteger. </summary>
        /// <param name="value">The value to cache.</param>
        public CacheInteger( global::java.lang.Integer value )
        {
            this.value = value;
        }

        /// <summary>
        /// Nullable so that "no value" can be cached as distinct from 0.
        /// </summary>
        private global::java.lang.Integer value;

        /// <summary>Returns the value cached in this.</summary>
        /// <returns> A int.</returns>
        public virtual global::java.lang.Integer getValue()
        {
            return value;
        }
    }
}
