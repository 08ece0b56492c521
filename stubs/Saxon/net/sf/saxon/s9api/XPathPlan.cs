// Replacement for Saxon's API over XPath2: how a compiled expression is evaluated, and the passage of values to and from XPath2.

using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using Wmhelp.XPath2;

namespace net.sf.saxon.s9api
{
	internal abstract class XPathPlan
	{
		// The items the expression gives for the context item (null: none) and the variables.
		internal abstract List<XdmItem> evaluate(XdmItem context, Dictionary<XmlQualifiedName, XdmValue> variables);

		// The variables with one more.
		internal static Dictionary<XmlQualifiedName, XdmValue> with(Dictionary<XmlQualifiedName, XdmValue> variables, string name, XdmValue value)
		{
			return new Dictionary<XmlQualifiedName, XdmValue>(variables) { [new XmlQualifiedName(name)] = value };
		}

		// A value as XPath2 takes it: an item, the items of a longer sequence, or nothing.
		internal static object toXPath2(XdmValue value)
		{
			List<XdmItem> items = value.toList();
			if (items.Count == 0)
			{
				return Undefined.Value;
			}
			if (items.Count == 1)
			{
				return items[0].toXPathItem();
			}
			var list = new List<XPathItem>();
			foreach (XdmItem item in items)
			{
				list.Add(item.toXPathItem());
			}
			return new NodeIterator(list);
		}

		// What XPath2 gave as items: nodes (each with a navigator of its own) and atomic values.
		internal static List<XdmItem> fromXPath2(object result)
		{
			var items = new List<XdmItem>();
			if (result is XPath2NodeIterator iterator)
			{
				foreach (XPathItem item in iterator)
				{
					items.Add(fromXPath2Item(item));
				}
			}
			else if (result is XPathItem item)
			{
				items.Add(fromXPath2Item(item));
			}
			else if (result != null && !(result is Undefined))
			{
				items.Add(XdmAtomicValue.of(result, null));
			}
			return items;
		}

		private static XdmItem fromXPath2Item(XPathItem item)
		{
			if (item.IsNode)
			{
				return new XdmNode((XPathNavigator)item);
			}
			return XdmAtomicValue.of(item, null);
		}

		// A failure of XPath2 as Saxon reports it, with its error code: XPath2's own, FORG0001 for a value that does
		// not cast to the type asked for, XPTY0004 for the other type errors XPath2 leaves without a code.
		internal static SaxonApiException error(global::System.Exception e)
		{
			string code = (e as XPath2Exception)?.ErrorCode;
			if (string.IsNullOrEmpty(code))
			{
				global::System.Exception cause = e is XPath2Exception && e.InnerException != null ? e.InnerException : e;
				bool cast = cause is XmlSchemaException || cause is global::System.FormatException || cause is global::System.InvalidCastException || cause is global::System.OverflowException;
				code = cast ? "FORG0001" : "XPTY0004";
			}
			return new SaxonApiException(code, e.Message, e);
		}

		// The failures XPath2 throws while it evaluates.
		internal static bool isXPathFailure(global::System.Exception e)
		{
			return e is XPath2Exception || e is XmlSchemaException || e is global::System.FormatException || e is global::System.InvalidCastException || e is global::System.OverflowException;
		}
	}
}
