/*
 * Implements DECIMAL, which parses text as an integer in a radix from 2 to 36 and returns it as a
 * Long. Both arguments are evaluated to scalars, and error values from them are passed straight
 * back. Bad text or a bad radix is reported as an error string result; only a missing argument
 * throws.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.xmlreport;
using java.lang;
using java.util;
using net.obteren.datasource;

namespace net.obteren.util.macro.tokens
{
    public class DecimalToken : FuncToken
    {
        public DecimalToken() : base(1)
        {
            this.functionName = "DECIMAL";
            this.functionFullName = "DECIMAL(text,radix)";
            this.functionDescription = "Converts a text representation of a number in a given base into a decimal number.";
            this.numberOfArguments = Integer.valueOf(2);
            this.argumentName = new string[] { "Text", "Radix" };
            this.argumentDescription = new string[] { "is a text representation of a number in a given base,string length of Text must be less than or equal to 255 characters.", "is the base number, any integer number from 2 to 36 inclusive." };
            this.argumentType = new string[] { "text", "number" };
            this.category = "Math & Trig";
        }

        internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
        {
        	// Arguments beyond the second are ignored; fewer than two throw.
        	if (this.tokens.size() < 2)
				 throw new EquationException("Missing parameter for DECIMAL()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
        
        	object val = ((Token) this.tokens.get(0)).evalScalar(topNode, nodeStack, locale, properties);
        	object iVal = ((Token) this.tokens.get(1)).evalScalar(topNode, nodeStack, locale, properties);
        	// A non-null result is an error string carried in from an argument, and it becomes
        	// this call's result unchanged.
        	string sError = this.isErrorParams(val, iVal);
        	if (sError != null)
        		return sError;
        
        	// A Number first argument is used through its text form. A radix that is not a Number,
        	// or a first argument of any other type, falls through to "#VALUE!".
        	if (val is string || val is Number)
        		if (iVal is Number)
        		{
        			string s = val.ToString();
        			// longValue truncates a fractional radix, so 16.7 is taken as 16 before the
        			// range check.
        			long iRad = ((Number) iVal).longValue();
        			if (s.Length == 0 || s.Length > 255 || iRad < 2L || iRad > 36L)
        				return "#NUM!";
        			// Digits invalid for the radix, or a value beyond the long range, give
        			// "#NUM!"; for example "FF" with radix 16 gives 255.
        			try
        			{
        				return Long.valueOf(s, (int) iRad);
        			}
        			catch (NumberFormatException)
        			{
        				return "#NUM!";
        			}
        		}
            return "#VALUE!";
        }

        public override bool isUnary()
        {
            return true;
        }
    }
}
