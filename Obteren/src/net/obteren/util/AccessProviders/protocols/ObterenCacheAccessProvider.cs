namespace net.obteren.util.AccessProviders.protocols
{
	/// <summary>
	/// Reads files of the resource cache (a connection string whose Url lies under
	/// App_Data\cache, where the cache handler keeps "file://resources/" imports): the file the
	/// Url names, as it is.
	/// </summary>
	public class ObterenCacheAccessProvider : BaseAccessProvider
	{
		public override string getName()
		{
			return "Cache";
		}

		public override string getDescription()
		{
			return "Files of the resource cache";
		}

		/// <summary>The Url property, the only one this provider reads.</summary>
		public override java.util.Map getConnectionStringProperties(string str)
		{
			java.util.HashMap map = new java.util.HashMap();
			string url = StringUtils.getConnectionStringProperty(str, CONNECTION_URL);
			if (url != null)
				map.put(CONNECTION_URL, url);
			return map;
		}

		public override string createConnectionString(java.util.Map m)
		{
			object url = m.get(CONNECTION_URL);
			return url == null ? "" : CONNECTION_URL + "=" + url + ";";
		}

		public override BaseAccessProvider.Connection establishConnection(string urlStr, string cs)
		{
			return new CacheConnection();
		}

		/// <summary>Opens the cached file the Url names.</summary>
		private class CacheConnection : BaseAccessProvider.Connection
		{
			public override BaseAccessProvider.Response request(string urlStr, string cs)
			{
				string path = urlStr ?? StringUtils.getConnectionStringProperty(cs, CONNECTION_URL);
				return new BaseAccessProvider.Response(new java.io.FileInputStream(path), path);
			}

			public override string getRoot()
			{
				return "";
			}
		}
	}
}
