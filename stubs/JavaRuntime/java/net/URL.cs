// Replacement for the Java runtime (JDK): java.net.URL, parsed and resolved as Java does, opened through System.Net and the file system.

namespace java.net
{
	public sealed class URL : java.lang.Object, java.io.Serializable.__Interface
	{
		private static readonly string[] KnownProtocols = { "http", "https", "ftp", "file", "jar", "mailto" };

		private string protocol;

		private string host = "";

		private int port = -1;

		private string authority;

		private string userInfo;

		private string path;

		private string query;

		private string @ref;

		public URL(string spec)
			: this(null, spec)
		{
		}

		public URL(URL context, string spec)
		{
			if (spec == null)
			{
				throw new MalformedURLException("null");
			}
			string original = spec;
			spec = spec.Trim();
			if (spec.StartsWith("url:", global::System.StringComparison.OrdinalIgnoreCase))
			{
				spec = spec.Substring(4);
			}
			int start = 0;
			string newProtocol = schemeOf(spec);
			if (newProtocol != null)
			{
				start = newProtocol.Length + 1;
				newProtocol = newProtocol.ToLowerInvariant();
			}
			if (context != null && (newProtocol == null || newProtocol == context.protocol))
			{
				// Relative to the context (a spec with the context's protocol and no "//" is relative too).
				if (newProtocol != null && spec.Length > start && spec[start] != '/')
				{
					context = null;
				}
				else
				{
					protocol = context.protocol;
					host = context.host;
					port = context.port;
					authority = context.authority;
					userInfo = context.userInfo;
					path = context.path;
					query = context.query;
				}
			}
			if (context == null && newProtocol == null)
			{
				throw new MalformedURLException("no protocol: " + original);
			}
			if (protocol == null)
			{
				protocol = newProtocol;
			}
			if (global::System.Array.IndexOf(KnownProtocols, protocol) < 0)
			{
				throw new MalformedURLException("unknown protocol: " + protocol);
			}
			int limit = spec.Length;
			int hash = spec.IndexOf('#', start);
			if (hash >= 0)
			{
				@ref = spec.Substring(hash + 1);
				limit = hash;
			}
			parse(spec, start, limit);
		}

		public URL(string protocol, string host, int port, string file)
		{
			this.protocol = protocol.ToLowerInvariant();
			if (global::System.Array.IndexOf(KnownProtocols, this.protocol) < 0)
			{
				throw new MalformedURLException("unknown protocol: " + this.protocol);
			}
			if (port < -1)
			{
				throw new MalformedURLException("Invalid port number :" + port);
			}
			if (host != null && host.IndexOf(':') >= 0 && !host.StartsWith("["))
			{
				host = "[" + host + "]";
			}
			this.host = host;
			this.port = port;
			this.authority = port == -1 ? host : host + ":" + port;
			int hash = file.IndexOf('#');
			if (hash >= 0)
			{
				@ref = file.Substring(hash + 1);
				file = file.Substring(0, hash);
			}
			int q = file.LastIndexOf('?');
			if (q >= 0)
			{
				query = file.Substring(q + 1);
				path = file.Substring(0, q);
			}
			else
			{
				path = file;
			}
		}

		// The scheme before the first ':' when the text before it is one, else null.
		private static string schemeOf(string spec)
		{
			int colon = spec.IndexOf(':');
			if (colon <= 0 || !char.IsLetter(spec[0]))
			{
				return null;
			}
			for (int i = 1; i < colon; i++)
			{
				char c = spec[i];
				if (!(char.IsLetterOrDigit(c) || c == '.' || c == '+' || c == '-'))
				{
					return null;
				}
			}
			return spec.Substring(0, colon);
		}

		private void parse(string spec, int start, int limit)
		{
			if (start >= limit)
			{
				// Only a reference: the context's path and query stay.
				return;
			}
			int question = spec.IndexOf('?', start, limit - start);
			bool queryOnly = question == start;
			if (question >= 0)
			{
				query = spec.Substring(question + 1, limit - question - 1);
				limit = question;
			}
			else if (!queryOnly)
			{
				query = null;
			}
			if (limit - start >= 2 && spec[start] == '/' && spec[start + 1] == '/')
			{
				start += 2;
				int end = spec.IndexOf('/', start, limit - start);
				if (end < 0)
				{
					end = limit;
				}
				setAuthority(spec.Substring(start, end - start));
				start = end;
				path = "";
			}
			if (queryOnly)
			{
				return;
			}
			string rest = spec.Substring(start, limit - start);
			if (rest.Length > 0 && rest[0] == '/')
			{
				path = rest;
			}
			else if (rest.Length > 0)
			{
				string basePath = path ?? "";
				int slash = basePath.LastIndexOf('/');
				if (slash >= 0)
				{
					rest = basePath.Substring(0, slash + 1) + rest;
				}
				else if (authority != null && authority.Length > 0)
				{
					rest = "/" + rest;
				}
				path = removeDots(rest);
			}
			else if (path == null)
			{
				path = "";
			}
		}

