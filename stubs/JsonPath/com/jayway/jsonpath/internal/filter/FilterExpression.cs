// Replacement for Jayway JsonPath: the filter of a path, [?(expression)], read and applied by this replacement (not by
// Newtonsoft.Json) so that each comparison goes through the operator's Evaluator in EvaluatorFactory. An expression is
// made of comparisons (left op right, op one of == != < <= > >= =~), existence tests (a path alone), ! ( ) && and ||;
// a side is @ (the item) or $ (the root) followed by a path, a 'text', a number, true, false, null or /regex/flags.
// A path that ends in .length() or .size() gives the size of its value.

using System.Linq;
using JToken = global::Newtonsoft.Json.Linq.JToken;

namespace com.jayway.jsonpath.@internal.filter
{
	internal sealed class FilterExpression
	{
		private readonly string text;

		private int pos;

		private JToken item;

		private JToken root;

		private readonly global::System.Func<JToken, object> valueOf;

		internal FilterExpression(string text, global::System.Func<JToken, object> valueOf)
		{
			this.text = text;
			this.valueOf = valueOf;
		}

		// Whether the item matches the filter.
		internal bool matches(JToken item, JToken root)
		{
			this.item = item;
			this.root = root;
			pos = 0;
			bool result = readOr();
			skipSpaces();
			if (pos < text.Length)
			{
				throw new InvalidPathException("Unexpected '" + text.Substring(pos) + "' in filter " + text);
			}
			return result;
		}

		// Reads the expression through, without a document, so that a wrong filter fails when the path is compiled.
		internal void check()
		{
			matches(new global::Newtonsoft.Json.Linq.JObject(), new global::Newtonsoft.Json.Linq.JObject());
		}

		private bool readOr()
		{
			bool result = readAnd();
			while (take("||"))
			{
				bool right = readAnd();
				result = result || right;
			}
			return result;
		}

		private bool readAnd()
		{
			bool result = readUnary();
			while (take("&&"))
			{
				bool right = readUnary();
				result = result && right;
			}
			return result;
		}

		private bool readUnary()
		{
			skipSpaces();
			if (pos < text.Length && text[pos] == '!' && !(pos + 1 < text.Length && text[pos + 1] == '='))
			{
				pos++;
				return !readUnary();
			}
			if (pos < text.Length && text[pos] == '(')
			{
				pos++;
				bool result = readOr();
				if (!take(")"))
				{
					throw new InvalidPathException("Missing ')' in filter " + text);
				}
				return result;
			}
			ValueNode left = readOperand(out bool isPath);
			skipSpaces();
			string op = readOperator();
			if (op == null)
			{
				// A path alone tests that the value exists; any other value is read as a truth value.
				if (isPath)
				{
					return !left.isUndefinedNode();
				}
				return left.isBooleanNode() && left.asBooleanNode().getBoolean();
			}
			ValueNode right = readOperand(out isPath);
			return EvaluatorFactory.createEvaluator(RelationalOperator.fromString(op)).evaluate(left, right, new Context(valueOf(item), valueOf(root)));
		}

		private string readOperator()
		{
			foreach (string op in new[] { "==", "!=", "<=", ">=", "=~", "<", ">" })
			{
				if (string.CompareOrdinal(text, pos, op, 0, op.Length) == 0)
				{
					pos += op.Length;
					return op;
				}
			}
			return null;
		}

