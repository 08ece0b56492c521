/*
 * Implements SUM by evaluating each non-null argument as an array and adding every numeric element
 * with a NumberExtender in sum mode. The first error value found in any element is returned at
 * once, so no partial sum comes back.
 */
namespace net.obteren.util.macro.tokens;
using System;
using net.obteren.datasource;
using net.obteren.xmlreport;
public class SumToken : FuncToken
{
	public SumToken() : base(1) {
		functionName = "SUM";
		functionFullName = "SUM(number1,number2,...)";
		functionDescription = "Adds all the numbers in a range of values.";
		numberOfArguments = new java.lang.Integer(-255);
		argumentName = new String[]{"Number"};
		argumentDescription = new String[]{"number1,number2,... are 1 to 255 numbers to sum. Logical " + "values and text are ignored, included if types as arguments"};
		argumentType = new String[]{"number"};
		category = "Math & Trig";
	}
	public override bool isUnary() {
		return true;
	}
	internal override Object evalIn(DataSourceNode xmlNode, DataSourceNode[] allRecords, java.util.Locale locale, ReportProperties props) {
		net.obteren.util.number.NumberExtender retVal = new net.obteren.util.number.NumberExtender(net.obteren.util.number.NumberExtender.OP_SUM, props);
		for (int i = 0; i != tokens.size(); i++) {
			Token parameter = (Token) tokens.get(i);
			if (isNull(parameter)) {
				continue;
			}
			Object[] vals = parameter.evalArray(xmlNode, allRecords, locale, props);
			for (int v = 0; v != vals.Length; v++) {
				Object val = vals[v];
				// Once isErrorParams reports an error message, that message becomes the whole
				// result and the remaining elements are never looked at.
				String msg = isErrorParams(val);
				if (msg != null) {
					return msg;
				}
				// An element that is still not a Number after ArithToken.convertNull is skipped,
				// so SUM(1,"a",2) returns 3 as long as "a" stays a string.
				val = ArithToken.convertNull(val);
				if (!(val is java.lang.Number)) {
					continue;
				}
				retVal.add((java.lang.Number) val);
			}
		}
		return retVal.sum();
	}
}
