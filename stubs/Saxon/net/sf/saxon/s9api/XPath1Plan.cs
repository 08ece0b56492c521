// Replacement for Saxon's API over XPath2: an expression evaluated in XPath 1.0 compatibility mode by System.Xml.XPath (XPath 1.0).

using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace net.sf.saxon.s9api
{
	/// <summary>
	/// Compiles the expression with System.Xml's XPath 1.0 and evaluates it over the context node's
	/// navigator, with namespaces and single-item variables passed through an XsltContext. A
	/// context that is not a node, a variable that is not exactly one item, or an XPathException
	/// while evaluating hands the expression to the lazily built XPath 2.0 plan instead.
	/// </summary>
	internal sealed class XPath1Plan : XPathPlan
	{
		private readonly XPathExpression expression;

		private readonly XmlNamespaceManager namespaces;

		// XPath 2.0 for what XPath 1.0 cannot do: an atomic context item, a variable of several items or none, a
		// function XPath 1.0 does not have.
		private readonly Lazy<XPathPlan> xpath2;

		private XPath1Plan(XPathExpression expression, XmlNamespaceManager namespaces, Func<XPathPlan> xpath2)
		{
			this.expression = expression;
			this.namespaces = namespaces;
			this.xpath2 = new Lazy<XPathPlan>(xpath2);
		}

		// The plan for an expression that is XPath 1.0, null for one that is not.
		internal static XPathPlan parse(string source, XmlNamespaceManager namespaces, Func<XPathPlan> xpath2)
		{
			try
			{
				return new XPath1Plan(XPathExpression.Compile(source), namespaces, xpath2);
			}
			catch (XPathException)
			{
				return null;
			}
		}

		internal override List<XdmItem> evaluate(XdmItem context, Dictionary<XmlQualifiedName, XdmValue> variables)
		{
			if (!(context is XdmNode node) || !Context.takes(variables))
			{
				return xpath2.Value.evaluate(context, variables);
			}
			XPathExpression bound = expression.Clone();
			object result;
			try
			{
				bound.SetContext(new Context(namespaces, variables));
				result = node.getNavigator().Evaluate(bound);
			}
			catch (XPathException)
			{
				return xpath2.Value.evaluate(context, variables);
			}
			var items = new List<XdmItem>();
			switch (result)
			{
				case XPathNodeIterator nodes:
					while (nodes.MoveNext())
					{
						items.Add(new XdmNode(nodes.Current));
					}
					break;
				// XPath 1.0 numbers are doubles, so count(x) gives a double here, where Saxon
				// gives xs:integer even in compatibility mode.
				case double number:
					items.Add(new XdmAtomicValue(number));
					break;
				case bool boolean:
					items.Add(new XdmAtomicValue(boolean));
					break;
				default:
					items.Add(new XdmAtomicValue(Convert.ToString(result, System.Globalization.CultureInfo.InvariantCulture)));
					break;
			}
			return items;
		}

		// The namespaces and variables of one evaluation.
		private sealed class Context : XsltContext
		{
			private readonly Dictionary<XmlQualifiedName, XdmValue> variables;

			internal Context(XmlNamespaceManager namespaces, Dictionary<XmlQualifiedName, XdmValue> variables)
				: base(new NameTable())
			{
				foreach (var binding in namespaces.GetNamespacesInScope(XmlNamespaceScope.Local))
				{
					AddNamespace(binding.Key, binding.Value);
				}
				this.variables = variables;
			}

			// XPath 1.0 holds a variable of one item: a node, a number, a boolean or a string.
			internal static bool takes(Dictionary<XmlQualifiedName, XdmValue> variables)
			{
				foreach (XdmValue value in variables.Values)
				{
					if (value.size() != 1)
					{
						return false;
					}
				}
				return true;
			}

			public override IXsltContextVariable ResolveVariable(string prefix, string name)
			{
				string uri = prefix.Length == 0 ? "" : LookupNamespace(prefix);
				if (uri == null || !variables.TryGetValue(new XmlQualifiedName(name, uri), out XdmValue value))
				{
					throw new XPathException("Variable $" + name + " has no value");
				}
				return new Variable(value.itemAt(0));
			}

			public override IXsltContextFunction ResolveFunction(string prefix, string name, XPathResultType[] argTypes)
			{
				return null;
			}

			public override bool Whitespace => true;

			public override bool PreserveWhitespace(XPathNavigator node)
			{
				return true;
			}

			public override int CompareDocument(string baseUri, string nextbaseUri)
			{
				return string.CompareOrdinal(baseUri, nextbaseUri);
			}
		}

		private sealed class Variable : IXsltContextVariable
		{
			private readonly object value;

			private readonly XPathResultType type;

			internal Variable(XdmItem item)
			{
				if (item is XdmNode node)
				{
					XPathNavigator navigator = node.getNavigator();
					value = navigator.Select(".");
					type = XPathResultType.NodeSet;
					return;
				}
				object atomic = ((XdmAtomicValue)item).getXPath2Value();
				if (atomic is bool)
				{
					value = atomic;
					type = XPathResultType.Boolean;
				}
				else if (isNumber(atomic))
				{
					value = Convert.ToDouble(atomic, System.Globalization.CultureInfo.InvariantCulture);
					type = XPathResultType.Number;
				}
				else
				{
					value = item.getStringValue();
					type = XPathResultType.String;
				}
			}

			private static bool isNumber(object value)
			{
				return value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long || value is ulong || value is float || value is double || value is decimal || value is Wmhelp.XPath2.Integer;
			}

			public bool IsLocal => false;

			public bool IsParam => false;

			public XPathResultType VariableType => type;

			public object Evaluate(XsltContext xsltContext)
			{
				return value is XPathNodeIterator nodes ? nodes.Clone() : value;
			}
		}
	}
}
