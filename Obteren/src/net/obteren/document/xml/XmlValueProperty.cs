/*
 * Defines XML-bound value properties for string, double, int and boolean values. Each property
 * writes its value as a "val" attribute by overriding the base getter. Each one copies every value
 * passed to its setter into a private field that mapping ignores. Each type names a marshal
 * adapter through its type-level attribute. All four adapters inherit PropertyMarshalAdapter,
 * which turns an unset property into null when writing and passes values through unchanged when
 * reading. The assign methods copy a value from another property of the same kind only when that
 * source reports isSet(), so unset sources leave the target untouched.
 */
using System;
using System.Runtime.Serialization;

namespace net.obteren.document.xml
{

	using javax.xml.bind.annotation;
	using javax.xml.bind.annotation.adapters;

    /// <summary>
    /// The adapter attribute sends every use of this type through XmlValueMarshalAdapter, so unset
    /// values marshal to null.
    /// </summary>
    [Serializable]
    [XmlJavaTypeAdapter(value:typeof(net.obteren.document.xml.XmlValueProperty.XmlValueMarshalAdapter))]
    public class XmlValueProperty : StringProperty
    {
        /// <summary>
        /// Marked transient so mapping does not bind it a second time, next to the "val" attribute
        /// on the getter.
        /// </summary>
        [XmlTransient]
        protected internal string value;

        /// <summary>
        /// A public no-argument constructor lets the XML binding create instances during
        /// unmarshalling.
        /// </summary>
        public XmlValueProperty()
        {
            
        }

        /// <summary>
        /// This override only exists to carry the attribute mapping. The value itself still comes
        /// from the base class.
        /// </summary>
        [XmlAttribute(name = "val")]
        public override string getValue()
        {
            return base.getValue();
        }

        /// <summary>
        /// The base class is updated first, then the shadow field, so both hold the same string
        /// after each call.
        /// </summary>
        public override void setValue(string setValue)
        {
            base.setValue(setValue);
            this.value = setValue;
        }

        /// <summary>
        /// The source must not be null. If the source is unset, the current value is kept instead
        /// of being overwritten with an empty one.
        /// </summary>
        public virtual void assign(XmlValueProperty assignFrom)
        {
            if (assignFrom.isSet())
            {
                this.setValue(assignFrom.getValue());
            }
        }

        /// <summary>
        /// Lets .NET serialization rebuild the object by passing the stored data to the base class.
        /// </summary>
        protected XmlValueProperty(SerializationInfo info, StreamingContext context)
        : base(info, context)
        {
        }

        /// <summary>
        /// Works the same way as the string version, but for a double value stored in a private
        /// field.
        /// </summary>
        [Serializable]
        [XmlJavaTypeAdapter(value:typeof(net.obteren.document.xml.XmlValueProperty.XmlDoubleProperty.DoubleMarshalAdapter))]
        public class XmlDoubleProperty : DoubleProperty
        {
            [XmlTransient]
            private double value;

            [XmlAttribute(name = "val")]
            public override double getValue()
            {
                return base.getValue();
            }

            public override void setValue(double setValue)
            {
                base.setValue(setValue);
                this.value = setValue;
            }

            public XmlDoubleProperty()
            {
                
            }

            /// <summary>
            /// For example, a set source holding 2.5 makes this hold 2.5, while an unset source
            /// leaves the current value unchanged.
            /// </summary>
            public virtual void assign(XmlValueProperty.XmlDoubleProperty assignFrom)
            {
                if (assignFrom.isSet())
                {
                    setValue(assignFrom.getValue());
                }
            }

            protected XmlDoubleProperty(SerializationInfo info, StreamingContext context)
            : base(info, context)
            {
            }

            /// <summary>
            /// Adds no behaviour of its own. It exists so the type-level attribute can name an
            /// adapter specific to this type.
            /// </summary>
            public class DoubleMarshalAdapter : XmlValueProperty.PropertyMarshalAdapter
            {
                protected internal DoubleMarshalAdapter()
                {
                }
            }
        }

        /// <summary>
        /// Works the same way as the double variant, for int values.
        /// </summary>
        [Serializable]
        [XmlJavaTypeAdapter(value:typeof(net.obteren.document.xml.XmlValueProperty.XmlIntProperty.IntMarshalAdapter))]
        public class XmlIntProperty : IntProperty
        {
            [XmlTransient]
            private int value;

            [XmlAttribute(name = "val")]
            public override int getValue()
            {
                return base.getValue();
            }

            public override void setValue(int setValue)
            {
                base.setValue(setValue);
                this.value = setValue;
            }

            public XmlIntProperty()
            {
                
            }

            public virtual void assign(XmlValueProperty.XmlIntProperty assignFrom)
            {
                if (assignFrom.isSet())
                {
                    setValue(assignFrom.getValue());
                }
            }

            protected XmlIntProperty(SerializationInfo info, StreamingContext context)
            : base(info, context)
            {
            }

            public class IntMarshalAdapter : XmlValueProperty.PropertyMarshalAdapter
            {
                protected internal IntMarshalAdapter()
                {
                }
            }
        }

        /// <summary>
        /// Works the same way as the double variant, for bool values.
        /// </summary>
        [Serializable]
        [XmlJavaTypeAdapter(value:typeof(net.obteren.document.xml.XmlValueProperty.XmlBooleanProperty.BooleanMarshalAdapter))]
        public class XmlBooleanProperty : BoolProperty
        {
            [XmlTransient]
            private bool value;

            [XmlAttribute(name = "val")]
            public override bool getValue()
            {
                return base.getValue();
            }

            public override void setValue(bool setValue)
            {
                base.setValue(setValue);
                this.value = setValue;
            }

            public XmlBooleanProperty()
            {
                
            }

            public virtual void assign(XmlValueProperty.XmlBooleanProperty assignFrom)
            {
                if (assignFrom.isSet())
                {
                    setValue(assignFrom.getValue());
                }
            }

            protected XmlBooleanProperty(SerializationInfo info, StreamingContext context)
            : base(info, context)
            {
            }

            public class BooleanMarshalAdapter : XmlValueProperty.PropertyMarshalAdapter
            {
                protected internal BooleanMarshalAdapter()
                {
                }
            }
        }

        /// <summary>
        /// The adapter named by XmlValueProperty's own type attribute. All of its behaviour comes
        /// from PropertyMarshalAdapter.
        /// </summary>
        public class XmlValueMarshalAdapter : XmlValueProperty.PropertyMarshalAdapter
        {
            protected internal XmlValueMarshalAdapter()
            {
            }
        }

        /// <summary>
        /// The property is both the bound type and the value type, so the adapter only filters and
        /// never converts.
        /// </summary>
        public class PropertyMarshalAdapter : XmlAdapter
        {
            public virtual Property marshal(Property property)
            {
                // A null or unset property marshals to null, which the XML binding treats as
                // having no value to write.
                if (property == null || !property.isSet())
                {
                    return null;
                }
                return property;
            }

            /// <summary>
            /// Passes the property back unchanged. Whether it counts as set depends on the
            /// afterUnmarshal callback, not on this method.
            /// </summary>
            public virtual Property unmarshal(Property property)
            {
                return property;
            }

            /// <summary>
            /// The untyped overrides called by the binding cast to Property and delegate to the
            /// typed methods above.
            /// </summary>
            public override object marshal(object obj)
            {
                return this.marshal((Property)obj);
            }

            public override object unmarshal(object obj)
            {
                return this.unmarshal((Property)obj);
            }

            protected internal PropertyMarshalAdapter()
            {
            }
        }
    }
}
