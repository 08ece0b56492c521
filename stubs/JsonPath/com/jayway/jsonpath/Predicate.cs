// Replacement for Jayway JsonPath: com.jayway.jsonpath.Predicate, a filter handed to JsonPath.compile for the "?"
// placeholders of a path (the engine passes none), and its PredicateContext: the item a filter is looking at and the
// document's root, as an evaluator of a filter operator is given them.

namespace com.jayway.jsonpath
{
	public interface Predicate
	{
		public interface PredicateContext
		{
		}
	}
}
