// Replacement for Saxon's API over XPath2: net.sf.saxon.s9api.XPathCompiler, which compiles XPath 2.0 expressions (XPath2) with the namespaces and options it holds.

using System.Text.RegularExpressions;
using System.Xml;

namespace net.sf.saxon.s9api
{
	public class XPathCompiler : java.lang.Object
	{
		private readonly XmlNamespaceManager namespaces = new XmlNamespaceManager(new NameTable());

		private bool backwardsCompatible;

		internal XPathCompiler(Processor processor)
		{
		}

		// Binds a prefix for the expressions compiled after; the prefix "" sets the default namespace of
		// unprefixed element names.
		public virtual void declareNamespace(string prefix, string uri)
		{
			namespaces.AddNamespace(prefix, uri);
		}

		// XPath2 takes the variables' values when an expression is evaluated and has no declarations to check them
		// against: every expression may use variables that are first given a value then.
		public virtual void setAllowUndeclaredVariables(bool allow)
		{
		}

		// XPath2 reads the schema types a validated document carries (typed values, typed comparisons) in every
		// expression, so there is nothing more for this flag to switch on.
		public virtual void setSchemaAware(bool schemaAware)
		{
		}

		// XPath 1.0 compatibility: an expression that is XPath 1.0 is evaluated as XPath 1.0 (System.Xml.XPath:
		// first item of a sequence, numeric comparisons...); any other as XPath 2.0.
		public virtual void setBackwardsCompatible(bool compatible)
		{
			backwardsCompatible = compatible;
		}

		public virtual XPathExecutable compile(string source)
		{
			return new XPathExecutable(plan(rewriteNamespaceWildcard(source)));
		}

		// Compiles and evaluates the expression with the item as its context item.
		public virtual XdmValue evaluate(string expression, XdmItem contextItem)
		{
			XPathSelector selector = compile(expression).load();
			if (contextItem != null)
			{
				selector.setContextItem(contextItem);
			}
			return selector.evaluate();
		}

		// How the expression is evaluated: XPath 3.1's arrow operator and fn:sort with a key function (which the
		// program writes for "order by") over XPath 2.0 parts, else XPath2 (or XPath 1.0 in compatibility mode).
		internal XPathPlan plan(string source)
		{
			var arrowSteps = XPathText.split(source, "=>");
			if (arrowSteps.Count > 1)
			{
				return new ArrowPlan(this, arrowSteps);
			}
			XPathPlan sort = SortPlan.parse(this, source);
			if (sort != null)
			{
				return sort;
			}
			XmlNamespaceManager bindings = snapshot();
			if (backwardsCompatible)
			{
				XPathPlan compatible = XPath1Plan.parse(source, bindings, () => new XPath2Plan(source, bindings));
				if (compatible != null)
				{
					return compatible;
				}
			}
			return new XPath2Plan(source, bindings);
		}

		// The bindings as they are now: later declarations do not reach expressions already compiled.
		private XmlNamespaceManager snapshot()
		{
			var copy = new XmlNamespaceManager(new NameTable());
			foreach (var binding in namespaces.GetNamespacesInScope(XmlNamespaceScope.Local))
			{
				copy.AddNamespace(binding.Key, binding.Value);
			}
			return copy;
		}

		// XPath2 tests names on the namespace axis against elements and so selects nothing with namespace::* or
		// namespace::prefix; namespace::node(), with a test of name() for a prefix, selects the same namespace nodes.
		private static string rewriteNamespaceWildcard(string source)
		{
			return XPathText.mapOutsideLiterals(source, part => namespaceStep.Replace(part, step => step.Groups[1].Value == "*" ? "namespace::node()" : "namespace::node()[name()='" + step.Groups[1].Value + "']"));
		}

		private static readonly Regex namespaceStep = new Regex("(?<![\\w.\\-])namespace\\s*::\\s*(\\*|[A-Za-z_][\\w.\\-]*(?![\\w.\\-]|\\s*\\())");
	}
}
