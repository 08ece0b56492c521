using net.obteren.util.macro;

namespace net.obteren.util
{
	/// <summary>
	/// Evaluates an expression with no data source: the formulas of spreadsheet cells, whose
	/// names (A1, A1:B3) a VariableEval resolves, and plain values read from data. It reads the
	/// formula language of MacroEvaluator, but a name it cannot resolve or an unknown function is
	/// an IllegalArgumentException, and true/false are no literals.
	/// </summary>
	public class SimpleEvaluator : java.lang.Object
	{
		/// <summary>
		/// The value of the expression (with or without a leading '='): a single value as itself,
		/// several as an array; formula errors as their text ("#VALUE!", ...).
		/// </summary>
		public static object evaluate(string expression, MacroEvaluator.VariableEval variables)
		{
			object value = MacroEvaluator.parse(expression, true, variables, null, null, false).eval(null, null, java.util.Locale.getDefault(), new net.obteren.xmlreport.ReportProperties());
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

		/// <summary>
		/// The expression as a condition: a boolean is itself, a number true when not 0; any other
		/// result is an IllegalArgumentException.
		/// </summary>
		public static bool evaluateBoolean(string expression, MacroEvaluator.VariableEval variables)
		{
			object value = evaluate(expression, variables);
			if (value is java.lang.Boolean || value is java.lang.Number)
				return MacroEvaluator.toBoolean(value);
			throw new java.lang.IllegalArgumentException("Not a condition: " + expression);
		}

		public SimpleEvaluator()
		{
		}
	}
}
