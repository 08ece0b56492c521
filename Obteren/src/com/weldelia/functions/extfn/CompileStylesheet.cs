namespace com.weldelia.functions.extfn
{
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using Configuration = net.sf.saxon.Configuration;
	using PreparedStylesheet = net.sf.saxon.PreparedStylesheet;
	using NodeInfo = net.sf.saxon.om.NodeInfo;
	using Sequence = net.sf.saxon.om.Sequence;
	using SystemFunction = net.sf.saxon.functions.SystemFunction;
	using Compilation = net.sf.saxon.style.Compilation;
	using CompilerInfo = net.sf.saxon.trans.CompilerInfo;
	using XPathException = net.sf.saxon.trans.XPathException;
	using ExternalObject = net.sf.saxon.value.ExternalObject;
	using ObjectValue = net.sf.saxon.value.ObjectValue;

	/// <summary>
	/// <p>Implement the <code>sw:compile-stylesheet</code> XPath function.</p>
	/// </summary>
	public class CompileStylesheet : SystemFunction
	{
		/// <summary>
		/// Compile an XSLT Stylesheet. This method provides the external (API)
		/// interface to compile an XSLT stylesheet supplied as a
		/// <code>NodeInfo</code> into a
		/// <see cref="net.sf.saxon.PreparedStylesheet" />.
		/// </summary>
		/// <param name="context">XPathContext </param>
		/// <param name="arguments">      Representing the XSLT stylesheet to compile.</param>
		/// <returns>The compiled stylesheet represented by a
		/// <see cref="net.sf.saxon.PreparedStylesheet" />
		/// .
		/// </returns>
		/// <exception cref="XPathException">if there
		/// is an error reported during the compilation operation.</exception>
		[IKVM.Attributes.Signature("(Lnet/sf/saxon/expr/XPathContext;[Lnet/sf/saxon/om/Sequence;)Lnet/sf/saxon/value/ExternalObject<Lnet/sf/saxon/PreparedStylesheet;>;")]
		public virtual ExternalObject call(net.sf.saxon.expr.XPathContext context, net.sf.saxon.om.Sequence[] arguments)
		{
			// The first item must be a node, such as a stylesheet document; any other item throws
			// a cast exception.
			NodeInfo styleDoc = (NodeInfo)arguments[0].head();
			Configuration config = context.getConfiguration();
			// set up the compiler info
			CompilerInfo info = new CompilerInfo(config.getDefaultXsltCompilerInfo());
			info.setErrorReporter(context.getErrorReporter());
			// Errors are reported through, and imports and includes are resolved with, the same
			// reporter and resolver as the calling transformation.
			info.setURIResolver(context.getURIResolver());
			PreparedStylesheet pss = Compilation.compileSingletonPackage(config, info, styleDoc);
			return new ObjectValue(pss);
		}
	}
}
