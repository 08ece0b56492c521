using Evaluator = com.jayway.jsonpath.@internal.filter.Evaluator;
using EvaluatorFactory = com.jayway.jsonpath.@internal.filter.EvaluatorFactory;
using RelationalOperator = com.jayway.jsonpath.@internal.filter.RelationalOperator;
using ValueNode = com.jayway.jsonpath.@internal.filter.ValueNode;

namespace net.obteren.datasource.json
{
	/// <summary>
	/// The engine's own evaluators of JsonPath's filter comparisons (== != &lt; &lt;= &gt; &gt;=). A query
	/// parameter that reads as a number is put into the path as a number (JsonQueryHelper.replaceParam),
	/// while the JSON may hold the value as text ("12.50"), and the other way round: a number and a text
	/// that reads as a number are compared as numbers. Every other comparison is left to the evaluator
	/// that was in place before.
	/// </summary>
	public sealed class JsonPathCustomEvaluators : java.lang.Object
	{
		private JsonPathCustomEvaluators()
		{
		}

		/// <summary>Puts the engine's evaluators in place of JsonPath's for the comparison operators.</summary>
		public static void overrideJsonPathEvaluatorOps()
		{
			RelationalOperator[] ops = { RelationalOperator.EQ, RelationalOperator.NE, RelationalOperator.LT, RelationalOperator.LTE, RelationalOperator.GT, RelationalOperator.GTE };
			foreach (RelationalOperator op in ops)
			{
				EvaluatorFactory.setEvaluator(op, new NumericTextEvaluator(op, EvaluatorFactory.createEvaluator(op)));
			}
		}

		/// <summary>The number a side of a comparison stands for when the other side is a number: its
		/// number, or the number its text reads as; null when it stands for none.</summary>
		private static java.math.BigDecimal numberOf(ValueNode node)
		{
			if (node.isNumberNode())
				return node.asNumberNode().getNumber();
			if (!node.isStringNode() || node.asStringNode().getString() == null)
				return null;
			string text = node.asStringNode().getString().Trim();
			if (!net.obteren.util.number.NumberUtils.isProbablyANumber(text))
				return null;
			try
			{
				return new java.math.BigDecimal(text);
			}
			catch (System.Exception)
			{
				return null;
			}
		}

		private sealed class NumericTextEvaluator : java.lang.Object, Evaluator
		{
			private readonly RelationalOperator op;

			private readonly Evaluator previous;

			internal NumericTextEvaluator(RelationalOperator op, Evaluator previous)
			{
				this.op = op;
				this.previous = previous;
			}

			public bool evaluate(ValueNode left, ValueNode right, com.jayway.jsonpath.Predicate.PredicateContext ctx)
			{
				// Only a number against a text is the engine's: two numbers or two texts compare as
				// JsonPath compares them.
				if (left.isNumberNode() != right.isNumberNode())
				{
					java.math.BigDecimal l = numberOf(left);
					java.math.BigDecimal r = numberOf(right);
					if (l != null && r != null)
					{
						int order = l.compareTo(r);
						if (op == RelationalOperator.EQ)
							return order == 0;
						if (op == RelationalOperator.NE)
							return order != 0;
						if (op == RelationalOperator.LT)
							return order < 0;
						if (op == RelationalOperator.LTE)
							return order <= 0;
						if (op == RelationalOperator.GT)
							return order > 0;
						return order >= 0;
					}
				}
				return previous.evaluate(left, right, ctx);
			}
		}
	}
}
