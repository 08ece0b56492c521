namespace com.weldelia.functions.extfn
{
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using StaticQueryContext = net.sf.saxon.query.StaticQueryContext;
	using XQueryExpression = net.sf.saxon.query.XQueryExpression;
	using Configuration = net.sf.saxon.Configuration;
	using Sequence = net.sf.saxon.om.Sequence;
	using SystemFunction = net.sf.saxon.functions.SystemFunction;
	using CompilerInfo = net.sf.saxon.trans.CompilerInfo;
	using XPathException = net.sf.saxon.trans.XPathException;
	using ExternalObject = net.sf.saxon.value.ExternalObject;
	using ObjectValue = net.sf.saxon.value.ObjectValue;

	/// <summary>
	/// <p>Implement the <code>sw:compile-query</code> XPath function.</p>
	/// </summary>
	public class CompileQuery : SystemFunction
	{
		/// <summary>
		/// Compile an XQuery. This method provides the external (API)
		/// interface to compile a query.
		/// <p>The default phase in XML Spec. lingo to transform an XQuery or
		/// XPath expression prior to evaluation into an internal structure that
		/// can be evaluated.</p>
		/// </summary>
		/// <param name="context">XPathContext </param>
		/// <param name="arguments">      Representing the query text to compile.</param>
		/// <returns>The compiled query</returns>
		[IKVM.Attributes.Signature("(Lnet/sf/saxon/expr/XPathContext;[Lnet/sf/saxon/om/Sequence;)Lnet/sf/saxon/value/ExternalObject<Lnet/sf/saxon/query/XQueryExpression;>;")]
		public virtual ExternalObject call(net.sf.saxon.expr.XPathContext context, net.sf.saxon.om.Sequence[] arguments)
		{
			// Only the first item is used as the query text; an empty argument makes head() return
			// null and the call fail.
			string queryText = arguments[0].head().getStringValue();
			// A new static context is built from the configuration on each call, so the query
			// inherits no namespaces or variables from the calling query.
			StaticQueryContext sQC = context.getConfiguration().newStaticQueryContext();

			XQueryExpression exp = sQC.compileQuery(queryText);
			// The compiled query is returned wrapped as an external object, for use by other
			// extension functions.
			return new ObjectValue(exp);
		}
	}
}
