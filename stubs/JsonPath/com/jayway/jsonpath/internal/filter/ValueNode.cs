// Replacement for Jayway JsonPath: com.jayway.jsonpath.internal.filter.ValueNode and its kinds (ValueNodes), one side
// of a filter's comparison: a number (as a BigDecimal), a text, a boolean, null, a JSON object or array, a regular
// expression, or a value the path did not find.

namespace com.jayway.jsonpath.@internal.filter
{
	public abstract class ValueNode : java.lang.Object
	{
		public virtual bool isNumberNode() { return false; }

		public virtual bool isStringNode() { return false; }

		public virtual bool isBooleanNode() { return false; }

		public virtual bool isNullNode() { return false; }

		public virtual bool isJsonNode() { return false; }

		public virtual bool isPatternNode() { return false; }

		public virtual bool isUndefinedNode() { return false; }

		public virtual ValueNodes.NumberNode asNumberNode() { throw new InvalidPathException("Expected number node"); }

		public virtual ValueNodes.StringNode asStringNode() { throw new InvalidPathException("Expected string node"); }

		public virtual ValueNodes.BooleanNode asBooleanNode() { throw new InvalidPathException("Expected boolean node"); }

		public virtual ValueNodes.JsonNode asJsonNode() { throw new InvalidPathException("Expected json node"); }

		public virtual ValueNodes.PatternNode asPatternNode() { throw new InvalidPathException("Expected regexp node"); }

		// The node of a value as the json-smart objects hold it (null is JSON's null).
		internal static ValueNode of(object value)
		{
			if (value == null)
			{
				return ValueNodes.NULL_NODE;
			}
			if (value is string text)
			{
				return new ValueNodes.StringNode(text);
			}
			if (value is java.lang.Boolean b)
			{
				return b.booleanValue() ? ValueNodes.TRUE : ValueNodes.FALSE;
			}
			if (value is java.lang.Number)
			{
				java.math.BigDecimal number = parseNumber(java.lang.Object.instancehelper_toString(value));
				// A number whose text BigDecimal cannot read, such as a Double's NaN or Infinity,
				// becomes a text node here, while Jayway builds the BigDecimal from that text
				// directly and fails.
				return number == null ? (ValueNode)new ValueNodes.StringNode(java.lang.Object.instancehelper_toString(value)) : new ValueNodes.NumberNode(number);
			}
			return new ValueNodes.JsonNode(value);
		}

		// The number a text holds, null when it holds none.
		internal static java.math.BigDecimal parseNumber(string text)
		{
			if (text == null || text.Trim().Length == 0)
			{
				return null;
			}
			try
			{
				return new java.math.BigDecimal(text.Trim());
			}
			catch (global::System.Exception)
			{
				return null;
			}
		}
	}

	public static class ValueNodes
	{
		public static readonly NullNode NULL_NODE = new NullNode();

		public static readonly BooleanNode TRUE = new BooleanNode(true);

		public static readonly BooleanNode FALSE = new BooleanNode(false);

		public static readonly UndefinedNode UNDEFINED = new UndefinedNode();

		public sealed class NumberNode : ValueNode
		{
			private readonly java.math.BigDecimal number;

			internal NumberNode(java.math.BigDecimal number)
			{
				this.number = number;
			}

			public java.math.BigDecimal getNumber() { return number; }

			public override bool isNumberNode() { return true; }

			public override NumberNode asNumberNode() { return this; }

			public override string toString() { return number.toString(); }
		}

		public sealed class StringNode : ValueNode
		{
			private readonly string text;

			internal StringNode(string text)
			{
				this.text = text;
			}

			public string getString() { return text; }

			public override bool isStringNode() { return true; }

			public override StringNode asStringNode() { return this; }

			/// <summary>
			/// The text is put between single quotes without escaping, so an inner quote or
			/// backslash is written as is; Jayway escapes the text through Utils.escape.
			/// </summary>
			public override string toString() { return "'" + text + "'"; }
		}

		public sealed class BooleanNode : ValueNode
		{
			private readonly bool value;

			internal BooleanNode(bool value)
			{
				this.value = value;
			}

			public bool getBoolean() { return value; }

			public override bool isBooleanNode() { return true; }

			public override BooleanNode asBooleanNode() { return this; }

			public override string toString() { return value ? "true" : "false"; }
		}

		public sealed class NullNode : ValueNode
		{
			internal NullNode()
			{
			}

			public override bool isNullNode() { return true; }

			public override string toString() { return "null"; }
		}

		public sealed class JsonNode : ValueNode
		{
			private readonly object json;

			internal JsonNode(object json)
			{
				this.json = json;
			}

			public object getJson() { return json; }

			public override bool isJsonNode() { return true; }

			public override JsonNode asJsonNode() { return this; }

			public override string toString() { return java.lang.Object.instancehelper_toString(json); }
		}

		public sealed class PatternNode : ValueNode
		{
			private readonly java.util.regex.Pattern pattern;

			private readonly string text;

			// A pattern written /regex/flags; flag i makes it case-insensitive.
			internal PatternNode(string text)
			{
				this.text = text;
				int end = text.LastIndexOf('/');
				string regex = text.Substring(1, end - 1);
				int flags = text.Substring(end + 1).Contains("i") ? java.util.regex.Pattern.CASE_INSENSITIVE : 0;
				pattern = java.util.regex.Pattern.compile(regex, flags);
			}

			public java.util.regex.Pattern getCompiledPattern() { return pattern; }

			public override bool isPatternNode() { return true; }

			public override PatternNode asPatternNode() { return this; }

			public override string toString() { return text; }
		}

		public sealed class UndefinedNode : ValueNode
		{
			internal UndefinedNode()
			{
			}

			public override bool isUndefinedNode() { return true; }

			public override string toString() { return "undefined"; }
		}
	}
}
