using System.Runtime.CompilerServices;

namespace net.obteren.datasource.jsonxpath
{
	/// <summary>
	/// An implementation of the DataSourceProvider interface to wrap json data in XML and read it in
	/// using Sxon. This gives incredible power over json like selection, filtering and query functions which can be useful for analytics and filtering.
	/// For example a Json array ( or map) on a domain node would have ".size()" method. There are lots of other functions that can be used. See http://java.dzone.com/articles/saxon-1-XPath-20-comes-java 
	/// for more information.
	/// This basically converts JSON to XML and runs Saxon against it.
	/// <h3>Accessing Nested JSON Objects</h3>
	/// <p>
	/// This class enables you to access values of Json data which reside in nested arrays and objects. We use XPath 2.0 syntax to achieve this.
	/// All elements in the XML document are scanned by the XPath query. Selection criteria is set off by brackets which are the "search for" constructors.
	/// </p>
	/// <p> Heres an example .... </p>
	/// <p>Data is stored in a nested JSON structure with the following properties:</p>
	/// <ul>
	/// <li> (property)Regions - This is the name given to an array of objects</li>
	/// <li> (field)Region - This is an item found within the Regions object. There may be multiple Region.</li>
	/// <li>(field)Department - This field is an item found within each Region.</li>
	/// <li>(field)ProductSales - This field is an item found within each Department, and is an array of objects.</li>
	/// <li>(field)Sales - This is an item found within each item of the ProductSales array</li>
	/// </ul>
	/// <pre><code>Regions
	/// |
	/// +-- Region (multiple)
	///        |
	///        +-- Department
	///        |
	///        +-- ProductSales (array)
	///        |
	///        +-- Sales
	/// </code></pre>
	///
	/// <p> There are two ways to select data using this format</p>
	///
	/// <h3>1. Select by index</h3>
	/// <p>
	/// Each item in an array has an index. Therefore, to get the data in the Sales field of the first ProductSales item of the third Region, you can construct an Xpath select in the following way:
	/// </p>
	/// <p>
	/// {for-each select="/root/Regions/Region[3]/ProductSales[1]"}<br/>
	/// &lt;tr&gt;&lt;td&gt;{Sales}&lt;/td&gt;&lt;/tr&gt; 
	/// {/for-each}
	/// </p>
	/// <h3>2. Select by field value</h3>
	/// <p>If you want select an item in an array by matching on a data value, you can use the following syntax. In this case we want to select all the ProductSales with the name "Spreadsheet" </p>
	/// <p>
	/// {for-each select="/root/Regions/Region/ProductSales[ProductName eq 'Spreadsheets']"}<br/>
	/// &lt;tr&gt;&lt;td&gt;{Sales}&lt;/td&gt;&lt;/tr&gt; 
	/// {/for-each}
	/// </p>
	/// <p> Note that any quotation marks you wish to use in your selection criteria must be single quotation marks as opposed to double quotation marks because the select attribute itself is enclosed in double quotation marks. </p>
	/// <p> Don't forget to escape any special characters when using them inside a conditon. </p>
	/// </summary>
	/// <seealso cref="http://java.dzone.com/articles/saxon-1-xpath-20-comes-java">http://java.dzone.com/articles/saxon-1-xpath-20-comes-java</seealso>
	public class JsonXpathDataSource : net.obteren.datasource.abstract_datasource.AbstractDataSource, javax.xml.@namespace.NamespaceContext, net.obteren.datasource.DataSourceProvider
	{
		public const int MODE_CONNECTION_STRING = 1;

		public const int MODE_RAW_TEXT = 2;

		/// <summary>
		/// The raw string of the json data wrapped in root tags aka the imported data as XML
		/// </summary>
		public string xmlData;

		protected internal net.obteren.datasource.xml.SaxonDataSource saxonDataSource;

		private static net.obteren.env.Logger log;

		static JsonXpathDataSource()
		{
			log = net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<JsonXpathDataSource>.Value);
		}

