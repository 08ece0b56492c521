using System.Collections;
using System.Diagnostics.CodeAnalysis;

namespace Ixberia.net.obteren.utils.forms
{
    /// <summary>
    /// This class provides a unique implementation of a PropertyBag,
    /// though nevertheless implemented in terms of its base class.
    /// PropertyTable consists of a string hash table of values, 
    /// which is enumerated by the property specification list passed in.
    /// </summary>
    public class PropertyTable : PropertyBag
    {
        /// <summary>
        /// Values are keyed by property name; specifications sharing a Name share one slot.
        /// </summary>
        public PropertyTable()
        {
            PropertyValues = new Hashtable();
        }

        /// <summary>
        /// Returns a collection of the current property values.
        /// </summary>
        public Hashtable PropertyValues { get; }

        /// <summary>
        /// Provides an indexer to manage internal properties. This indexer
        /// keys into the PropertyValues hash property.
        /// </summary>
        public object this[string key]
        {
            // Hashtable returns null for a missing key, so unset properties read as null. The
            // setter adds or replaces.
            get { return PropertyValues[key]; }
            set { PropertyValues[key] = value; }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0", Justification = "Ignore")]
        protected internal override void OnGetValue(PropertySpecificationEventArgs e)
        {
            // Value is filled before base.OnGetValue runs, so the base sees the stored value.
            e.Value = PropertyValues[e.Property.Name];
            base.OnGetValue(e);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0", Justification = "Ignore")]
        protected internal override void OnSetValue(PropertySpecificationEventArgs e)
        {
            // Stored before base.OnSetValue runs, so the table already holds the new value then.
            PropertyValues[e.Property.Name] = e.Value;
            base.OnSetValue(e);
        }
    }
}
