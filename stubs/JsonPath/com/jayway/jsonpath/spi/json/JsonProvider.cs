// Replacement for Jayway JsonPath: com.jayway.jsonpath.spi.json.JsonProvider, the member the engine calls (parsing
// JSON into the objects paths are read from).

namespace com.jayway.jsonpath.spi.json
{
	public interface JsonProvider
	{
		object parse(java.io.InputStream jsonStream, string charset);
	}
}
