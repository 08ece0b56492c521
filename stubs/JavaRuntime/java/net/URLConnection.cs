// Replacement for the Java runtime (JDK): java.net.URLConnection, a connection to what a URL names.

namespace java.net
{
	public abstract class URLConnection : java.lang.Object
	{
		protected URL url;

		protected bool connected;

		// Milliseconds; 0 waits as long as it takes.
		internal int connectTimeout;

		internal int readTimeout;

		protected URLConnection(URL url)
		{
			this.url = url;
		}

		public abstract void connect();

		public virtual void setConnectTimeout(int timeout)
		{
			if (timeout < 0)
			{
				throw new java.lang.IllegalArgumentException("timeout can not be negative");
			}
			connectTimeout = timeout;
		}

		public virtual void setReadTimeout(int timeout)
		{
			if (timeout < 0)
			{
				throw new java.lang.IllegalArgumentException("timeout can not be negative");
			}
			readTimeout = timeout;
		}

		public abstract java.io.InputStream getInputStream();

		// A file: URL, read from the file system.
		internal sealed class FileConnection : URLConnection
		{
			internal FileConnection(URL url)
				: base(url)
			{
			}

			private string fileName()
			{
				string p = global::System.Uri.UnescapeDataString(url.getPath() ?? "");
				if (global::System.IO.Path.DirectorySeparatorChar == '\\' && p.Length > 2 && p[0] == '/' && p[2] == ':')
				{
					p = p.Substring(1);
				}
				string hostName = url.getHost();
				if (hostName != null && hostName.Length > 0 && hostName != "localhost")
				{
					p = "//" + hostName + p;
				}
				return p;
			}

			public override void connect()
			{
				// File.Exists is false for a directory, so a directory URL throws
				// FileNotFoundException here, where Java's file connection returns a listing of
				// its entries.
				if (!global::System.IO.File.Exists(fileName()))
				{
					throw new java.io.FileNotFoundException(fileName());
				}
				connected = true;
			}

			public override java.io.InputStream getInputStream()
			{
				connect();
				return new java.io.FileInputStream(fileName());
			}
		}
	}
}
