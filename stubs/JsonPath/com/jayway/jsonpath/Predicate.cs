// Replacement for Jayway JsonPath: com.jayway.jsonpath.Predicate, a filter handed to JsonPath.compile for the "?"
// placeholders of a path (the engine passes none).

namespace com.jayway.jsonpath
{
	public interface Predicate
	{
	}
}
