using java.math;

namespace net.obteren.util.number
{
	using ReportProperties = net.obteren.xmlreport.ReportProperties;
    using RoundingMode = java.math.RoundingMode;
	using NotSupportedException = java.lang.UnsupportedOperationException;
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	/// <summary>
	/// Keeps separate running totals for whole, floating and decimal inputs, and merges them only
	/// when the result is read.
	/// </summary>
	public class NumberExtender : System.Object
	{
		public const int OP_SUM = 0;
		public const int OP_PRODUCT = 1;
        
		private ReportProperties properties;
		/// <summary> The running total.
		/// </summary>
		private long longTotal;
		/// <summary> The running total.
		/// </summary>
		private double doubleTotal;
		/// <summary> The running total.
		/// </summary>
		private BigDecimal decimalTotal;
		
		/// <summary> Constructs the extender. Call <code>add</code> or <code>multiply</code> repeatedly, then call <code>sum</code> or <code>product</code> for the value.
		/// </summary>
		/// <param name="operation">the type of operation: 1 for product, else sum.
		/// </param>
		public NumberExtender(int operation, ReportProperties properties)
		{
			this.properties = properties;
				
			// Any value other than 1 means sum. Totals start at the identity of the operation, and
			// the decimal total stays null until a decimal value arrives.
			if (operation == NumberExtender.OP_PRODUCT)
			{
				this.longTotal = 1;
				this.doubleTotal = 1;
				this.decimalTotal = null;
			}
			else
			{
				this.longTotal = 0;
				this.doubleTotal = 0;
				this.decimalTotal = null;
            }
		}
		
		/// <summary> Adds the passed in number to the total.
		/// </summary>
        /// <param name="number">the number to add.
		/// </param>
		public virtual void  add(java.lang.Number number)
		{
			// Each input goes only to the total for its kind, so whole numbers never lose
			// precision to floating point while accumulating.
			if (NumberUtils.isWhole(number))
				this.longTotal += number.longValue();
			else if (NumberUtils.isFloat(number))
				this.doubleTotal += number.doubleValue();
			else
			{
				BigDecimal val = NumberUtils.ensureBigDecimal(number);
                this.decimalTotal = this.decimalTotal != null ? this.decimalTotal.add(val) : val;
            }
		}
		
		/// <summary> The running sum.
		/// </summary>
        /// <returns> Returns the running total.
		/// </returns>
		public virtual java.lang.Number sum()
		{
			// The decimal result is used when use.decimal is set or any decimal input was seen. It
			// folds the other totals into decimalTotal, so calling sum twice adds them twice.
			if (this.properties.getBoolean("use.decimal") || (this.decimalTotal != null)) {
				if (this.decimalTotal == null)
				    this.decimalTotal = new BigDecimal(0);

				this.decimalTotal = this.decimalTotal.add(new BigDecimal(this.doubleTotal));
				this.decimalTotal = this.decimalTotal.add(new BigDecimal(this.longTotal));
				return decimalTotal;
			}

		    // A floating total of exactly zero is taken as no floating input, so the result stays
		    // a Long.
		    if (this.doubleTotal != 0)
		        return java.lang.Double.valueOf(this.doubleTotal + this.longTotal);

		    return java.lang.Long.valueOf(this.longTotal);
		}
		
		/// <summary> Multiplies the passed in number to the total.
		/// </summary>
        /// <param name="number">the number to multiply by.
		/// </param>
		public virtual void  multiply(java.lang.Number number)
		{
			if (NumberUtils.isWhole(number))
				this.longTotal *= number.longValue();
			else if (NumberUtils.isFloat(number))
				this.doubleTotal *= number.doubleValue();
			else
            {
				BigDecimal val = NumberUtils.ensureBigDecimal(number);
                this.decimalTotal = this.decimalTotal != null ? this.decimalTotal.multiply(val) : val;
            }
		}
		
		/// <summary> The running product.
		/// </summary>
        /// <returns> Returns the running total.
		/// </returns>
		public virtual java.lang.Number product()
		{
			// Same merge as in sum, folding the other totals by multiplication, so repeated calls
			// also compound.
			if (this.properties.getBoolean("use.decimal") || (this.decimalTotal != null)) {
				if (this.decimalTotal == null)
				    this.decimalTotal = new BigDecimal(1);

				this.decimalTotal = this.decimalTotal.multiply(new BigDecimal(this.doubleTotal));
				this.decimalTotal = this.decimalTotal.multiply(new BigDecimal(this.longTotal));
				return decimalTotal;
			}

		    // A floating total still at 1 is taken as no floating input, so the result stays a
		    // Long.
		    if (this.doubleTotal != 1)
		        return java.lang.Double.valueOf(this.doubleTotal * this.longTotal);

		    return java.lang.Long.valueOf(this.longTotal);
		}
	}
}
