using java.lang;
using java.util;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.util.number;
using net.obteren.xmlreport;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.datasource;
using net.obteren.util;
using net.obteren;

namespace net.obteren.util.macro.tokens
{
    public class EqualsToken : LogicToken
    {
        public EqualsToken() : base(4)
        {
        }

        internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
        {
            return areEqual(this, topNode, nodeStack, locale, properties);
        }

        public override string toString()
        {
            return "==";
        }
    
		/// <summary>
		/// Shared equality rule; it may be used by other tokens, so any change here changes them
		/// too. Two nulls are equal, and one null is never equal.
		/// </summary>
		public static object areEqual(Token tok, DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			object obj1 = tok.getToken(0).evalScalar(topNode, nodeStack, locale, properties);
			object obj2 = tok.getToken(1).evalScalar(topNode, nodeStack, locale, properties);
            if (obj1 == null && obj2 == null)
                return Boolean.TRUE;
            if (obj1 == null || obj2 == null)
                return Boolean.FALSE;
            // A one-element array counts as its scalar value; a longer array never equals
            // anything, even an identical array.
            if (obj1 is object[])
            {
                object[] objArray = (object[]) obj1;
                if (objArray.Length != 1)
                    return Boolean.FALSE;
                obj1 = objArray[0];
            }
            if (obj2 is object[])
            {
                object[] objArray = (object[]) obj2;
                if (objArray.Length != 1)
                    return Boolean.FALSE;
                obj2 = objArray[0];
            }
			// Error markers are checked only after unwrapping, so a marker held in a one-element
			// array is still caught.
			string errorParams = tok.isErrorParams(obj1, obj2);
            if (errorParams != null)
                return errorParams;
            if (obj1 is Boolean && obj2 is Boolean)
                return ((Boolean) obj1).booleanValue() == ((Boolean) obj2).booleanValue() ? Boolean.TRUE : Boolean.FALSE;
            // Numbers compare by value through NumberUtils, so Integer 2 equals Double 2.0.
            if (obj1 is Number && obj2 is Number)
                return net.obteren.util.number.NumberUtils.compare((Number) obj1, (Number) obj2, properties.getBoolean("use.decimal")) == 0 ? Boolean.TRUE : Boolean.FALSE;
            // Values that are not both numbers or both booleans are tried as dates, so two texts
            // naming the same instant can compare equal.
            obj1 = IxriZa.tryParse(obj1);
            obj2 = IxriZa.tryParse(obj2);
            if (obj1 is IxriZa && obj2 is IxriZa)
                return Boolean.valueOf(java.lang.Object.instancehelper_equals(obj1, obj2));
            // Last resort is exact, case-sensitive text comparison, so TRUE against the text
            // "true" is false.
            return obj1.ToString().Equals(obj2.ToString()) ? Boolean.TRUE : Boolean.FALSE;
        }
    }
}