		/// <exception cref="net.obteren.env.DataConnectionException"></exception>
		public JsonXpathDataSource(java.io.InputStream JSONData, string encoding)
		{
			// The stream is read to its end here and is not closed by this constructor; the caller
			// keeps ownership of it.
			this.xmlData = this.jsonStreamToXml(JSONData, encoding);
			// org.json.XML.toString emits one element per top-level key with no single enclosing
			// element, so the wrapper is what gives XPath a document root; every select must
			// therefore start with /root.
			this.xmlData = this.wrapInRootTag(this.xmlData);
			this.saxonDataSource = this.createSaxonDataSource(this.xmlData);
		}

		/// <exception cref="net.obteren.env.DataConnectionException"></exception>
		private string jsonStreamToXml(java.io.InputStream JSONData, string encoding)
		{
			java.io.InputStreamReader isr;
			try
			{
				isr = new java.io.InputStreamReader(JSONData, encoding);
			}
			catch (java.io.UnsupportedEncodingException e)
			{
				throw new net.obteren.env.DataConnectionException("Unsupported encoding in json stream.", e);
			}

			// Parsing requires the text to be a JSON object; a top-level array or plain value
			// makes the JSONObject constructor throw rather than produce XML.
			org.json.JSONTokener jsonTokener = new org.json.JSONTokener(isr);
			org.json.JSONObject jsonObject = new org.json.JSONObject(jsonTokener);
			// Keys are rewritten before conversion because a key such as "first name" would become
			// an element name with a space, which is not a legal XML name. For example "first
			// name" becomes "first_name".
			jsonObject = this.stripSpacesFromKeysInJsonObject(jsonObject);

			return org.json.XML.toString(jsonObject);
		}

		private string wrapInRootTag(string JSONInXML)
		{
			return new java.lang.StringBuilder().append("<root>").append(JSONInXML).append("</root>").toString();
		}

		/// <exception cref="net.obteren.env.DataConnectionException"></exception>
		public JsonXpathDataSource(java.io.InputStream JSONData) : this(JSONData, "utf-8")
		{
		}

		/// <exception cref="net.obteren.env.DataConnectionException"></exception>
		public JsonXpathDataSource(string jsonData, int mode)
		{
			string xmlString;

			switch (mode)
			{
				case MODE_RAW_TEXT:
					// As on the stream path, keys are rewritten before the XML conversion so that
					// keys containing spaces become legal element names.
					var json = this.stripSpacesFromKeysInJsonObject(new org.json.JSONObject(jsonData));
					xmlString = org.json.XML.toString(json);
					break;
				case MODE_CONNECTION_STRING:
					var jsonStringValue = jsonData;
					// A bare location with no "=" is treated as a URL, so "data.json" becomes
					// "Url=data.json;" before the access provider parses it.
					if (!jsonStringValue.Contains("="))
					{
						jsonData = "Url=" + jsonData + ';';
					}

					try
					{
						var accessProvider = net.obteren.env.AccessProviderFactory.getAccessProvider(jsonData);
						var jsonStream = accessProvider.readImport(jsonData, null);
						var jsonSteamData = jsonStream.getStream();
						// The Encoding property of the connection string selects the reader
						// charset; when it is absent or empty, utf-8 is used, matching the
						// single-argument stream constructor.
						var encoding = net.obteren.util.StringUtils.getConnectionStringProperty(jsonData, "Encoding");
						if (net.obteren.util.StringUtils.isNullOrEmpty(encoding))
						{
							encoding = "utf-8";
						}
						xmlString = this.jsonStreamToXml(jsonSteamData, encoding);
						// Both streams are closed only on success; if parsing throws, control goes
						// straight to the catch block.
						jsonSteamData.close();
						jsonStream.close();
					}
					catch (System.Exception x)
					{
						// The password is scrubbed from the connection string before it appears in
						// the log or in the exception message.
						log.warn("JsonDataSource(" + net.obteren.util.StringUtils.scrubPassword(jsonData) + ")", x);
						throw new net.obteren.env.DataConnectionException("Error reading " + net.obteren.util.StringUtils.scrubPassword(jsonData), x);
					}
					break;
				default:
					throw new net.obteren.env.DataConnectionException("Does not recognize mode " + mode);
			}
			// Both constructor paths end with the same root wrapping, so the XML shape is
			// identical whichever mode supplied the JSON.
			this.xmlData = this.wrapInRootTag(xmlString);

			this.saxonDataSource = this.createSaxonDataSource(this.xmlData);
		}
			
