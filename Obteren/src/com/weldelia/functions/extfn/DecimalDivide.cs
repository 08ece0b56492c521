namespace com.weldelia.functions.extfn
{
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using Sequence = net.sf.saxon.om.Sequence;
	using ZeroOrOne = net.sf.saxon.om.ZeroOrOne;
	using SystemFunction = net.sf.saxon.functions.SystemFunction;
	using BigDecimal = java.math.BigDecimal;
	using ArithmeticValue = net.sf.saxon.value.ArithmeticValue;
	using BigDecimalValue = net.sf.saxon.value.BigDecimalValue;
	using IntegerValue = net.sf.saxon.value.IntegerValue;
	using NumericValue = net.sf.saxon.value.NumericValue;
	using ObjectValue = net.sf.saxon.value.ObjectValue;
	using SequenceType = net.sf.saxon.value.SequenceType;
	using ExternalObject = net.sf.saxon.value.ExternalObject;

	/// <summary>
	/// Provides a division method with an explicit scale/precision
	/// </summary>
	public class DecimalDivide : SystemFunction
	{
		/// <summary>
		/// Divide numerator by denominator to the accuracy specified in precision
		/// </summary>
		/// <param name="context">xpath context </param>
		/// <param name="arguments">XPath arguments</param>
		/// <returns>Returns the quotient to the precision specified</returns>
		public virtual net.sf.saxon.om.ZeroOrOne call(net.sf.saxon.expr.XPathContext context, net.sf.saxon.om.Sequence[] arguments)
		{
			NumericValue arg1 = (NumericValue)arguments[0].head();
			NumericValue arg2 = (NumericValue)arguments[1].head();
			// Either operand being empty yields the empty sequence rather than an error.
			if (arg1 == null || arg2 == null)
			{
				return ZeroOrOne.empty();
			}
			// The scale is the number of digits after the decimal point. A value above the int
			// range is truncated by the cast.
			int precision = (int)((IntegerValue)arguments[2].head()).longValue();
			// ROUND_DOWN truncates toward zero: 10 div 3 at scale 2 gives 3.33, and -10 div 3
			// gives -3.33. A zero divisor throws ArithmeticException.
			return new ZeroOrOne(new BigDecimalValue(arg1.getDecimalValue().divide(arg2.getDecimalValue(), precision, BigDecimal.ROUND_DOWN)));
		}
	}
}
