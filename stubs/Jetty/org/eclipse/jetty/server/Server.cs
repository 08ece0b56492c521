// Replacement for Eclipse Jetty: org.eclipse.jetty.server.Server, the members the engine calls. It listens on
// 127.0.0.1 at the port given (0: one the system chooses), reads each request (its body by Content-Length or chunked),
// hands it to the handler and sends what the handler wrote, one request to a connection.

namespace org.eclipse.jetty.server
{
	public class Server : java.lang.Object
	{
		private readonly ServerConnector connector;

		private Handler handler;

		private global::System.Net.Sockets.TcpListener listener;

		private global::System.Threading.Thread acceptor;

		public Server(int port)
		{
			connector = new ServerConnector(port);
		}

		public virtual void setHandler(Handler handler)
		{
			this.handler = handler;
		}

		public virtual Connector[] getConnectors()
		{
			return new Connector[] { connector };
		}

		public virtual void start()
		{
			try
			{
				listener = connector.open();
			}
			catch (global::System.Net.Sockets.SocketException e)
			{
				throw new java.io.IOException("Failed to bind to port: " + e.Message, e);
			}
			global::System.Net.Sockets.TcpListener acceptingListener = listener;
			acceptor = new global::System.Threading.Thread(() => accept(acceptingListener));
			acceptor.IsBackground = true;
			acceptor.Start();
		}

		public virtual void stop()
		{
			connector.close();
			if (acceptor != null)
			{
				acceptor.Join(5000);
				acceptor = null;
			}
			listener = null;
		}

		private void accept(global::System.Net.Sockets.TcpListener acceptingListener)
		{
			while (true)
			{
				global::System.Net.Sockets.TcpClient client;
				try
				{
					client = acceptingListener.AcceptTcpClient();
				}
				catch (global::System.Exception e) when (e is global::System.Net.Sockets.SocketException || e is global::System.ObjectDisposedException || e is global::System.InvalidOperationException)
				{
					return;
				}
				global::System.Threading.ThreadPool.QueueUserWorkItem(state => serve(client));
			}
		}

		private void serve(global::System.Net.Sockets.TcpClient client)
		{
			using (client)
			{
				try
				{
					global::System.Net.Sockets.NetworkStream stream = client.GetStream();
					Request request = readRequest(stream);
					if (request == null)
					{
						return;
					}
					Response response = new Response();
					HttpConnection.setCurrentConnection(new HttpConnection(new HttpChannel(request)));
					try
					{
						Handler current = handler;
						if (current != null)
						{
							current.handle(request.getRequestURI(), request, request, response);
						}
						if (!request.isHandled())
						{
							response = new Response();
							response.setStatus(404);
						}
					}
					catch (global::System.Exception)
					{
						response = new Response();
						response.setStatus(500);
					}
					finally
					{
						HttpConnection.setCurrentConnection(null);
					}
					writeResponse(stream, response);
				}
				catch (global::System.IO.IOException)
				{
				}
				catch (global::System.Net.Sockets.SocketException)
				{
				}
			}
		}

		private static Request readRequest(global::System.IO.Stream stream)
		{
			string requestLine = readLine(stream);
			if (string.IsNullOrEmpty(requestLine))
			{
				return null;
			}
			string[] parts = requestLine.Split(' ');
			global::System.Collections.Generic.Dictionary<string, string> headers = new global::System.Collections.Generic.Dictionary<string, string>(global::System.StringComparer.OrdinalIgnoreCase);
			string line;
			while (!string.IsNullOrEmpty(line = readLine(stream)))
			{
				int colon = line.IndexOf(':');
				if (colon > 0)
				{
					string name = line.Substring(0, colon).Trim();
					string value = line.Substring(colon + 1).Trim();
					headers[name] = headers.TryGetValue(name, out string earlier) ? earlier + ", " + value : value;
				}
			}
			if (headers.TryGetValue("Expect", out string expect) && expect.Equals("100-continue", global::System.StringComparison.OrdinalIgnoreCase))
			{
				byte[] proceed = global::System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
				stream.Write(proceed, 0, proceed.Length);
			}
			global::System.IO.MemoryStream body = new global::System.IO.MemoryStream();
			if (headers.TryGetValue("Transfer-Encoding", out string encoding) && encoding.IndexOf("chunked", global::System.StringComparison.OrdinalIgnoreCase) >= 0)
			{
				while (true)
				{
					string size = readLine(stream);
					int semicolon = size == null ? -1 : size.IndexOf(';');
					int length = size == null ? 0 : global::System.Convert.ToInt32((semicolon < 0 ? size : size.Substring(0, semicolon)).Trim(), 16);
					if (length == 0)
					{
						while (!string.IsNullOrEmpty(readLine(stream)))
						{
						}
						break;
					}
					copy(stream, body, length);
					readLine(stream);
				}
			}
			else if (headers.TryGetValue("Content-Length", out string contentLength))
			{
				copy(stream, body, int.Parse(contentLength.Trim(), global::System.Globalization.CultureInfo.InvariantCulture));
			}
			return new Request(parts[0], parts.Length > 1 ? parts[1] : "/", headers, body.ToArray());
		}

		private static void copy(global::System.IO.Stream input, global::System.IO.Stream output, int length)
		{
			byte[] buffer = new byte[8192];
			while (length > 0)
			{
				int n = input.Read(buffer, 0, global::System.Math.Min(buffer.Length, length));
				if (n <= 0)
				{
					throw new global::System.IO.EndOfStreamException();
				}
				output.Write(buffer, 0, n);
				length -= n;
			}
		}

		// A line of the head, in ISO-8859-1, without its CRLF; null at the end of the stream.
		private static string readLine(global::System.IO.Stream stream)
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			int b;
			while ((b = stream.ReadByte()) != -1)
			{
				if (b == '\n')
				{
					return sb.ToString().TrimEnd('\r');
				}
				sb.Append((char)b);
			}
			return sb.Length == 0 ? null : sb.ToString();
		}

		private static void writeResponse(global::System.IO.Stream stream, Response response)
		{
			byte[] body = response.getBody();
			global::System.Text.StringBuilder head = new global::System.Text.StringBuilder();
			head.Append("HTTP/1.1 ").Append(response.getStatus()).Append(' ').Append(reason(response.getStatus())).Append("\r\n");
			if (response.getContentType() != null)
			{
				head.Append("Content-Type: ").Append(response.getContentType()).Append("\r\n");
			}
			head.Append("Content-Length: ").Append(body.Length).Append("\r\n");
			head.Append("Connection: close\r\n\r\n");
			byte[] headBytes = global::System.Text.Encoding.ASCII.GetBytes(head.ToString());
			stream.Write(headBytes, 0, headBytes.Length);
			stream.Write(body, 0, body.Length);
			stream.Flush();
		}

		private static string reason(int status)
		{
			switch (status)
			{
				case 200:
					return "OK";
				case 404:
					return "Not Found";
				case 500:
					return "Server Error";
				default:
					return "Status";
			}
		}
	}
}
