// Replacement for Saxon's API over XPath2: XPath 3.1's fn:sort (XPath2 has XPath 2.0 only): sort($input, $collation, function($item) { key }) over XPath 2.0 parts.

using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Wmhelp.XPath2;
using Wmhelp.XPath2.Value;

namespace net.sf.saxon.s9api
{
	internal sealed class SortPlan : XPathPlan
	{
		private const string CodepointCollation = "http://www.w3.org/2005/xpath-functions/collation/codepoint";

		private static readonly Regex call = new Regex("^(fn:)?sort\\s*\\(");

		private static readonly Regex keyFunction = new Regex("^function\\s*\\(\\s*\\$([\\w.\\-]+)(\\s+as\\s+[^)]*)?\\)\\s*(as\\s+[^{]*)?\\{(.*)\\}$", RegexOptions.Singleline);

		private readonly XPathPlan input;

		private readonly XPathPlan collation;

		private readonly string keyVariable;

		private readonly XPathPlan key;

		private SortPlan(XPathPlan input, XPathPlan collation, string keyVariable, XPathPlan key)
		{
			this.input = input;
			this.collation = collation;
			this.keyVariable = keyVariable;
			this.key = key;
		}

		// The plan of a call of sort (with one, two or three arguments, the third an inline function), null for
		// any other expression.
		internal static XPathPlan parse(XPathCompiler compiler, string source)
		{
			string text = source.Trim();
			Match start = call.Match(text);
			if (!start.Success || XPathText.closing(text, start.Length - 1) != text.Length - 1)
			{
				return null;
			}
			List<string> arguments = XPathText.split(text.Substring(start.Length, text.Length - start.Length - 1), ",");
			if (arguments.Count > 3)
			{
				return null;
			}
			string keyVariable = "item";
			string keyBody = "$item";
			if (arguments.Count == 3)
			{
				Match function = keyFunction.Match(arguments[2].Trim());
				if (!function.Success)
				{
					return null;
				}
				keyVariable = function.Groups[1].Value;
				keyBody = function.Groups[4].Value.Trim().Length == 0 ? "()" : function.Groups[4].Value;
			}
			XPathPlan collation = arguments.Count > 1 ? compiler.plan(arguments[1]) : null;
			return new SortPlan(compiler.plan(arguments[0]), collation, keyVariable, compiler.plan("data((" + keyBody + "))"));
		}

		internal override List<XdmItem> evaluate(XdmItem context, Dictionary<XmlQualifiedName, XdmValue> variables)
		{
			if (collation != null)
			{
				List<XdmItem> name = collation.evaluate(context, variables);
				if (name.Count > 0 && name[0].getStringValue() != CodepointCollation)
				{
					throw new SaxonApiException("FOCH0002", "Unknown collation " + name[0].getStringValue(), null);
				}
			}
			List<XdmItem> items = input.evaluate(context, variables);
			var keys = new List<List<XdmItem>>();
			foreach (XdmItem item in items)
			{
				keys.Add(key.evaluate(context, with(variables, keyVariable, item)));
			}
			// OrderBy is stable: items with equal keys keep their order.
			return Enumerable.Range(0, items.Count).OrderBy(i => keys[i], Comparer<List<XdmItem>>.Create(compare)).Select(i => items[i]).ToList();
		}

		// Keys compare item by item; a key that runs out first sorts first.
		private static int compare(List<XdmItem> a, List<XdmItem> b)
		{
			for (int i = 0; i < a.Count && i < b.Count; i++)
			{
				int order = compare(((XdmAtomicValue)a[i]).getXPath2Value(), ((XdmAtomicValue)b[i]).getXPath2Value());
				if (order != 0)
				{
					return order;
				}
			}
			return a.Count.CompareTo(b.Count);
		}

		// Untyped values and URIs compare as strings (by code point), numbers by value (NaN first), values of the
		// same other type by their order; other pairs cannot be compared (XPTY0004).
		private static int compare(object a, object b)
		{
			a = a is UntypedAtomic || a is AnyUriValue ? a.ToString() : a;
			b = b is UntypedAtomic || b is AnyUriValue ? b.ToString() : b;
			if (isNumber(a) && isNumber(b))
			{
				if (a is double || a is float || b is double || b is float)
				{
					double x = global::System.Convert.ToDouble(a);
					double y = global::System.Convert.ToDouble(b);
					return double.IsNaN(x) || double.IsNaN(y) ? double.IsNaN(y).CompareTo(double.IsNaN(x)) : x.CompareTo(y);
				}
				return global::System.Convert.ToDecimal(a).CompareTo(global::System.Convert.ToDecimal(b));
			}
			if (a is string x1 && b is string y1)
			{
				return global::System.Math.Sign(string.CompareOrdinal(x1, y1));
			}
			if (a is DateTimeValueBase d1 && b is DateTimeValueBase d2 && a.GetType() == b.GetType())
			{
				return d1.Value.CompareTo(d2.Value);
			}
			if (a.GetType() == b.GetType() && a is global::System.IComparable comparable)
			{
				return comparable.CompareTo(b);
			}
			throw new SaxonApiException("XPTY0004", "Sort keys " + XPath2Convert.ToString(a) + " and " + XPath2Convert.ToString(b) + " cannot be compared", null);
		}

		private static bool isNumber(object value)
		{
			return value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long || value is ulong || value is float || value is double || value is decimal || value is Integer;
		}
	}
}
