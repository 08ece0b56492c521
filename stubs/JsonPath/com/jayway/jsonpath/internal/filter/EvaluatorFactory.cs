// Replacement for Jayway JsonPath: com.jayway.jsonpath.internal.filter.EvaluatorFactory, the evaluator of each filter
// operator. The evaluators are Jayway's: numbers compare by value, texts as texts (a number and a text are equal when
// the text reads as that number, or is the number's text), null equals null, a missing value equals nothing;
// < <= > >= compare two numbers or two texts and are false otherwise; =~ matches a text against the whole pattern.
// setEvaluator puts a caller's evaluator in place of one (Jayway keeps them in a private map callers reach by
// reflection; here that is a plain method).

namespace com.jayway.jsonpath.@internal.filter
{
	public sealed class EvaluatorFactory : java.lang.Object
	{
		private static readonly global::System.Collections.Generic.Dictionary<RelationalOperator, Evaluator> EVALUATORS = new global::System.Collections.Generic.Dictionary<RelationalOperator, Evaluator>();

		static EvaluatorFactory()
		{
			EVALUATORS[RelationalOperator.EQ] = new Compare(0);
			EVALUATORS[RelationalOperator.NE] = new Compare(1);
			EVALUATORS[RelationalOperator.LT] = new Compare(2);
			EVALUATORS[RelationalOperator.LTE] = new Compare(3);
			EVALUATORS[RelationalOperator.GT] = new Compare(4);
			EVALUATORS[RelationalOperator.GTE] = new Compare(5);
			EVALUATORS[RelationalOperator.REGEX] = new Regex();
		}

		private EvaluatorFactory()
		{
		}

		public static Evaluator createEvaluator(RelationalOperator @operator)
		{
			lock (EVALUATORS)
			{
				return EVALUATORS[@operator];
			}
		}

		public static void setEvaluator(RelationalOperator @operator, Evaluator evaluator)
		{
			if (@operator == null || evaluator == null)
			{
				throw new java.lang.IllegalArgumentException("operator and evaluator may not be null");
			}
			lock (EVALUATORS)
			{
				EVALUATORS[@operator] = evaluator;
			}
		}

		internal static bool valueEquals(ValueNode left, ValueNode right)
		{
			if (left.isUndefinedNode() || right.isUndefinedNode())
			{
				return false;
			}
			if (left.isNumberNode() && (right.isNumberNode() || right.isStringNode()))
			{
				java.math.BigDecimal number = right.isNumberNode() ? right.asNumberNode().getNumber() : ValueNode.parseNumber(right.asStringNode().getString());
				return number != null && left.asNumberNode().getNumber().compareTo(number) == 0;
			}
			if (left.isStringNode() && (right.isStringNode() || right.isNumberNode()))
			{
				string text = right.isStringNode() ? right.asStringNode().getString() : right.asNumberNode().getNumber().toString();
				return left.asStringNode().getString() == text;
			}
			if (left.isBooleanNode() && right.isBooleanNode())
			{
				return left.asBooleanNode().getBoolean() == right.asBooleanNode().getBoolean();
			}
			if (left.isNullNode() || right.isNullNode())
			{
				return left.isNullNode() && right.isNullNode();
			}
			if (left.isJsonNode() && right.isJsonNode())
			{
				return java.lang.Object.instancehelper_equals(left.asJsonNode().getJson(), right.asJsonNode().getJson());
			}
			return false;
		}

		private sealed class Compare : java.lang.Object, Evaluator
		{
			private readonly int kind;

			internal Compare(int kind)
			{
				this.kind = kind;
			}

			public bool evaluate(ValueNode left, ValueNode right, com.jayway.jsonpath.Predicate.PredicateContext ctx)
			{
				switch (kind)
				{
					case 0:
						return valueEquals(left, right);
					case 1:
						return !valueEquals(left, right);
				}
				int order;
				if (left.isNumberNode() && right.isNumberNode())
				{
					order = left.asNumberNode().getNumber().compareTo(right.asNumberNode().getNumber());
				}
				else if (left.isStringNode() && right.isStringNode())
				{
					order = java.lang.String.instancehelper_compareTo(left.asStringNode().getString(), right.asStringNode().getString());
				}
				else
				{
					return false;
				}
				switch (kind)
				{
					case 2:
						return order < 0;
					case 3:
						return order <= 0;
					case 4:
						return order > 0;
					default:
						return order >= 0;
				}
			}
		}

		private sealed class Regex : java.lang.Object, Evaluator
		{
			public bool evaluate(ValueNode left, ValueNode right, com.jayway.jsonpath.Predicate.PredicateContext ctx)
			{
				ValueNode pattern = right.isPatternNode() ? right : left;
				ValueNode input = right.isPatternNode() ? left : right;
				if (!pattern.isPatternNode() || !input.isStringNode())
				{
					return false;
				}
				return pattern.asPatternNode().getCompiledPattern().matcher(input.asStringNode().getString()).matches();
			}
		}
	}
}
