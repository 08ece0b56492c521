using System;
using System.ComponentModel;

// This file contains the following class declarations:
// - PropertySpecificationEventArgs
// - PropertySpecificationValuesListTypeConverter

namespace Ixberia.net.obteren.utils.forms
{
    /// <summary>
    /// Event argument class for handling Property events that an
    /// object of a ProeprtySpecification type may raise.
    /// </summary>
    public class PropertySpecificationEventArgs : System.EventArgs
    {
        /// <summary>
        /// The ProeprtySpecification value this event is being raised for.
        /// </summary>
        public PropertySpecification Property { get; private set; }

        /// <summary>
        /// The object value this event represents. This object represents
        /// the value to be set or retrieved, depending on whether the event
        /// object this instance of event arguments is being passed to
        /// is handling the Getting or Setting scenario.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Constructor taking a ProeprtySpecification and value.
        /// </summary>
        /// <param name="property">The ProeprtySpecification for this event</param>
        /// <param name="val">The requested or calculated value</param>
        public PropertySpecificationEventArgs(PropertySpecification property, object val)
        {
            this.Property = property;
            this.Value = val;
        }
    }

    /// <summary>
    /// A type converter capable of extracting a list of values from a 
    /// ProeprtySpecification instance and make them available to e.g. the 
    /// PropertyGrid control.
    /// </summary>
    public class PropertySpecificationValuesListTypeConverter : StringConverter
    {
        /// <summary>
        /// When the descriptor is not ours, this returns true so the grid still calls
        /// GetStandardValues. That method can unwrap the grid's copied descriptor.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            var ps = GetPropSpec(context);
            if (ps == null)
            {
                Trap.trap();
                return true;
            }

            // Support standard values only if there are any.
            return ps.ValueList != null && ps.ValueList.Count > 0;
        }

        /// <summary>
        /// Exclusive means the grid accepts only listed values. IsValueListPlus allows free text
        /// beside the list.
        /// </summary>
        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            var ps = GetPropSpec(context);
            if (ps == null)
            {
                Trap.trap();
                return true;
            }

            // return false if the list is not to be taken as exclusive.
            return !ps.IsValueListPlus;
        }

        /// <summary>
        /// Returns null for any other descriptor type, including the grid's copy that
        /// GetStandardValues unwraps.
        /// </summary>
        static PropertySpecification GetPropSpec(ITypeDescriptorContext context)
        {
            var ps = context.PropertyDescriptor as PropertySpecificationDescriptor;
            if (ps != null)
                return ps.Specification;

            Trap.trap();
            return null;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Only descriptors whose component type is PropertySpecification are served. Anything
            // else gets the base converter's default values.
            if (context == null || context.PropertyDescriptor == null ||
                context.PropertyDescriptor.ComponentType == null ||
                context.PropertyDescriptor.ComponentType != typeof(PropertySpecification))
            {
                Trap.trap();
                return base.GetStandardValues(context);
            }

            var propSpecDescriptor = context.PropertyDescriptor as PropertySpecificationDescriptor;
            if (propSpecDescriptor == null)
            {
                // Special case. When adding a property to the grid, it somehow
                // makes a copy of the PropertyDescriptors. This copy is not of
                // the same type as the original. We can get our hands on the
                // original, though, via reflection.

                System.Reflection.PropertyInfo indexerInfo = context.PropertyDescriptor.GetType().GetProperty("Item");
                // The copy must expose an indexer named Item whose entry 0 is the original
                // descriptor. Without one there is nothing to unwrap.
                if (indexerInfo == null)
                    return base.GetStandardValues(context);

                // Any reflection failure falls back to the base values, e.g. a wrong index, or the
                // indexer throwing (wrapped in TargetInvocationException).
                try
                {
                    propSpecDescriptor = indexerInfo.GetValue(context.PropertyDescriptor, new object[] { 0 }) as PropertySpecificationDescriptor;

                    if (propSpecDescriptor == null)
                        return base.GetStandardValues(context);
                }
                catch
                {
                    return base.GetStandardValues(context);
                }
            }

            var ps = propSpecDescriptor.Specification;
            // An empty list is treated like no list. This matches GetStandardValuesSupported
            // returning false for it.
            if (ps == null || ps.ValueList == null || ps.ValueList.Count <= 0)
            {
                Trap.trap();
                return base.GetStandardValues(context);
            }

            // Return the standard values as specified by the set of values available.
            return new TypeConverter.StandardValuesCollection(ps.ValueList);
        }
    }
}
