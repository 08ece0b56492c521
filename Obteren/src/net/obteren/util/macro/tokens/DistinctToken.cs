/*
 * Implements DISTINCT, which evaluates its argument as an array and returns a new array without
 * repeated values. The first occurrence of each value is kept, in its original order. Equality
 * uses Java equals semantics, checked by a linear scan of the values already kept. A result that
 * is not an array is returned inside a one-element array.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;
using java.lang;
using java.util;
using net.obteren.util;

namespace net.obteren.util.macro.tokens
{
	/// <summary>special token to return distinct values in a passed in array</summary>
    public class DistinctToken : FuncToken
    {
        public DistinctToken() : base(1)
        {
            this.functionName = "DISTINCT";
            this.functionFullName = "DISTINCT(sourceArray)";
            this.functionDescription = "Returns an array identical to the passed in array except duplicate values have been removed.";
            this.numberOfArguments = Integer.valueOf(1);
            this.argumentName = new string[] { "sourceArray" };
            this.argumentDescription = new string[] { "The array to remove duplicate values from." };
            this.argumentType = new string[] { "Object []" };
            this.category = "Custom";
            // Marks this function's result as an array rather than a scalar.
            this.returnsArray = true;
        }

        internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
        {
        	if (this.tokens.size() != 1)
        		throw new net.obteren.env.EquationException("Missing parameter for Distinct()", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
        	object vals = ((Token) this.tokens.get(0)).evalArray(topNode, nodeStack, locale, properties);
        	if (Object.instancehelper_getClass(vals).isArray())
        	{
            	ArrayList outList = new ArrayList();
 				// The cast needs an array of references. For example, [1, 2, 1, 3] becomes [1, 2,
 				// 3].
 				object[] inVals = (object[]) vals;
        		// a bit ugly (O^2)
 				for (int i = 0; i < inVals.Length; i++)
        		{
 					object inVal = inVals[i];
            		// see if already have it in output
            		bool found = false;
            		for (Iterator iter = outList.iterator(); iter.hasNext(); )
            		{
            			object outVal = iter.next();
            			// This applies the Java equals of the kept value, so an Integer 1 and a
            			// Long 1 count as distinct values.
            			if (Object.instancehelper_equals( outVal, inVal))
            			{
            				found = true;
            				break;
            			}
            		}
					if (!found)
            			outList.add(inVal);
        		}
            	return outList.toArray();
        	}
        	TRAP.trap();
        	if (vals is object[])
				return vals;
			// A scalar is wrapped, so every return path of this method yields an array.
			return new object[] {vals};
        }

        public override bool isUnary()
        {
            return true;
        }
    }
}
