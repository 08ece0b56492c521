namespace com.weldelia.functions.extfn
{
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using Sequence = net.sf.saxon.om.Sequence;
	using SystemFunction = net.sf.saxon.functions.SystemFunction;
	using Controller = net.sf.saxon.trans.Controller;
	using XPathException = net.sf.saxon.trans.XPathException;
	using SequenceType = net.sf.saxon.value.SequenceType;

	/// <summary>
	/// Function that wraps the materialized first argument in an ArrayMemberValue
	/// </summary>
	public class ArrayMember : SystemFunction
	{
		/// <summary>
		/// Evaluate the function
		/// </summary>
		/// <param name="context">xpath context</param>
		/// <param name="arguments">arguments</param>
		/// <returns>return value, an ArrayMemberValue</returns>
		public virtual ArrayMemberValue call(XPathContext context, Sequence[] arguments)
		{
			// The argument is materialized so the wrapped value does not depend on an iterator
			// that may be read lazily later.
			return new ArrayMemberValue(arguments[0].materialize());
		}
	}
}
