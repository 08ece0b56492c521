/*
 * Implements URLDECODE. It reads its single text argument as a java.net.URL and decodes the
 * path-and-query part and the fragment from percent-encoding as UTF-8. It then rebuilds a URL
 * string from the original protocol, host and port. Argument checks and evaluation go through the
 * FuncToken helpers checkNumberOfParameters and readParameters. A parameter list of the wrong size
 * yields a one-element "#N/A" array, and URL or encoding errors become an EquationException with
 * subtype 0.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using java.io;
using java.lang;
using java.net;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.util.macro.tokens
{
	public class UrlDecodeToken : FuncToken
	{
		public static void __clinit()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 162, 137, 107, 127, 6, 107, 116,
			116, 116, 114, 107
		})]
		public UrlDecodeToken() : base(1)
		{
			functionName = "URLDECODE";
			functionFullName = new StringBuilder().append(functionName).append("(url)").toString();
			functionDescription = "Decodes the URL according to RFC2396. Returns the decoded URL.";
			argumentName = new string[] { "url" };
			argumentDescription = new string[] { "the URL to be decoded." };
			argumentType = new string[] { "text" };
			numberOfArguments = Integer.valueOf(argumentName.Length);
			category = "Text";
		}

		[Throws(new string[] { "net.obteren.env.EquationException" })]
		[LineNumberTable(new byte[]
		{
			159, 176, 134, 108, 115, 143, 141, 134,
			135, 134, 145, 104, 100, 159, 13, byte.MaxValue,
			39, 70, 226, 60, 98, 117, 98, 181
		})]
		internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			checkNumberOfParameters();
			List list = readParameters(topNode, nodeStack, locale, properties);
			// A list whose size differs from numberOfArguments, which is 1 here, is answered with
			// a one-element "#N/A" array rather than an exception.
			if (list.size() != numberOfArguments.intValue())
			{
				return new object[] { "#N/A" };
			}
			// The value must be a string; any other type fails this cast, and the catches below do
			// not handle that.
			string text = (string)list.get(0);
			try
			{
				URL url = new URL(text);
				// getFile includes the query string, so path and query are decoded together;
				// URLDecoder also turns '+' into a space.
				string decodedPath = URLDecoder.decode(url.getFile(), "UTF-8");
				string @ref = url.getRef();
				if (@ref != null)
				{
					decodedPath = new StringBuilder().append(decodedPath).append("#").append(URLDecoder.decode(@ref, "UTF-8"))
						.toString();
				}
				URL.__n3f1040d18b54b1c2cd1e4b5e();
				// getPort returns -1 when the URL names no port, and the URL constructor then uses
				// the protocol's default. User info from the original URL is not carried into the
				// rebuilt one.
				return new URL(url.getProtocol(), url.getHost(), url.getPort(), decodedPath).toString();
			}
			catch (MalformedURLException ex) when ((ex = global::IKVM.Runtime.ByteCodeHelper.MapException<MalformedURLException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping)) != null)
			{
				string message = ex.getMessage();
				MalformedURLException cause = ex;
				int subType = 0;
				Throwable.__n350b49d78442d68bfb57f494();
				throw new EquationException(message, cause, subType);
			}
			catch (UnsupportedEncodingException ex) when ((ex = global::IKVM.Runtime.ByteCodeHelper.MapException<UnsupportedEncodingException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping)) != null)
			{
				string message = ex.getMessage();
				UnsupportedEncodingException cause = ex;
				int subType = 0;
				Throwable.__n350b49d78442d68bfb57f494();
				throw new EquationException(message, cause, subType);
			}
		}

		[HideFromJava]
		static UrlDecodeToken()
		{
			FuncToken.__clinit();
		}
	}
}
