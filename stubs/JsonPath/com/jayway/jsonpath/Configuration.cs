// Replacement for Jayway JsonPath: com.jayway.jsonpath.Configuration, the members the engine calls (the JSON provider
// and the options of a read).

namespace com.jayway.jsonpath
{
	public class Configuration : java.lang.Object
	{
		private static readonly com.jayway.jsonpath.spi.json.JsonProvider DEFAULT_PROVIDER = new com.jayway.jsonpath.spi.json.JsonSmartJsonProvider();

		private readonly Option[] options;

		private Configuration(Option[] options)
		{
			this.options = options ?? new Option[0];
		}

		public static Configuration defaultConfiguration()
		{
			return new Configuration(null);
		}

		public static ConfigurationBuilder builder()
		{
			return new ConfigurationBuilder();
		}

		public virtual com.jayway.jsonpath.spi.json.JsonProvider jsonProvider()
		{
			return DEFAULT_PROVIDER;
		}

		internal bool containsOption(Option option)
		{
			return global::System.Array.IndexOf(options, option) >= 0;
		}

		public class ConfigurationBuilder : java.lang.Object
		{
			private Option[] chosen;

			internal ConfigurationBuilder()
			{
			}

			public virtual ConfigurationBuilder options(Option[] options)
			{
				this.chosen = options;
				return this;
			}

			public virtual Configuration build()
			{
				return new Configuration(chosen);
			}
		}
	}
}
