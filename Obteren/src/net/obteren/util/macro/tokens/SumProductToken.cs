/*
 * Computes a spreadsheet-style SUMPRODUCT for the macro engine: evalIn evaluates each non-null
 * argument as an array, turns its elements into numbers, and keeps the results in a jagged array.
 * Array arguments must all have the same non-zero length, or the call yields "#N/A". It then
 * multiplies the elements at each position across all ranges and adds those products. For example,
 * {1,2,3} and {4,5,6} give 1*4 + 2*5 + 3*6 = 32.
 */
namespace net.obteren.util.macro.tokens;
using System;
using net.obteren.datasource;
using net.obteren.xmlreport;
public class SumProductToken : FuncToken
{
	public SumProductToken() : base(1) {
		functionName = "SUMPRODUCT";
		functionFullName = "SUMPRODUCT(range1,range2,...)";
		functionDescription = "Multiplies corresponding components in the given " + "ranges, and returns the sum of those products.";
		numberOfArguments = new java.lang.Integer(-255);
		argumentName = new String[]{"Range"};
		argumentDescription = new String[]{"range1,range2,... are 1 to 255 ranges for which you " + "want the sumProduct."};
		argumentType = new String[]{"Range"};
		category = "Math & Trig";
	}
	public override bool isUnary() {
		return true;
	}
	internal override Object evalIn(DataSourceNode xmlNode, DataSourceNode[] allRecords, java.util.Locale locale, ReportProperties props) {
		// One slot per argument; non-null arguments fill the slots in order, so skipped null
		// arguments leave only trailing slots unused.
		java.lang.Number[][] values = new java.lang.Number[tokens.size()][];
		int numArgs = 0;
		int filled = 0;
		// With no arguments there is nothing to multiply, so the result is "#N/A" rather than 0.
		if (tokens.size() == 0) {
			return "#N/A";
		}
		for (int i = 0; i < tokens.size(); i++) {
			Token parameter = (Token) tokens.get(i);
			if (isNull(parameter)) {
				continue;
			}
			Object val = parameter.evalArray(xmlNode, allRecords, locale, props);
			if (val is Object[]) {
				Object[] vals = (Object[]) val;
				java.lang.Number[] nums = new java.lang.Number[vals.Length];
				// An empty array has no positions to pair up, so it yields "#N/A".
				if (vals.Length == 0) {
					return "#N/A";
				}
				// The first array argument fixes the expected length, and any later array of a
				// different length yields "#N/A".
				if (numArgs == 0) {
					numArgs = vals.Length;
				}
				else {
					if (vals.Length != numArgs) {
						return "#N/A";
					}
				}
				for (int v = 0; v < vals.Length; v++) {
					Object n = vals[v];
					if (n is java.lang.Number) {
						nums[v] = (java.lang.Number) n;
					}
					else {
						// A string that NumberUtils.tryParse can read for this locale counts as a
						// number, so "2" behaves like 2.
						if (n is String) {
							java.lang.Number num = net.obteren.util.number.NumberUtils.tryParse((String) n, locale);
							if (num != null) {
								nums[v] = num;
							}
							else {
								// An unparsable string counts as 0, which makes every product at
								// this position 0.
								nums[v] = new java.lang.Long(0);
							}
						}
						else {
							nums[v] = new java.lang.Long(0);
						}
					}
				}
				values[filled++] = nums;
			}
			else {
				// A non-array result is kept as a one-element range.
				values[filled++] = new java.lang.Number[]{(java.lang.Number) val};
			}
		}
		if (filled == 0) {
			return "#N/A";
		}
		net.obteren.util.number.NumberExtender retVal = new net.obteren.util.number.NumberExtender(net.obteren.util.number.NumberExtender.OP_SUM, props);
		// The first filled range sets how many positions are summed.
		for (int c = 0; c < values[0].Length; c++) {
			net.obteren.util.number.NumberExtender product = new net.obteren.util.number.NumberExtender(net.obteren.util.number.NumberExtender.OP_PRODUCT, props);
			for (int i = 0; i < filled; i++) {
				java.lang.Number num = values[i][c];
				product.multiply(num);
			}
			retVal.add(product.product());
		}
		return retVal.sum();
	}
}
