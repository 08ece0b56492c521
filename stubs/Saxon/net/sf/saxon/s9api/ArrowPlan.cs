// Replacement for Saxon's API over XPath2: XPath 3.1's arrow operator (XPath2 has XPath 2.0 only): input => f(arguments) is f(input, arguments).

using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;

namespace net.sf.saxon.s9api
{
	internal sealed class ArrowPlan : XPathPlan
	{
		// The variable that carries the input into the call.
		private const string Input = "__arrowInput";

		private static readonly Regex call = new Regex("^\\s*([\\w.\\-]+(:[\\w.\\-]+)?)\\s*\\(");

		private readonly XPathPlan input;

		private readonly List<XPathPlan> calls = new List<XPathPlan>();

		// steps: the input, then one function call per arrow.
		internal ArrowPlan(XPathCompiler compiler, List<string> steps)
		{
			input = compiler.plan(steps[0]);
			for (int i = 1; i < steps.Count; i++)
			{
				string step = steps[i].Trim();
				Match function = call.Match(step);
				if (!function.Success || XPathText.closing(step, function.Length - 1) != step.Length - 1)
				{
					throw new SaxonApiException("XPST0003", "A function call must follow the arrow: " + step, null);
				}
				string arguments = step.Substring(function.Length, step.Length - function.Length - 1);
				string rest = arguments.Trim().Length == 0 ? "" : ", " + arguments;
				calls.Add(compiler.plan(function.Groups[1].Value + "($" + Input + rest + ")"));
			}
		}

		internal override List<XdmItem> evaluate(XdmItem context, Dictionary<XmlQualifiedName, XdmValue> variables)
		{
			List<XdmItem> value = input.evaluate(context, variables);
			foreach (XPathPlan function in calls)
			{
				value = function.evaluate(context, with(variables, Input, new XdmValue(value)));
			}
			return value;
		}
	}
}