		private ValueNode readOperand(out bool isPath)
		{
			skipSpaces();
			isPath = false;
			if (pos >= text.Length)
			{
				throw new InvalidPathException("Missing value in filter " + text);
			}
			char c = text[pos];
			if (c == '@' || c == '$')
			{
				isPath = true;
				return readPath();
			}
			if (c == '\'')
			{
				global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
				for (pos++; pos < text.Length && text[pos] != '\''; pos++)
				{
					if (text[pos] == '\\' && pos + 1 < text.Length)
					{
						pos++;
						char e = text[pos];
						sb.Append(e == 'n' ? '\n' : e == 'r' ? '\r' : e == 't' ? '\t' : e == 'b' ? '\b' : e == 'f' ? '\f' : e);
						continue;
					}
					sb.Append(text[pos]);
				}
				pos++;
				return new ValueNodes.StringNode(sb.ToString());
			}
			if (c == '/')
			{
				int end = pos + 1;
				while (end < text.Length && text[end] != '/')
				{
					end += text[end] == '\\' ? 2 : 1;
				}
				end++;
				while (end < text.Length && char.IsLetter(text[end]))
				{
					end++;
				}
				string pattern = text.Substring(pos, global::System.Math.Min(end, text.Length) - pos);
				pos = end;
				return new ValueNodes.PatternNode(pattern);
			}
			int start = pos;
			while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '.' || text[pos] == '-' || text[pos] == '+'))
			{
				pos++;
			}
			string word = text.Substring(start, pos - start);
			switch (word)
			{
				case "true":
					return ValueNodes.TRUE;
				case "false":
					return ValueNodes.FALSE;
				case "null":
					return ValueNodes.NULL_NODE;
			}
			java.math.BigDecimal number = ValueNode.parseNumber(word);
			if (number == null)
			{
				throw new InvalidPathException("Unexpected '" + (word.Length == 0 ? text.Substring(start) : word) + "' in filter " + text);
			}
			return new ValueNodes.NumberNode(number);
		}

		// A path from the item (@) or the root ($): its one value, the array of its values when it has several, or an
		// undefined node when it has none.
		private ValueNode readPath()
		{
			JToken from = text[pos] == '@' ? item : root;
			int start = ++pos;
			int depth = 0;
			while (pos < text.Length)
			{
				char c = text[pos];
				if (c == '\'')
				{
					for (pos++; pos < text.Length && text[pos] != '\''; pos++)
					{
						if (text[pos] == '\\')
						{
							pos++;
						}
					}
				}
				else if (c == '[' || c == '(')
				{
					depth++;
				}
				else if (c == ']' || c == ')')
				{
					if (depth == 0)
					{
						break;
					}
					depth--;
				}
				else if (depth == 0 && (char.IsWhiteSpace(c) || "=!<>&|".IndexOf(c) >= 0))
				{
					break;
				}
				pos++;
			}
			string path = text.Substring(start, pos - start);
			bool size = false;
			foreach (string function in new[] { ".length()", ".size()" })
			{
				if (path.EndsWith(function))
				{
					path = path.Substring(0, path.Length - function.Length);
					size = true;
				}
			}
			global::System.Collections.Generic.List<JToken> found = path.Length == 0 ? new global::System.Collections.Generic.List<JToken> { from } : from.SelectTokens("$" + path, false).ToList();
			if (found.Count == 0)
			{
				return ValueNodes.UNDEFINED;
			}
			if (size)
			{
				JToken value = found[0];
				int count = value.Type == global::Newtonsoft.Json.Linq.JTokenType.String ? ((string)value).Length : value is global::Newtonsoft.Json.Linq.JContainer container ? container.Count : 0;
				return new ValueNodes.NumberNode(java.math.BigDecimal.valueOf((long)count));
			}
			if (found.Count > 1)
			{
				net.minidev.json.JSONArray values = new net.minidev.json.JSONArray();
				foreach (JToken token in found)
				{
					values.add(valueOf(token));
				}
				return new ValueNodes.JsonNode(values);
			}
			return ValueNode.of(valueOf(found[0]));
		}

		private bool take(string token)
		{
			skipSpaces();
			if (string.CompareOrdinal(text, pos, token, 0, token.Length) == 0)
			{
				pos += token.Length;
				return true;
			}
			return false;
		}

		private void skipSpaces()
		{
			while (pos < text.Length && char.IsWhiteSpace(text[pos]))
			{
				pos++;
			}
		}

		private sealed class Context : java.lang.Object, com.jayway.jsonpath.Predicate.PredicateContext
		{
			private readonly object itemValue;

			private readonly object rootValue;

			internal Context(object itemValue, object rootValue)
			{
				this.itemValue = itemValue;
				this.rootValue = rootValue;
			}
		}
	}
}
