using System;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.macro.tokens;
using net.obteren.xmlreport;

namespace net.obteren.util.macro
{
	/// <summary>
	/// Parses and evaluates the formula language of the templates ("=IF(x > 3, "big", "small")").
	/// An equation is parsed into a tree of the tokens in net.obteren.util.macro.tokens and the
	/// root is evaluated against the data: a function's arguments, and an operator's two operands,
	/// are its child tokens.
	/// <para>
	/// The language: numbers, "text" (or 'text'), true, false, null; functions by name, in any
	/// case (SUM(...), the FuncToken classes); names, which are looked up in the data (a
	/// VariableToken, e.g. x or ${var}) or through a VariableEval (cell references such as A1 or
	/// A1:B3); operators from tightest to loosest: unary - ; * / % ; + - &amp; (text join) ;
	/// == = != &lt;&gt; &lt; &gt; &lt;= &gt;= ; &amp;&amp; || ^ (exclusive or); the prefix ! negates the
	/// comparison that follows it.
	/// Operators of one level group from the left. Errors of the formula are values
	/// ("#VALUE!", "#N/A", "#DIV/0!", ...) that pass through the operators and functions.
	/// </para>
	/// </summary>
	public class MacroEvaluator : java.lang.Object
	{
		/// <summary>
		/// The functions by lower-case name: one instance of each FuncToken class of the tokens
		/// namespace. The parser creates a new token of the same class for each call.
		/// </summary>
		public static java.util.Map opsMap;

		internal static readonly string[] ERROR_STRINGS = { "#N/A", "#VALUE!", "#NUM!", "#DIV/0!", "#NAME?", "#REF!", "#NULL!" };

		private static net.obteren.env.Logger log;

		static MacroEvaluator()
		{
			log = net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<MacroEvaluator>.Value);
			opsMap = new java.util.HashMap();
			System.Type funcType = typeof(FuncToken);
			foreach (System.Type type in funcType.Assembly.GetTypes())
			{
				if (type.IsAbstract || !funcType.IsAssignableFrom(type) || type.Namespace != funcType.Namespace || type.GetConstructor(System.Type.EmptyTypes) == null)
					continue;
				try
				{
					FuncToken token = (FuncToken)Activator.CreateInstance(type);
					string name = token.getFunctionName();
					if (!string.IsNullOrEmpty(name))
						opsMap.put(name.ToLowerInvariant(), token);
				}
				catch (System.Reflection.TargetInvocationException ex)
				{
					log.warn("cannot create the function token " + type.Name, ex.InnerException);
				}
			}
		}

		/// <summary>
		/// Evaluates the equation (with or without its leading '=') against the data of the top
		/// node and the node stack. A single value comes back as itself, several as an array.
		/// </summary>
		/// <exception cref="DataSourceException">the equation is malformed or cannot be evaluated</exception>
		public static object evaluate(IMacroState macroState, string equation, VariableEval variables, DataSourceNode topNode, DataSourceNode[] nodeStack, java.util.Locale locale, ReportProperties properties)
		{
			if (equation == null)
				return null;
			try
			{
				Token token = parse(equation, false, variables, macroState, properties, topNode != null);
				return unwrap(token.eval(topNode, nodeStack, locale ?? java.util.Locale.getDefault(), properties));
			}
			catch (EquationException ex)
			{
				throw new DataSourceException("Error in equation " + equation + ": " + ex.getMessage(), new EquationException(ex, equation), DataSourceException.EQUATION_ERROR);
			}
			catch (java.lang.IllegalArgumentException ex)
			{
				throw new DataSourceException("Error in equation " + equation + ": " + ex.getMessage(), ex, DataSourceException.EQUATION_ERROR);
			}
			catch (java.time.DateTimeException ex)
			{
				// a date function given a day that does not exist (DATE(2024, 2, 30))
				throw new DataSourceException("Error in equation " + equation + ": " + ex.getMessage(), ex, DataSourceException.EQUATION_ERROR);
			}
		}

