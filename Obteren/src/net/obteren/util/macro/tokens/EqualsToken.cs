/*
 * Implements the == operator. The static areEqual holds the comparison, so any token with two
 * operands can reuse it. Operands are evaluated to scalars and tested in a fixed order: nulls,
 * unwrapping of one-element arrays, error values, Booleans, Numbers, IxriZa values after tryParse,
 * and finally their text forms.
 */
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
    
		public static object areEqual(Token tok, DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			object left = tok.getToken(0).evalScalar(topNode, nodeStack, locale, properties);
			object right = tok.getToken(1).evalScalar(topNode, nodeStack, locale, properties);
            // Two nulls are equal, while a null against any value, even an empty string, is not.
            if (left == null && right == null)
                return Boolean.TRUE;
            if (left == null || right == null)
                return Boolean.FALSE;
            // A one-element array compares as its element. A longer or empty array is unequal to
            // anything, even an identical array.
            if (left is object[])
            {
                object[] objArray = (object[]) left;
                if (objArray.Length != 1)
                    return Boolean.FALSE;
                left = objArray[0];
            }
            if (right is object[])
            {
                object[] objArray = (object[]) right;
                if (objArray.Length != 1)
                    return Boolean.FALSE;
                right = objArray[0];
            }
			string errorParams = tok.isErrorParams(left, right);
            if (errorParams != null)
                return errorParams;
            if (left is Boolean && right is Boolean)
                return ((Boolean) left).booleanValue() == ((Boolean) right).booleanValue() ? Boolean.TRUE : Boolean.FALSE;
            // Numbers compare by value through NumberUtils.compare, which receives the
            // "use.decimal" property.
            if (left is Number && right is Number)
                return net.obteren.util.number.NumberUtils.compare((Number) left, (Number) right, properties.getBoolean("use.decimal")) == 0 ? Boolean.TRUE : Boolean.FALSE;
            // tryParse runs on both sides before the text comparison, so the ToString below uses
            // whatever tryParse returned.
            left = IxriZa.tryParse(left);
            right = IxriZa.tryParse(right);
            if (left is IxriZa && right is IxriZa)
                return Boolean.valueOf(java.lang.Object.instancehelper_equals(left, right));
            // Values of mixed types that reach this point match only when their texts are
            // identical under an ordinal, case-sensitive comparison.
            return left.ToString().Equals(right.ToString()) ? Boolean.TRUE : Boolean.FALSE;
        }
    }
}
