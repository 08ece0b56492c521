/*
 * Fetches remote content over HTTP GET for an access provider and converts between connection
 * strings and property maps. getHttpHost and getUrl turn a url and base directory into the host
 * and root that an HttpConnection holds together with a client and optional context. request
 * resolves relative urls against that root, adds headers through setHeader, runs the GET and wraps
 * a 200 reply in an HttpResponse whose stream the caller reads and closes. Headers come from the
 * file extension of the url, from connection-string tokens and from headers added to the
 * connection, in that order. The nested retry handler and response interceptor are HttpClient
 * hooks, and all classes log through the one static logger.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.net;
using java.util;
using net.obteren.env;
using org.apache.http;
using org.apache.http.client;
using org.apache.http.client.methods;
using org.apache.http.client.protocol;
using org.apache.http.client.utils;
using org.apache.http.conn.ssl;
using org.apache.http.impl.client;
using org.apache.http.protocol;

namespace net.obteren.util.AccessProviders.protocols
{
	[SourceFile("HttpAccessProvider.java")]
	public abstract class HttpAccessProvider : BaseAccessProvider
	{
		[EnclosingMethod(null, "getHttpClientBuilder", "(Ljava.lang.String;)Lorg.apache.http.impl.client.HttpClientBuilder;")]
		internal class TrustAllStrategy : Object, org.apache.http.ssl.TrustStrategy
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal HttpAccessProvider outer;

			[LineNumberTable(245)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal TrustAllStrategy(HttpAccessProvider outer)
			{
				this.outer = outer;
			}

			public virtual bool isTrusted(java.security.cert.X509Certificate[] chain, string authType)
			{
				return true;
			}
		}

		[InnerClass(null, Modifiers.Protected)]
		[SourceFile("HttpAccessProvider.java")]
		public class ExponentialHttpRequestRetryHandler : Object, HttpRequestRetryHandler
		{
			internal int maxNumRetries;

			internal int backOffRate;

			internal int initialExpiry;

			internal int executionCount;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal HttpAccessProvider outer;

			/// <summary>
			/// Defaults give 10 tries at most, doubling from a 100 ms base, so the delay for count
			/// i is 100 * 2^i ms.
			/// </summary>
			[LineNumberTable(new byte[] { 160, 82, 143, 104, 103, 104 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal ExponentialHttpRequestRetryHandler(HttpAccessProvider outer)
			{
				this.outer = outer;
				maxNumRetries = 10;
				backOffRate = 2;
				initialExpiry = 100;
				executionCount = 0;
			}

			[LineNumberTable(new byte[]
			{
				160,
				91,
				110,
				110,
				130,
				159,
				2,
				127,
				15,
				184,
				2,
				97,
				134
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool retryRequest(IOException e, int i, HttpContext httpContext)
			{
				// The count comes from HttpClient for each failed execution; returning false ends
				// retrying and lets the IOException reach the caller of execute.
				this.executionCount = i;
				if (i >= this.maxNumRetries)
				{
					return false;
				}
				// Worked values: i = 1 waits 200 ms, i = 3 waits 800 ms, i = 9 waits 51200 ms;
				// counts 1 through 9 add up to 102200 ms of waiting before i = 10 gives up.
				long delay = (long)(this.initialExpiry * Math.pow(this.backOffRate, i));
				try
				{
					HttpAccessProvider.getLog().info("Retrying connection after " + delay + " milliseconds.");
					Thread.sleep(delay);
				}
				catch (InterruptedException ex)
				{
					Throwable.instancehelper_printStackTrace(ex);
				}
				// Reaching here always asks HttpClient to retry, including when the sleep was
				// interrupted and cut short.
				return true;
			}
		}

		[SourceFile("HttpAccessProvider.java")]
		[InnerClass(null, Modifiers.Protected)]
		public class HttpConnection : BaseAccessProvider.Connection
		{
			protected internal CloseableHttpClient httpClient;

			protected internal HttpHost httpHost;

			protected internal HttpClientContext localContext;

			protected internal URL root;

			/// <summary>
			/// Key/value pairs that setHeader adds to every later GET from this connection, in the
			/// order they were added.
			/// </summary>
			[Signature("Ljava/util/List<Ljava/util/AbstractMap$SimpleEntry<Ljava/lang/String;Ljava/lang/String;>;>;")]
			protected internal List customHeaders;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal HttpAccessProvider outer;

			/// <summary>
			/// localContext may be null, which makes request use the plain execute call; httpHost
			/// may be null, which only matters when a url cannot be resolved against root.
			/// </summary>
			[LineNumberTable(new byte[] { 160, 208, 111, 103, 103, 104, 136, 107 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public HttpConnection(HttpAccessProvider outer, HttpHost httpHost, CloseableHttpClient httpclient, HttpClientContext localContext, URL root)
			{
				this.outer = outer;
				this.httpHost = httpHost;
				this.httpClient = httpclient;
				this.localContext = localContext;
				this.root = root;
				this.customHeaders = new ArrayList();
			}

			/// <summary>
			/// Keys are not deduplicated: adding the same key twice sends both headers.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 160, 218, 115 })]
			public virtual void addHeader(string key, string value)
			{
				this.customHeaders.add(new AbstractMap.SimpleEntry(key, value));
			}

			[LineNumberTable(new byte[]
			{
				160,
				231,
				108,
				191,
				41,
				104,
				179,
				104,
				104,
				127,
				16,
				211,
				125,
				191,
				21,
				130,
				107,
				104,
				117,
				110,
				114,
				127,
				27,
				104,
				191,
				40,
				104,
				117,
				122,
				114,
				127,
				27,
				104,
				159,
				30,
				98,
				127,
				38,
				99,
				102
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] { "java.io.IOException" })]
			public override Response request(string url, string requestParams)
			{
				if (getLog().isDebugEnabled())
				{
					HttpAccessProvider.getLog().debug("HttpConnection.connection(" + StringUtils.scrubPassword(url) + ", " + StringUtils.scrubPassword(requestParams) + ")");
				}
				// A relative url is first joined to root; only if that still gives no full URL is
				// the host used as the base.
				if (!FileUtils.isURL(url))
				{
					url = FileUtils.urlCombine(root.toString(), url);
				}
				if (!FileUtils.isURL(url))
				{
					if (httpHost == null)
					{
						string text = "The url '" + url + "' does not include a domain.";
						throw new IOException(text);
					}
					url = FileUtils.safeCombine(httpHost.toURI(), url);
				}
				if (url.Contains("./"))
				{
					url = url.Replace("./", "");
				}

				CloseableHttpResponse closeableHttpResponse = null;
				try
				{
					HttpGet httpGet;
					HttpEntity entity;
					// Both branches send the same headers and check the same status; they differ
					// only in whether the host and context are passed to execute.
					if (localContext == null)
					{
						httpGet = new HttpGet(url);
						outer.setHeader(httpGet, url, requestParams, customHeaders);
						closeableHttpResponse = httpClient.execute(httpGet);

						// Only exactly 200 counts as success, so 204 or 206 replies are treated as
						// errors too.
						if (closeableHttpResponse.getStatusLine().getStatusCode() != 200)
						{
							string s = "Error: " + closeableHttpResponse.getStatusLine() + ". Reading url " + url;
							throw new IOException(s);
						}
						entity = closeableHttpResponse.getEntity();
						// The response is left open on purpose: HttpResponse owns it and closes it
						// with the stream.
						return new HttpResponse(outer, closeableHttpResponse, entity.getContent(), url);
					}
					httpGet = new HttpGet(url);
					outer.setHeader(httpGet, url, requestParams, customHeaders);
					closeableHttpResponse = httpClient.execute(httpHost, httpGet, localContext);
					if (closeableHttpResponse.getStatusLine().getStatusCode() != 200)
					{
						throw new IOException("Error: " + closeableHttpResponse.getStatusLine() + ". Reading url " + url);
					}
					entity = closeableHttpResponse.getEntity();
					return new HttpResponse(outer, closeableHttpResponse, entity.getContent(), url);
				}
				catch (IOException ex)
				{
					HttpAccessProvider.getLog().warn("request(" + StringUtils.scrubPassword(url) + ", " + StringUtils.scrubPassword(requestParams) + ")", ex);
					if (closeableHttpResponse != null)
					{
						closeableHttpResponse.close();
					}
					throw;
				}
				catch (UnsupportedOperationException ex)
				{
					HttpAccessProvider.getLog().warn("request(" + StringUtils.scrubPassword(url) + ", " + StringUtils.scrubPassword(requestParams) + ")", ex);
					if (closeableHttpResponse != null)
					{
						closeableHttpResponse.close();
					}
					throw;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(400)]
			public override string getRoot()
			{
				return root.toString();
			}

			/// <summary>
			/// Closes the shared client, after which no further request on this connection can
			/// succeed.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] { "java.io.IOException" })]
			[LineNumberTable(new byte[] { 161, 38, 109 })]
			public override void close()
			{
				httpClient.close();
			}
		}

		[SourceFile("HttpAccessProvider.java")]
		[InnerClass(null, Modifiers.Protected)]
		public class HttpResponse : BaseAccessProvider.Response
		{
			private CloseableHttpResponse response;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal HttpAccessProvider outer;

			[LineNumberTable(new byte[] { 109, 103, 107, 103 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public HttpResponse(HttpAccessProvider outer, CloseableHttpResponse response, InputStream stream, string filename)
                :base(stream, filename)
			{
				this.outer = outer;
				this.response = response;
			}

            [LineNumberTable(new byte[]
            {
                117,
                113,
                103,
                169,
                105,
                103,
                169,
                110,
                99,
                169
            })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string getFilename()
			{
				Header[] headers = response.getHeaders("Content-Disposition");
				if (headers == null || headers.Length == 0)
				{
					return base.getFilename();
				}
				HeaderElement[] elements = headers[0].getElements();
				if (elements == null || elements.Length == 0)
				{
					return base.getFilename();
				}
				NameValuePair nameValuePair = elements[0].getParameterByName("filename");
				if (nameValuePair == null)
				{
					return base.getFilename();
				}
				return nameValuePair.getValue();
			}

            [LineNumberTable(new byte[]
			{
				160,
				73,
				102,
				221,
				226,
				61,
				97,
				101,
				144
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void close()
			{
				try
				{
					base.close();
					response.close();
				}
				catch (IOException ex)
				{
					TRAP.trap();
					log.warn("Error closing HttpClient response", ex);
				}
			}
		}

		[SourceFile("HttpAccessProvider.java")]
		[Implements(new string[] { "org.apache.http.HttpResponseInterceptor" })]
		[InnerClass(null, Modifiers.Protected)]
		public class MyResponseInterceptor : Object, HttpResponseInterceptor
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal HttpAccessProvider outer;

			[LineNumberTable(221)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal MyResponseInterceptor(HttpAccessProvider outer)
			{
				this.outer = outer;
			}

			[LineNumberTable(new byte[]
			{
				160,
				110,
				113,
				150
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] { "org.apache.http.HttpException", "java.io.IOException" })]
			public virtual void process(org.apache.http.HttpResponse httpResponse, HttpContext httpContext)
			{
				// Integer division groups codes by hundreds: 503 / 100 is 5 and raises, while 404
				// / 100 is 4 and returns.
				if (httpResponse.getStatusLine().getStatusCode() / 100 != 5)
				{
					return;
				}
				string reasonPhrase = httpResponse.getStatusLine().getReasonPhrase();
				throw new IOException(reasonPhrase);
			}
		}

		/// <summary>
		/// Shared by the outer class and all nested classes; getLog exposes it to them.
		/// </summary>
		protected internal static Logger log;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected internal static void __clinit()
		{
		}

		[LineNumberTable(new byte[]
		{
			17,
			118,
			102,
			99,
			105,
			118,
			104,
			202,
			104,
			104,
			108,
			204,
			109,
			108,
			105,
			110,
			98,
			107,
			101,
			98,
			117,
			141,
			124,
			106,
			106,
			133,
			100,
			127,
			1,
			126,
			130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[Signature("(Lorg/apache/http/client/methods/HttpGet;Ljava/lang/String;Ljava/lang/String;Ljava/util/List<Ljava/util/AbstractMap$SimpleEntry<Ljava/lang/String;Ljava/lang/String;>;>;)V")]
        protected internal virtual void setHeader(HttpGet httpGet, string url, string connectionString, List customHeaders)
        {
            var fileName = "";

			// url testing avoids erroring
			if (url != null)
			{
				// The extension is taken only when the last dot comes after the last slash or
				// backslash: a path ending in report.csv gives csv, while a host-name dot followed
				// by a path with no dot gives an empty name.
				var dotPos = url.LastIndexOf('.');
				var sepPos = Math.max(url.LastIndexOf('\\'), url.LastIndexOf('/'));
				if (dotPos != -1 && dotPos > sepPos)
				{
					fileName = url.Substring(dotPos + 1);
				}
			}

            // Headers from the extension are skipped when no MIME type is found for it.
            var mimeType = FileUtils.toMimeType(null, fileName);
            if (!StringUtils.isNullOrEmpty(mimeType))
            {
                httpGet.addHeader("Accept", mimeType);
                httpGet.addHeader("Content-Type", mimeType);
            }
            var stringTokenizer = new StringTokenizer(connectionString, ";");
            while (stringTokenizer.hasMoreTokens())
            {
                var token = stringTokenizer.nextToken();
                // A token such as marker + Accept=csv yields header name Accept; the name is the
                // text between the marker and the first '=', the value everything after it, and
                // tokens without the marker or without '=' are ignored.
                if (!token.StartsWith(HTTP_HEADER_MARKER))
                {
                    continue;
                }
                var eqPos = token.IndexOf("=");
                if (eqPos == -1)
                {
                    continue;
                }
                var headerName = token.Substring(HTTP_HEADER_MARKER.Length, eqPos - HTTP_HEADER_MARKER.Length);
                var headerValue = token.Substring(eqPos + 1);
                // For these two headers the given value is passed through toMimeType together with
                // the url's extension before it is sent, rather than sent as written.
                if (headerName.Equals("Accept") || headerName.Equals("Content-Type"))
                {
	                headerValue = FileUtils.toMimeType(headerValue, fileName);
                }

				httpGet.addHeader(headerName, headerValue);
            }
            if (customHeaders != null)
            {
                var iterator = customHeaders.iterator();
                while (iterator.hasNext())
                {
                    var simpleEntry = (AbstractMap.SimpleEntry)iterator.next();
                    httpGet.addHeader((string)simpleEntry.getKey(), (string)simpleEntry.getValue());
                }
            }
        }

		[LineNumberTable(50)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HttpAccessProvider()
		{
		}

		/// <summary>
		/// Same as the four-argument form without connection-level custom headers.
		/// </summary>
		[Throws(new string[] { "java.io.IOException" })]
		[LineNumberTable(new byte[] { 5, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void setHeader(HttpGet httpGet, string url, string connectionString)
		{
			setHeader(httpGet, url, connectionString, null);
		}

		[LineNumberTable(new byte[] {
			59, 102, 109, 108, 108, 109, 108, 127,
			7, 173, 108, 104, 103, 109, 98, 106,
			101, 98, 122, (byte) 130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/String;Ljava/lang/String;)Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		protected internal static Map getHttpConnStrProps(string connectionString, string accessProvider)
		{
			HashMap hashMap = new HashMap();
			((Map)hashMap).put(BaseAccessProvider.CONNECTION_ACCESS_PROVIDER, accessProvider);
			string connectionStringProperty = StringUtils.getConnectionStringProperty(connectionString, BaseAccessProvider.CONNECTION_URL);
			if (connectionStringProperty != null && String.instancehelper_length(connectionStringProperty) > 0)
			{
				((Map)hashMap).put(BaseAccessProvider.CONNECTION_URL, connectionStringProperty);
			}
			connectionStringProperty = StringUtils.getConnectionStringProperty(connectionString, BaseAccessProvider.CONNECTION_PROTOCOL);
			if (connectionStringProperty != null && String.instancehelper_length(connectionStringProperty) > 0 && (String.instancehelper_equals(connectionStringProperty, PROTOCOL_REST) || String.instancehelper_equals(connectionStringProperty, PROTOCOL_WEB)))
			{
				((Map)hashMap).put(BaseAccessProvider.CONNECTION_PROTOCOL, connectionStringProperty);
			}
			StringTokenizer stringTokenizer = new StringTokenizer(connectionString, ";");
			while (stringTokenizer.hasMoreTokens())
			{
				string item = stringTokenizer.nextToken();
				if (!String.instancehelper_startsWith(item, HTTP_MARKER))
				{
					continue;
				}
				// 61 is the character code of '='; the key keeps the marker prefix, so
				// createHttpConnStr can recognise it again.
				int equalsIndex = String.instancehelper_indexOf(item, 61);
				if (equalsIndex == -1)
				{
					continue;
				}
				((Map)hashMap).put(String.instancehelper_substring(item, 0, equalsIndex), String.instancehelper_substring(item, equalsIndex + 1));
			}
			return hashMap;
		}

		[LineNumberTable(new byte[] {
			85, 127, 8, 109, 127, 9, 109, 113, 122, (byte) 185,
			116, 108, 119, 98, 127, 17, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;Ljava/lang/String;)Ljava/lang/String;")]
		protected internal static string createHttpConnStr(Map properties, string accessProvider)
		{
			StringBuilder stringBuilder = new StringBuilder(new StringBuilder().append("AccessProvider=").append(accessProvider).append(';')
				.toString());

			if (properties.containsKey(CONNECTION_URL))
			{
				stringBuilder.append("Url=").append((string) properties.get(CONNECTION_URL))
					.append(';');
			}
			if (properties.containsKey(CONNECTION_PROTOCOL))
			{
				string s = (string) properties.get(CONNECTION_PROTOCOL);
				// A protocol other than the two known ones is dropped here, mirroring the filter
				// used when reading.
				if (String.instancehelper_equals(s, PROTOCOL_REST) || String.instancehelper_equals(s, PROTOCOL_WEB))
				{
					stringBuilder.append("CommunicationProtocol=").append(s).append(';');
				}
			}
			// Marker entries are written in the map's iteration order, so a HashMap gives no fixed
			// order among them.
			Iterator iterator = properties.entrySet().iterator();
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry) iterator.next();
				if (String.instancehelper_startsWith((string) entry.getKey(), HTTP_MARKER))
				{
					stringBuilder.append((string) entry.getKey()).append('=').append((string) entry.getValue())
						.append(';');
				}
			}
			return stringBuilder.toString();
		}

		[LineNumberTable(new byte[] { 160, 125, 108, 119, 102, 99, 134, 238, 69, 102, 108, 222, 255, 5, 61, 98, 127, 22, 187, 98, 98, 127, 22 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual HttpClientBuilder getHttpClientBuilder(string connectionString)
		{
			try
			{
				string trustAll = StringUtils.getConnectionStringProperty(connectionString, CONNECTION_TRUST_ALL);
				bool trustAllCerts = trustAll != null && java.lang.Boolean.valueOf(String.instancehelper_toLowerCase(trustAll)).booleanValue();
				HttpClientBuilder httpClientBuilder = HttpClients.custom();
				if (trustAllCerts)
				{
					org.apache.http.ssl.SSLContextBuilder sslContextBuilder = new org.apache.http.ssl.SSLContextBuilder();
					try
					{
						sslContextBuilder.loadTrustMaterial(null, new TrustAllStrategy(this));
						SSLConnectionSocketFactory sslConnectionSocketFactory = new SSLConnectionSocketFactory(sslContextBuilder.build());
						httpClientBuilder.setSSLSocketFactory(sslConnectionSocketFactory);
					}
					catch (Exception ex)
					{
						log.warn("getHttpClientBuilder (" + StringUtils.scrubPassword(connectionString) + ")", ex);
						return null;
					}
				}
				return httpClientBuilder;
			}
			catch (RuntimeException ex)
			{
				log.warn("getHttpClientBuilder(" + StringUtils.scrubPassword(connectionString) + ")", ex);
				throw;
			}
		}

        [LineNumberTable(new byte[]
        {
            160,
            159,
            107,
            176,
            112,
            110,
            127,
            4,
            97
        })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		protected internal static HttpHost getHttpHost(string url, string baseDirectory)
		{
			if (url == null || url.Length == 0)
			{
				const string text = "You must provide a Url";
				throw new IOException(text);
			}
			try
			{
				HttpHost result;
				if (!FileUtils.isURL(url) && FileUtils.isURL(baseDirectory))
				{
					result = URIUtils.extractHost(new URI(baseDirectory));
				}
				else
				{
					result = URIUtils.extractHost(new URI(url));
				}
				return result;
			}
			catch (URISyntaxException ex)
			{
				throw new IOException(ex);
			}
		}

        [LineNumberTable(new byte[]
        {
            160,
            180,
            107,
            169,
            104,
            169
        })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		protected internal static URL getUrl(string url, string baseDirectory)
		{
			URL uRL;
			if (baseDirectory == null || String.instancehelper_length(baseDirectory) == 0)
			{
				uRL = new URL(url);
			}
			else
			{
				if (FileUtils.isURL(baseDirectory))
				{
					uRL = new URL(baseDirectory);
				}
				else
				{
					uRL = new URL(FileUtils.urlCombine(url, baseDirectory));
				}
			}
			return uRL;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static Logger getLog()
		{
			return log;
		}

		[LineNumberTable(52)]
		static HttpAccessProvider()
		{
			// Runs the base class's static setup before the logger is created.
			BaseAccessProvider.__clinit();
			log = Logger.getLogger(ikvm.@internal.ClassLiteral<HttpAccessProvider>.Value);
		}
	}
}