		/// <summary>
		/// Evaluates the equation with no data (a spreadsheet cell's formula).
		/// </summary>
		public static object evaluate(string equation, VariableEval variables, IMacroState macroState, ReportProperties properties)
		{
			return evaluate(macroState, equation, variables, null, null, java.util.Locale.getDefault(), properties);
		}

		/// <summary>
		/// Evaluates the equation as a condition: a boolean result is itself, a number is true when
		/// not 0, text when it is "true"; anything else (null, an error) is false.
		/// </summary>
		public static bool evaluateBoolean(string equation, VariableEval variables, DataSourceNode topNode, DataSourceNode[] nodeStack, java.util.Locale locale, IMacroState macroState, ReportProperties properties)
		{
			return toBoolean(evaluate(macroState, equation, variables, topNode, nodeStack, locale, properties));
		}

		internal static bool toBoolean(object value)
		{
			if (value is object[])
				value = ((object[])value).Length == 0 ? null : ((object[])value)[0];
			if (value is java.lang.Boolean)
				return ((java.lang.Boolean)value).booleanValue();
			if (value is java.lang.Number)
				return ((java.lang.Number)value).doubleValue() != 0.0;
			if (value is string)
				return string.Equals(((string)value).Trim(), "true", StringComparison.OrdinalIgnoreCase);
			return false;
		}

		/// <summary>True if the text is one of the formula errors (#N/A, #VALUE!, #NUM!, ...).</summary>
		public static bool isErrorString(string text)
		{
			if (text == null)
				return false;
			for (int i = 0; i < ERROR_STRINGS.Length; i++)
			{
				if (ERROR_STRINGS[i] == text)
					return true;
			}
			return false;
		}

		public static Token createToken(object text, bool asValue, bool useStringVal, ReportProperties properties)
		{
			return createToken(text, asValue, useStringVal, properties, null, null);
		}

		public static Token createToken(object text, bool asValue, bool useStringVal, ReportProperties properties, IMacroState macroState)
		{
			return createToken(text, asValue, useStringVal, properties, null, macroState);
		}

		/// <summary>
		/// Creates the token for a text. Text that starts with '=' is an equation and is parsed.
		/// Otherwise, as a value: a number (read with the input format when one is given) becomes a
		/// number token, text holding ${...} a variable (with a macro state), any other text a text
		/// token; not as a value, the text is parsed as an equation.
		/// </summary>
		public static Token createToken(object text, bool asValue, bool useStringVal, ReportProperties properties, string inputFormat, IMacroState macroState)
		{
			string str = text == null ? "" : text.ToString();
			if (str.StartsWith("=") || !asValue)
				return parse(str, false, null, macroState, properties, true);
			if (macroState != null && str.Contains("${"))
				return new VariableToken(str, macroState);
			Token token = Parser.numberToken(str.Trim(), inputFormat, properties, true);
			if (token == null)
				return new StringToken(str);
			token.setUseStringVal(useStringVal);
			return token;
		}

		/// <summary>
		/// Parses an equation into its token tree. In simple mode (SimpleEvaluator) a name that the
		/// VariableEval does not know is an error and true/false are not literals.
		/// </summary>
		internal static Token parse(string equation, bool simple, VariableEval variables, IMacroState macroState, ReportProperties properties, bool hasData)
		{
			string text = equation.Trim();
			if (text.StartsWith("="))
				text = text.Substring(1);
			return new Parser(text, simple, variables, macroState, properties, hasData).parseAll();
		}

		private static object unwrap(object value)
		{
			if (value is object[])
			{
				object[] array = (object[])value;
				if (array.Length == 0)
					return null;
				if (array.Length == 1)
					return array[0];
			}
			return value;
		}

		public MacroEvaluator()
		{
		}

		/// <summary>
		/// Resolves the names of an equation that are not data: the cells (A1) and ranges (A1:B3)
		/// of a spreadsheet. Null when the name is not known.
		/// </summary>
		public interface VariableEval
		{
			object[] getValue(string name);
		}

		/// <summary>
		/// The values a VariableEval gave for a name, fixed when the equation is parsed.
		/// </summary>
		internal class ValuesToken : ValueToken
		{
			private readonly object[] values;
			private readonly string name;

