using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

// This file contains the following class declarations:
// - PropertySpecification
// - PropertyBag
// - PropertySpecificationDescriptor

namespace Ixberia.net.obteren.utils.forms
{
    /// <summary>
    /// The description of one property of a PropertyBag: its name, type and how a PropertyGrid shows it.
    /// </summary>
    public class PropertySpecification
    {
        /// <param name="name">The name of the property.</param>
        /// <param name="type">The type of its value.</param>
        /// <param name="category">The category it is shown under (null for none).</param>
        /// <param name="description">The help text (null for none).</param>
        /// <param name="defaultValue">The default value (null for none).</param>
        public PropertySpecification(string name, Type type, string category, string description, object defaultValue)
        {
            Name = name;
            Type = type;
            Category = category;
            Description = description;
            DefaultValue = defaultValue;
        }

        public string Name { get; }

        public Type Type { get; }

        public string Category { get; set; }

        public string Description { get; set; }

        public object DefaultValue { get; set; }

        /// <summary>
        /// The values offered in a drop down list (null for none).
        /// </summary>
        public ICollection ValueList { get; set; }

        /// <summary>
        /// True if a value not in ValueList may be typed in too.
        /// </summary>
        public bool IsValueListPlus { get; set; }
    }

    /// <summary>
    /// An object whose properties are given at run time (Properties) and whose values are read and written through
    /// OnGetValue and OnSetValue (the GetValue and SetValue events); a PropertyGrid shows it like any object.
    /// </summary>
    public class PropertyBag : ICustomTypeDescriptor
    {
        /// <summary>
        /// The properties, in the order they are given.
        /// </summary>
        public List<PropertySpecification> Properties { get; } = new List<PropertySpecification>();

        /// <summary>
        /// Raised to read the value of a property into e.Value.
        /// </summary>
        public event EventHandler<PropertySpecificationEventArgs> GetValue;

        /// <summary>
        /// Raised when the value of a property (e.Value) is set.
        /// </summary>
        public event EventHandler<PropertySpecificationEventArgs> SetValue;

        protected internal virtual void OnGetValue(PropertySpecificationEventArgs e)
        {
            GetValue?.Invoke(this, e);
        }

        protected internal virtual void OnSetValue(PropertySpecificationEventArgs e)
        {
            SetValue?.Invoke(this, e);
        }

        #region ICustomTypeDescriptor

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            List<PropertyDescriptor> descriptors = new List<PropertyDescriptor>();
            foreach (PropertySpecification spec in Properties)
            {
                List<Attribute> attrs = new List<Attribute>();
                if (spec.Category != null)
                    attrs.Add(new CategoryAttribute(spec.Category));
                if (spec.Description != null)
                    attrs.Add(new DescriptionAttribute(spec.Description));
                if (spec.DefaultValue != null)
                    attrs.Add(new DefaultValueAttribute(spec.DefaultValue));
                if (spec.ValueList != null)
                    attrs.Add(new TypeConverterAttribute(typeof(PropertySpecificationValuesListTypeConverter)));
                if (attributes != null)
                    attrs.AddRange(attributes);
                descriptors.Add(new PropertySpecificationDescriptor(spec, this, attrs.ToArray()));
            }
            return new PropertyDescriptorCollection(descriptors.ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(new Attribute[0]);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return null;
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion
    }

    /// <summary>
    /// The PropertyDescriptor of a PropertySpecification: it reads and writes the value through its PropertyBag.
    /// </summary>
    public class PropertySpecificationDescriptor : PropertyDescriptor
    {
        private readonly PropertyBag bag;

        public PropertySpecificationDescriptor(PropertySpecification specification, PropertyBag bag, Attribute[] attributes)
            : base(specification.Name, attributes)
        {
            Specification = specification;
            this.bag = bag;
        }

        public PropertySpecification Specification { get; }

        public override Type ComponentType => Specification.GetType();

        public override bool IsReadOnly => Attributes.Matches(ReadOnlyAttribute.Yes);

        public override Type PropertyType => Specification.Type;

        public override bool CanResetValue(object component)
        {
            return Specification.DefaultValue != null && !Specification.DefaultValue.Equals(GetValue(component));
        }

        public override object GetValue(object component)
        {
            PropertySpecificationEventArgs e = new PropertySpecificationEventArgs(Specification, null);
            bag.OnGetValue(e);
            return e.Value;
        }

        public override void ResetValue(object component)
        {
            SetValue(component, Specification.DefaultValue);
        }

        public override void SetValue(object component, object value)
        {
            bag.OnSetValue(new PropertySpecificationEventArgs(Specification, value));
        }

        public override bool ShouldSerializeValue(object component)
        {
            object value = GetValue(component);
            return Specification.DefaultValue == null ? value != null : !Specification.DefaultValue.Equals(value);
        }
    }
}
