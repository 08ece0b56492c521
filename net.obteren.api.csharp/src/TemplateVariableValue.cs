namespace net.obteren.api.csharp
{
    /// <summary>
    /// One value of a template variable (a default or an allowed value): where it comes from, its
    /// label and the value itself, as a .NET value.
    /// </summary>
    public class TemplateVariableValue
    {
        /// <summary>Where a value comes from, in the order of the engine's VALUE_REFERENCE.</summary>
        public enum VALUE_REFERENCE
        {
            LITERAL,
            PARAM_VALUE,
            SELECT
        }

        public TemplateVariableValue(VALUE_REFERENCE valueReference, object value)
        {
            ValueReference = valueReference;
            Value = value;
            Label = string.Empty;
        }

        /// <summary>
        /// The engine's value: its Java value becomes the .NET one (a Long a long, a BigDecimal a
        /// decimal, a date a DateTime...).
        /// </summary>
        public TemplateVariableValue(net.obteren.xmlreport.TemplateVariableValue src)
        {
            ValueReference = (VALUE_REFERENCE)src.getValueReference().ordinal();
            Label = src.getLabel();
            Value = net.obteren.env.ObterenWrapper.box(src.getValue());
        }

        public string Label { get; }

        public VALUE_REFERENCE ValueReference { get; }

        public object Value { get; }
    }
}