		private void setAuthority(string value)
		{
			authority = value;
			userInfo = null;
			string hostPart = value;
			int at = value.LastIndexOf('@');
			if (at >= 0)
			{
				userInfo = value.Substring(0, at);
				hostPart = value.Substring(at + 1);
			}
			port = -1;
			int portColon = hostPart.StartsWith("[") ? hostPart.IndexOf(':', global::System.Math.Max(0, hostPart.IndexOf(']'))) : hostPart.IndexOf(':');
			if (portColon >= 0)
			{
				string digits = hostPart.Substring(portColon + 1);
				hostPart = hostPart.Substring(0, portColon);
				if (digits.Length > 0)
				{
					if (!int.TryParse(digits, global::System.Globalization.NumberStyles.None, global::System.Globalization.CultureInfo.InvariantCulture, out port))
					{
						throw new MalformedURLException("For input string: \"" + digits + "\"");
					}
				}
			}
			host = hostPart;
		}

		// Drops "." segments and folds "segment/.." pairs, as Java's URL resolution does.
		private static string removeDots(string p)
		{
			string[] segments = p.Split('/');
			var output = new global::System.Collections.Generic.List<string>();
			for (int i = 0; i < segments.Length; i++)
			{
				string segment = segments[i];
				bool last = i == segments.Length - 1;
				if (segment == ".")
				{
					if (last)
					{
						output.Add("");
					}
					continue;
				}
				if (segment == ".." && output.Count > 0 && output[output.Count - 1] != ".." && !(output.Count == 1 && output[0] == ""))
				{
					output.RemoveAt(output.Count - 1);
					if (last)
					{
						output.Add("");
					}
					continue;
				}
				output.Add(segment);
			}
			return string.Join("/", output);
		}

		public string getProtocol()
		{
			return protocol;
		}

		public string getHost()
		{
			return host;
		}

		public int getPort()
		{
			return port;
		}

		public string getUserInfo()
		{
			return userInfo;
		}

		public string getPath()
		{
			return path;
		}

		public string getQuery()
		{
			return query;
		}

		public string getFile()
		{
			return query == null ? path : path + "?" + query;
		}

		public string getRef()
		{
			return @ref;
		}

		public string toExternalForm()
		{
			var sb = new global::System.Text.StringBuilder();
			sb.Append(protocol).Append(':');
			if (authority != null && authority.Length > 0)
			{
				sb.Append("//").Append(authority);
			}
			if (path != null)
			{
				sb.Append(path);
			}
			if (query != null)
			{
				sb.Append('?').Append(query);
			}
			if (@ref != null)
			{
				sb.Append('#').Append(@ref);
			}
			return sb.ToString();
		}

		public URI toURI()
		{
			return new URI(toString());
		}

		public URLConnection openConnection()
		{
			switch (protocol)
			{
				case "http":
				case "https":
					return new HttpURLConnection.WebRequestConnection(this);
				case "file":
					return new URLConnection.FileConnection(this);
			}
			// Java also opens ftp, jar and mailto URLs. This stub throws IOException for them,
			// although its constructors accept these protocols.
			throw new java.io.IOException("Protocol " + protocol + " is not supported");
		}

		public java.io.InputStream openStream()
		{
			return openConnection().getInputStream();
		}

		// Called by converted code before some URL constructions; there is nothing to prepare here.
		public static void __n3f1040d18b54b1c2cd1e4b5e()
		{
		}

		public override bool equals(object obj)
		{
			// Compares the external forms exactly, with no name lookup. Java's URL.equals also
			// ignores case in the protocol and host and counts hosts that resolve to the same IP
			// address as equal.
			return obj is URL other && other.toExternalForm() == toExternalForm();
		}

		public override int hashCode()
		{
			return java.lang.String.instancehelper_hashCode(toExternalForm());
		}

		public override string toString()
		{
			return toExternalForm();
		}
	}
}
