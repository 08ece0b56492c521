// Replacement for the Java runtime (JDK): the values of a JAXB annotation in IKVM's encoded form
// { (byte)64, "Lannotation/type;", name1, value1, name2, value2, ... }, as the converted code writes them.

using System.Collections.Generic;

namespace javax.xml.bind.annotation
{
	internal static class AnnotationValues
	{
		internal static Dictionary<string, object> parse(object[] definition)
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			for (int i = 2; definition != null && i + 1 < definition.Length; i += 2)
				values[(string)definition[i]] = definition[i + 1];
			return values;
		}

		internal static string text(object[] definition, string name)
		{
			parse(definition).TryGetValue(name, out object value);
			return value as string;
		}

		/// <summary>An enum constant value { (byte)101, "Ltype;", "NAME" } gives NAME.</summary>
		internal static string enumName(object[] definition, string name)
		{
			parse(definition).TryGetValue(name, out object value);
			object[] constant = value as object[];
			return constant != null && constant.Length > 2 ? constant[2] as string : null;
		}
	}
}