			internal ValuesToken(string name, object[] values)
			{
				this.name = name;
				this.values = values;
			}

			public override bool isValue()
			{
				return true;
			}

			internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, java.util.Locale locale, ReportProperties properties)
			{
				return (object[])values.Clone();
			}

			public override string toString()
			{
				return name;
			}
		}

		/// <summary>
		/// Reads the equation left to right (precedence climbing over the token priorities: 2
		/// multiplicative, 3 additive, 4 comparison, 5 logic).
		/// </summary>
		private class Parser
		{
			private const int END = 0;
			private const int NUMBER = 1;
			private const int TEXT = 2;
			private const int NAME = 3;
			private const int OPERATOR = 4;
			private const int OPEN = 5;
			private const int CLOSE = 6;
			private const int COMMA = 7;

			private readonly string text;
			private readonly bool simple;
			private readonly VariableEval variables;
			private readonly IMacroState macroState;
			private readonly ReportProperties properties;
			private readonly bool hasData;
			private int pos;
			private int kind;
			private string lexeme;

			internal Parser(string text, bool simple, VariableEval variables, IMacroState macroState, ReportProperties properties, bool hasData)
			{
				this.text = text;
				this.simple = simple;
				this.variables = variables;
				this.macroState = macroState;
				this.properties = properties;
				this.hasData = hasData;
				advance();
			}

			internal Token parseAll()
			{
				if (kind == END)
					throw new EquationException("Empty equation", 1);
				Token token = parseLevel(5);
				if (kind != END)
					throw new EquationException("Unexpected '" + lexeme + "' at position " + pos + " in " + text, 1);
				return token;
			}

			private Token parseLevel(int level)
			{
				if (level == 1)
					return parseUnary();
				Token left = parseLevel(level - 1);
				while (kind == OPERATOR)
				{
					Token op = binaryOperator(lexeme);
					if (op == null || op.getPriority() != level)
						break;
					advance();
					Token right = parseLevel(level - 1);
					op.addValue(left);
					op.addValue(right);
					left = op;
				}
				return left;
			}

			private Token parseUnary()
			{
				if (kind == OPERATOR && lexeme == "!")
				{
					// the logical not takes the comparison that follows: !a == b is !(a == b)
					advance();
					Token not = new NotToken();
					not.addValue(parseLevel(4));
					return not;
				}
				if (kind == OPERATOR && (lexeme == "-" || lexeme == "+"))
				{
					bool negative = lexeme == "-";
					advance();
					Token operand = parseUnary();
					if (!negative)
						return operand;
					if (operand is LongToken || operand is DoubleToken || operand is BigDecimalToken)
					{
						((ValueToken)operand).setNegative();
						return operand;
					}
					Token sub = new SubToken();
					sub.addValue(new LongToken("0"));
					sub.addValue(operand);
					return sub;
				}
				return parsePrimary();
			}

			private Token parsePrimary()
			{
				string value = lexeme;
				switch (kind)
				{
					case NUMBER:
						advance();
						return numberToken(value, null, properties, false);
					case TEXT:
						advance();
						return new StringToken(value);
					case OPEN:
						{
							advance();
							Token inner = parseLevel(5);
							expect(CLOSE, ")");
							return inner;
						}
					case NAME:
						advance();
						if (kind == OPEN)
							return parseFunction(value);
						return nameToken(value);
					case END:
						throw new EquationException("Unexpected end of " + text, 1);
					default:
						throw new EquationException("Unexpected '" + value + "' at position " + pos + " in " + text, 1);
				}
			}

			private Token parseFunction(string name)
			{
				object prototype = opsMap.get(name.ToLowerInvariant());
				if (prototype == null)
				{
					if (simple)
						throw new java.lang.IllegalArgumentException("Unknown function " + name);
					throw new EquationException("Unknown function " + name + "()", 1);
				}
				FuncToken function = newFunction((FuncToken)prototype);
				function.macroState = macroState;
				advance();
				if (kind == CLOSE)
				{
					advance();
					return function;
				}
				while (true)
				{
					function.addValue(parseLevel(5));
					if (kind == COMMA)
					{
						advance();
						continue;
					}
					expect(CLOSE, ")");
					return function;
				}
			}

			private static FuncToken newFunction(FuncToken prototype)
			{
				if (prototype is CustomToken)
				{
					CustomToken custom = (CustomToken)prototype;
					return new CustomToken(custom.method, custom.functionName, custom.functionFullName, custom.functionDescription, custom.numberOfArguments, custom.argumentName, custom.argumentDescription, custom.argumentType);
				}
				return (FuncToken)Activator.CreateInstance(prototype.GetType());
			}

			private Token nameToken(string name)
			{
				if (!simple)
				{
					if (string.Equals(name, "true", StringComparison.OrdinalIgnoreCase))
						return new BooleanToken(true);
					if (string.Equals(name, "false", StringComparison.OrdinalIgnoreCase))
						return new BooleanToken(false);
					if (string.Equals(name, "null", StringComparison.OrdinalIgnoreCase))
						return new NullToken();
				}
				if (variables != null)
				{
					object[] values = variables.getValue(name);
					if (values != null)
						return new ValuesToken(name, values);
				}
				if (simple)
					throw new java.lang.IllegalArgumentException("Unknown name " + name);
				if (!hasData)
					return new StringToken("#NAME?");
				return new VariableToken(name, macroState ?? new ObterenMacroState(null, null));
			}

			private static Token binaryOperator(string op)
			{
				switch (op)
				{
					case "*": return new MultToken();
					case "/": return new DivToken();
					case "%": return new ModToken();
					case "+": return new AddToken();
					case "-": return new SubToken();
					case "&": return new AddTextToken();
					case "=":
					case "==": return new EqualsToken();
					case "!=":
					case "<>": return new NotEqualsToken();
					case "<": return new LessThanToken();
					case ">": return new GreaterThanToken();
					case "<=": return new LessThanEqualsToken();
					case ">=": return new GreaterThanEqualsToken();
					case "&&": return new AndToken();
					case "||": return new OrToken();
					case "^": return new XorToken();
					default: return null;
				}
			}

			/// <summary>
			/// The token for a number: whole numbers as long (or BigDecimal when too long), others
			/// as double (BigDecimal with the use.decimal setting); null if the text is no number.
			/// </summary>
			internal static Token numberToken(string value, string inputFormat, ReportProperties properties, bool checkFirst)
			{
				if (checkFirst && !isNumber(value) && string.IsNullOrEmpty(inputFormat))
					return null;
				try
				{
					if (isWhole(value))
					{
						long result;
						if (long.TryParse(value, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out result))
							return new LongToken(value);
						return new BigDecimalToken(value);
					}
					if (properties != null && properties.getBoolean("use.decimal") && string.IsNullOrEmpty(inputFormat))
						return new BigDecimalToken(value);
					return new DoubleToken(value, inputFormat);
				}
				catch (java.lang.NumberFormatException)
				{
					if (checkFirst)
						return null;
					throw new EquationException("Invalid number " + value, 1);
				}
			}

			private static bool isWhole(string value)
			{
				int start = value.Length > 0 && (value[0] == '-' || value[0] == '+') ? 1 : 0;
				if (start >= value.Length)
					return false;
				for (int i = start; i < value.Length; i++)
				{
					if (value[i] < '0' || value[i] > '9')
						return false;
				}
				return true;
			}

			private static bool isNumber(string value)
			{
				double result;
				return value.Length > 0 && char.IsDigit(value[value.Length - 1]) && double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result);
			}

			private void expect(int expected, string what)
			{
				if (kind != expected)
					throw new EquationException("Expected '" + what + "' at position " + pos + " in " + text, 1);
				advance();
			}

			/// <summary>Reads the next lexeme of the equation into kind and lexeme.</summary>
			private void advance()
			{
				while (pos < text.Length && char.IsWhiteSpace(text[pos]))
					pos++;
				if (pos >= text.Length)
				{
					kind = END;
					lexeme = "";
					return;
				}
				char c = text[pos];
				int start = pos;
				if (char.IsDigit(c) || (c == '.' && pos + 1 < text.Length && char.IsDigit(text[pos + 1])))
				{
					while (pos < text.Length && char.IsDigit(text[pos]))
						pos++;
					if (pos < text.Length && text[pos] == '.')
					{
						pos++;
						while (pos < text.Length && char.IsDigit(text[pos]))
							pos++;
					}
					if (pos < text.Length && (text[pos] == 'e' || text[pos] == 'E'))
					{
						int mark = pos++;
						if (pos < text.Length && (text[pos] == '+' || text[pos] == '-'))
							pos++;
						if (pos < text.Length && char.IsDigit(text[pos]))
						{
							while (pos < text.Length && char.IsDigit(text[pos]))
								pos++;
						}
						else
							pos = mark;
					}
					// a cell reference such as 1:3 or a name starting with digits stays one name
					if (pos < text.Length && isNameChar(text[pos]))
					{
						readName();
						kind = NAME;
						lexeme = text.Substring(start, pos - start);
						return;
					}
					kind = NUMBER;
					lexeme = text.Substring(start, pos - start);
					return;
				}
				if (c == '"' || c == '\'')
				{
					kind = TEXT;
					lexeme = readText(c);
					return;
				}
				if (c == '(')
				{
					pos++;
					kind = OPEN;
					lexeme = "(";
					return;
				}
				if (c == ')')
				{
					pos++;
					kind = CLOSE;
					lexeme = ")";
					return;
				}
				if (c == ',')
				{
					pos++;
					kind = COMMA;
					lexeme = ",";
					return;
				}
				if (isNameChar(c) && c != '.' && c != ':')
				{
					readName();
					kind = NAME;
					lexeme = text.Substring(start, pos - start);
					return;
				}
				string two = pos + 1 < text.Length ? text.Substring(pos, 2) : null;
				if (two == "&&" || two == "||" || two == "==" || two == "!=" || two == "<>" || two == "<=" || two == ">=")
				{
					pos += 2;
					kind = OPERATOR;
					lexeme = two;
					return;
				}
				if ("+-*/%&=<>!^".IndexOf(c) >= 0)
				{
					pos++;
					kind = OPERATOR;
					lexeme = c.ToString();
					return;
				}
				throw new EquationException("Unexpected character '" + c + "' at position " + pos + " in " + text, 1);
			}

			private static bool isNameChar(char c)
			{
				return char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == '$' || c == ':' || c == '@' || c == '#' || c == '[' || c == '{';
			}

			/// <summary>A name: letters, digits and _ . $ : @ #, with ${...} and [...] read whole.</summary>
			private void readName()
			{
				while (pos < text.Length && isNameChar(text[pos]))
				{
					char c = text[pos];
					if (c == '{' || c == '[')
					{
						int close = text.IndexOf(c == '{' ? '}' : ']', pos);
						if (close == -1)
							throw new EquationException("Missing '" + (c == '{' ? '}' : ']') + "' in " + text, 1);
						pos = close + 1;
					}
					else
						pos++;
				}
			}

			/// <summary>Quoted text; the quote doubled, or escaped with a backslash, stands for itself.</summary>
			private string readText(char quote)
			{
				System.Text.StringBuilder buffer = new System.Text.StringBuilder();
				pos++;
				while (pos < text.Length)
				{
					char c = text[pos];
					if (c == '\\' && pos + 1 < text.Length && (text[pos + 1] == quote || text[pos + 1] == '\\'))
					{
						buffer.Append(text[pos + 1]);
						pos += 2;
					}
					else if (c == quote)
					{
						if (pos + 1 < text.Length && text[pos + 1] == quote)
						{
							buffer.Append(quote);
							pos += 2;
						}
						else
						{
							pos++;
							return buffer.ToString();
						}
					}
					else
					{
						buffer.Append(c);
						pos++;
					}
				}
				throw new EquationException("Missing closing " + quote + " in " + text, 1);
			}
		}
	}
}