		public override bool supportsDataSets()
		{
			return false;
		}

		public override string getDatasourceName()
		{
			return "json-xpath";
		}

		public override net.obteren.datasource.abstract_datasource.IDataSourceQueryHelper getQueryHelper()
		{
			return saxonDataSource.getQueryHelper();
		}

		/// <exception cref="net.obteren.env.DataConnectionException"></exception>
		protected internal virtual net.obteren.datasource.xml.SaxonDataSource createSaxonDataSource(string xmlData)
		{
			return new net.obteren.datasource.xml.SaxonDataSource(xmlData);
		}
		/// <exception cref="net.obteren.env.DataSourceException"></exception>
		public override void close()
		{
			// The null check covers a subclass whose createSaxonDataSource returned null.
			if (this.saxonDataSource != null)
				saxonDataSource.close();
		}

		public override string combineQueryForDataSet(string dataSetQuery, string query, string dataSetName)
		{
			return saxonDataSource.combineQueryForDataSet(dataSetQuery, query, dataSetName);
		}

		public override int getQueryMode(string query, net.obteren.tags.BaseTag tag)
		{
			return saxonDataSource.getQueryMode(query, tag);
		}

		public override net.obteren.datasource.DataSourceNode getRootNode()
		{
			return saxonDataSource.getRootNode();
		}

		/// <summary>
		/// Takes the json data and replaces all spaces in keys with underscores:
		/// for example: { "first name" : "Bob", "listOfNumbers: [1,4, 78]}
		/// Might be inefficient but gets the job done for now: Putting JSON in to XML then we use Saxon to get XML data out.
		/// </summary>
		/// <param name="jsonObject"> </param>
		/// <returns> new JSONObject; </returns>
		private org.json.JSONObject stripSpacesFromKeysInJsonObject(org.json.JSONObject jsonObject)
		{
			var keys = jsonObject.keys();
			// A HashMap does not keep insertion order, so sibling elements in the XML may come out
			// in a different order from the JSON source.
			var adjustedKeysJson = new java.util.HashMap();

			while (keys.hasNext())
			{
				var key = (string) keys.next();
				var value = jsonObject.get(key);
				var newKey = key.Replace(' ', '_');
				if (value is org.json.JSONObject)
				{
					org.json.JSONObject jo = stripSpacesFromKeysInJsonObject((org.json.JSONObject) value);
					adjustedKeysJson.put(newKey, jo);
				}
				else if (value is org.json.JSONArray)
				{
					org.json.JSONArray oja = stripSpacesFromKeysInJsonArray((org.json.JSONArray) value);
					adjustedKeysJson.put(newKey, oja);
				}
				else
				{
					adjustedKeysJson.put(newKey, value);
				}
			}


			return new org.json.JSONObject(adjustedKeysJson);
		}

		/// <summary>
		/// Arrays have no keys of their own; they are walked only so that objects nested at any
		/// depth have their keys rewritten. Element order and non-object values are kept as they
		/// are.
		/// </summary>
		private org.json.JSONArray stripSpacesFromKeysInJsonArray(org.json.JSONArray jsonArray)
		{
			var keys = jsonArray.iterator();
			var adjustedKeysJson = new org.json.JSONArray();

			while (keys.hasNext())
			{
				var value = keys.next();
				if (value is org.json.JSONObject)
				{
					adjustedKeysJson.put(stripSpacesFromKeysInJsonObject((org.json.JSONObject) value));
				}
				else if (value is org.json.JSONArray)
				{
					adjustedKeysJson.put(stripSpacesFromKeysInJsonArray((org.json.JSONArray) value));
				}
				else
				{
					adjustedKeysJson.put(value);
				}
			}

			return adjustedKeysJson;
		}

		public virtual string getNamespaceURI(string prefix)
		{
			return saxonDataSource.getNamespaceURI(prefix);
		}

		public virtual string getPrefix(string namespaceURI)
		{
			return saxonDataSource.getPrefix(namespaceURI);
		}

		public virtual java.util.Iterator getPrefixes(string namespaceURI)
		{
			return saxonDataSource.getPrefixes(namespaceURI);
		}
	}
}
