// Replacement for Saxon's API over XPath2: an expression evaluated by XPath2 (XPath 2.0 over XPathNavigator).

using System.Collections.Generic;
using System.Xml;
using Wmhelp.XPath2;

namespace net.sf.saxon.s9api
{
	/// <summary>
	/// Compiles with XPath2 up front; failures while compiling or evaluating become
	/// SaxonApiException with an error code.
	/// </summary>
	internal sealed class XPath2Plan : XPathPlan
	{
		private readonly XPath2Expression expression;

		internal XPath2Plan(string source, IXmlNamespaceResolver namespaces)
		{
			try
			{
				expression = XPath2Expression.Compile(source, namespaces);
			}
			catch (global::System.Exception e) when (isXPathFailure(e))
			{
				throw error(e);
			}
		}

		internal override List<XdmItem> evaluate(XdmItem context, Dictionary<XmlQualifiedName, XdmValue> variables)
		{
			var values = new Dictionary<XmlQualifiedName, object>();
			foreach (var variable in variables)
			{
				values[variable.Key] = toXPath2(variable.Value);
			}
			try
			{
				IContextProvider focus = context == null ? null : new NodeProvider(context.toXPathItem());
				return fromXPath2(expression.Evaluate(focus, values));
			}
			catch (global::System.Exception e) when (isXPathFailure(e))
			{
				throw error(e);
			}
		}
	}
}
