// Replacement for Jayway JsonPath: com.jayway.jsonpath.internal.filter.Evaluator, what compares the two sides of one
// operator of a filter. EvaluatorFactory holds one per operator; a caller may put its own in place.

namespace com.jayway.jsonpath.@internal.filter
{
	public interface Evaluator
	{
		bool evaluate(ValueNode left, ValueNode right, com.jayway.jsonpath.Predicate.PredicateContext ctx);
	}
}
