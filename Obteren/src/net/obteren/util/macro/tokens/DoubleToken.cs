/*
 * Holds a numeric literal as a double and, when the literal came from text, also keeps that text.
 * The text can be parsed with a format pattern whose separator characters are inferred from the
 * pattern. Evaluation yields a one-element array holding either the kept text or the number,
 * depending on getUseStringVal.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;
using java.lang;
using java.text;
using java.util;

namespace net.obteren.util.macro.tokens
{
    public class DoubleToken : ValueToken
    {
        public string stringVal;
        internal double val;

        public DoubleToken(Double val)
        {
            this.val = val.doubleValue();
        }

        public DoubleToken(string val, string inputFormat)
        {
            this.stringVal = val;
            // A null or empty format falls back to Double.parseDouble, which throws
            // NumberFormatException for text it cannot read.
            if (inputFormat != null && !java.lang.String.instancehelper_isEmpty(inputFormat))
                this.val = this.getValue(val, inputFormat);
            else
                this.val = Double.parseDouble(val);
        }

		public virtual double getValue(string val, string inputFormat)
		{
			DecimalFormat decimalFormat = new DecimalFormat();
			DecimalFormatSymbols decimalFormatSymbols = new DecimalFormatSymbols();
			Character decimalSeparator = null;
			Character groupingSeparator = null;
			char[] formatChars = java.lang.String.instancehelper_toCharArray(inputFormat);
			int length = formatChars.Length;
			int index = 0;
			// The scan collects the first two characters that are neither digits nor code 35; any
			// later ones are ignored.
			while (index < length)
			{
				int nonDigit = formatChars[index];
				if (!Character.isDigit((char) nonDigit) && nonDigit != 35)
				{
					if (decimalSeparator == null)
						decimalSeparator = Character.valueOf((char) nonDigit);
					else if (groupingSeparator == null)
						groupingSeparator = Character.valueOf((char) nonDigit);
				}
				++index;
			}
			// With one separator in the pattern, it becomes the decimal separator, as in "0,00".
			// With two, the first becomes the grouping separator and the second the decimal one,
			// so "0,000.00" reads "1,234.50" as 1234.5.
			if (groupingSeparator == null && decimalSeparator != null)
			{
				decimalFormatSymbols.setDecimalSeparator(decimalSeparator.charValue());
			}
			else if (groupingSeparator != null)
			{
				decimalFormatSymbols.setGroupingSeparator(decimalSeparator.charValue());
				decimalFormatSymbols.setDecimalSeparator(groupingSeparator.charValue());
			}
			decimalFormat.setDecimalFormatSymbols(decimalFormatSymbols);
			try
			{
				return decimalFormat.parse(val).doubleValue();
			}
			catch (System.Exception ex)
			{
				// Only Java exceptions from parse lead to the Double.parseDouble fallback below;
				// other exceptions are rethrown.
				if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
					throw;
			}
			return Double.parseDouble(val);
		}

        public override void setNegative()
        {
            this.val = -this.val;
            // This toggles a leading minus on the text, so "5" becomes "-5" and "-5" becomes "5",
            // keeping the text in step with val.
            if (this.stringVal != null)
                this.stringVal = this.stringVal.StartsWith("-", System.StringComparison.Ordinal) ? this.stringVal.Substring(1) : "-" + this.stringVal;
        }

        public override bool isValue()
        {
            return true;
        }

        internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
        {
            object result;
            if (this.getUseStringVal() && this.stringVal != null)
                result = (object) new object[1]
                {
                    (object) this.stringVal
                };
            else
                result = (object) new object[1]
                {
                    (object) Double.valueOf(this.val)
                };
            return result;
        }

        public override string toString()
        {
            // Double.toString gives the text form of the double, for example "2.5", not any kept
            // original text.
            return Double.toString(this.val);
        }
    }
}
