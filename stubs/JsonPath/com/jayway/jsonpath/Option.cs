// Replacement for Jayway JsonPath: com.jayway.jsonpath.Option, the option the engine sets on a configuration.

namespace com.jayway.jsonpath
{
	[global::System.Serializable]
	public sealed class Option : java.lang.Enum
	{
		// A read returns the paths of the matches ("$['a'][0]") instead of their values.
		public static readonly Option AS_PATH_LIST = new Option("AS_PATH_LIST", 0);

		private Option(string name, int ordinal)
			: base(name, ordinal)
		{
		}
	}
}
