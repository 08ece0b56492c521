/*
 * A characteristic that evaluates one expression to a single numeric value, used as a numeric
 * comparison operand. Identity, hashing and the printed form all come from that expression alone.
 */
namespace com.weldelia.ee.trans
{
	using Expression = net.sf.saxon.expr.Expression;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using NumericValue = net.sf.saxon.value.NumericValue;
	using Modifiers = IKVM.Attributes.Modifiers;
	using ModifiersAttribute = IKVM.Attributes.ModifiersAttribute;
	using ThrowsAttribute = IKVM.Attributes.ThrowsAttribute;
	using EditorBrowsableAttribute = System.ComponentModel.EditorBrowsableAttribute;
	using EditorBrowsableState = System.ComponentModel.EditorBrowsableState;
	

	public partial class NumericComparisonOperand : Characteristic
	{
	    
		
		public NumericComparisonOperand(Expression exp)
		{
			this.exp = exp;
		}
		
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public virtual NumericValue evaluate(XPathContext context)
		{
			// An empty result gives null, since casting null gives null. A non-numeric item throws
			// InvalidCastException.
			return (NumericValue) this.exp.evaluateItem(context);
		}
		
		public override int hashCode()
		{
			return this.exp.hashCode();
		}
		
		public override bool equals(object obj)
		{
			if (!(obj is NumericComparisonOperand))
			{
				return false;
			}
			// Two operands are equal when their expressions are equal by isEqual. This keeps
			// equals in line with hashCode, which uses only the expression.
			return this.exp.isEqual(((NumericComparisonOperand) obj).exp);
		}
		
		public override string toString()
		{
			return this.exp.ToString();
		}
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object __n7d2088e8d78f07ede44f49e4(XPathContext xpc)
		{
			NumericValue test = this.evaluate(xpc);
			return test;
		}
	}
}
