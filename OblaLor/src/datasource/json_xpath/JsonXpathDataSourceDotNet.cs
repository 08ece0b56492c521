/*
 * Lets the JSON-through-XPath data source engine take .NET streams. Each Stream is rewound when it
 * can seek and wrapped as a Java input stream before it reaches the base constructor. The base's
 * hook for building its XML data source is overridden to return the .NET Saxon data source. The
 * root node and an empty property map are exposed through the metadata interface.
 */
using System.Collections.Generic;
using System.IO;
using net.obteren.datasource.xml;
using ObterenInterfaces.net.obteren.datasource;
using OblaLor.net.obteren.datasource.xml;

namespace OblaLor.net.obteren.datasource.json_xpath
{
	public class JsonXpathDataSourceDotNet : global::net.obteren.datasource.jsonxpath.JsonXpathDataSource, IDataSourceProviderMetaData
	{
		#region constructors

		public JsonXpathDataSourceDotNet(Stream JSONData, string encoding) : base(ConvertStream(JSONData), encoding)
		{
		}

		public JsonXpathDataSourceDotNet(Stream JSONData) : base(ConvertStream(JSONData))
		{
		}

		public JsonXpathDataSourceDotNet(string jsonData, int mode) : base(jsonData, mode)
		{
		}
		#endregion
		
		protected override global::net.obteren.datasource.xml.SaxonDataSource createSaxonDataSource(string xmlData)
		{
			return new net.obteren.datasource.xml.saxon.SaxonDataSourceDotNet(xmlData);

		}

		/// <summary>
		/// Seekable streams are read from position 0, even if the caller has already moved the
		/// position. Non-seekable streams are wrapped from wherever they currently stand.
		/// </summary>
		public static java.io.InputStream ConvertStream(Stream stream)
		{
			// If we seek...
			if (stream.CanSeek)
				stream.Position = 0;

			return new global::net.obteren.morph.JavaInputStream(stream);
		}


		#region ObterenInterfaces.net.obteren.datasource.IDataSourceProviderMetaData Members

		public IDataSourceMetaData RootNode
		{
			get { return (IDataSourceMetaData)getRootNode(); }
		}

		public new Dictionary<string, string> Properties
		{ 
			get { return new Dictionary<string, string>(); }
		}
		#endregion
	}
}
