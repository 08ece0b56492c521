using ObterenInterfaces.net.obteren.api.csharp;

namespace net.obteren.api.csharp
{
    /// <summary>
    /// Limits and current value of one template property, read on demand from the engine object.
    /// </summary>
    public class PropertyValue
    {
        /// <summary>
        /// Every member reads through this object, so values reflect the engine at the time of each
        /// call.
        /// </summary>
        private net.obteren.xmlreport.PropertyValue proxy;

        internal PropertyValue(net.obteren.xmlreport.PropertyValue proxy)
        {
            this.proxy = proxy;
        }

        /// <summary>
        /// Return the value as a string.
        /// </summary>
        public string StringValue => proxy.stringValue();

        /// <summary>
        /// Return the value as an integer.
        /// </summary>
        public int IntValue => proxy.intValue();

        /// <summary>
        /// Return the value as a boolean.
        /// </summary>
        public bool BoolValue => proxy.boolValue();

        /// <summary>
        /// Returns true or false depending on whether the value is composed of bit flags ORed together.
        /// </summary>
        public bool IsAllowedAreFlags => proxy.isAllowedAreFlags();

        /// <summary>
        /// Return the range of allowed values. If it is enums, will return all enum values ("" if none).
        /// If a boolean, will return the two values for true then false. Will return null
        /// if unbounded. Never returns null is type is INTEGER.
        /// </summary>
        public string[] AllowedValues => proxy.getAllowedValues();

        /// <summary>
        /// Return the minium acceptable INTEGER value.
        /// If the property is not an integer, will return -1.
        /// <returns>minium INTEGER value.</returns>
        /// </summary>
        public int Min => proxy.getMin();

        /// <summary>
        /// Return the maximum acceptable INTEGER value.
        /// If the property is not an integer, will return -1.
        /// <returns>maximum INTEGER value.</returns>
        /// </summary>
        public int Max => proxy.getMax();
    }
}
