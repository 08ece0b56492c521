// Replacement for Jayway JsonPath: com.jayway.jsonpath.internal.filter.RelationalOperator, the comparison operators a
// filter ([?(...)]) of this replacement reads: == != < <= > >= and =~ (a regular expression /.../ with flag i).

namespace com.jayway.jsonpath.@internal.filter
{
	public sealed class RelationalOperator : java.lang.Object
	{
		public static readonly RelationalOperator EQ = new RelationalOperator("==");

		public static readonly RelationalOperator NE = new RelationalOperator("!=");

		public static readonly RelationalOperator LT = new RelationalOperator("<");

		public static readonly RelationalOperator LTE = new RelationalOperator("<=");

		public static readonly RelationalOperator GT = new RelationalOperator(">");

		public static readonly RelationalOperator GTE = new RelationalOperator(">=");

		public static readonly RelationalOperator REGEX = new RelationalOperator("=~");

		private static readonly RelationalOperator[] ALL = { EQ, NE, LT, LTE, GT, GTE, REGEX };

		private readonly string text;

		private RelationalOperator(string text)
		{
			this.text = text;
		}

		// The operator written as text in a filter.
		public static RelationalOperator fromString(string text)
		{
			foreach (RelationalOperator op in ALL)
			{
				if (op.text == text)
				{
					return op;
				}
			}
			throw new InvalidPathException("Filter operator " + text + " is not supported!");
		}

		public override string toString()
		{
			return text;
		}
	}
}
