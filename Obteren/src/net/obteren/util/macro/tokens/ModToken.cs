using System;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using ReportProperties = net.obteren.xmlreport.ReportProperties;
namespace net.obteren.util.macro.tokens
{
	public class ModToken : ArithToken
	{

	  public ModToken() : base(2)
	  {
	  }


	  /// <summary>
	  /// Returns the value of this expression on the given data set.
	  /// </summary>
      /// <param name="rootContext">Root context we're in.</param>
      /// <param name="docNode">Node (eg, field in top level that this script is associated with) we're on.</param>
	  /// <returns> the target node value as a Long.</returns>
	  /// <exception cref="EquationException"> an equation error occurred. </exception>
      internal override object evalIn(DataSourceNode rootContext, DataSourceNode[] docNode, java.util.Locale locale, ReportProperties props)
      {
        // Operands are gathered as lists. A list shorter than the other reuses its last element,
        // so a scalar applies to every element of an array.
        ArithToken.Parameters p = getParameters(rootContext, docNode, locale, NUMBER_OK, props);
		if (p.errors != null)
		{
			return p.errors;
		}
		int dividendCount = p.@params[0].size();
		int divisorCount = p.@params[1].size();
		java.lang.Number[] nums = new java.lang.Number[java.lang.Math.max(dividendCount, divisorCount)];
		for (int i = 0; i < nums.Length; i++)
		{
		  java.lang.Number numMod = (java.lang.Number) p.@params[1].get(java.lang.Math.min(i, divisorCount - 1));
		  // Any zero divisor, including 0.0, makes the whole call return "#DIV/0!", even if other
		  // pairs are valid.
		  if (numMod.doubleValue() == 0)
		  {
			  return "#DIV/0!";
		  }
		  nums[i] = NumberUtils.modulus((java.lang.Number) p.@params[0].get(java.lang.Math.min(i, dividendCount - 1)), numMod, props.getBoolean("use.decimal"));
		}
	    // A single pair returns a scalar, and otherwise the result is an array of the same length
	    // as the longer operand.
	    return (nums.Length == 1) ? nums[0] : nums;
      }

	  public override string toString()
	  {
		return "%";
	  }
    }
}
