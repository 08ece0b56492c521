/*
 * Implements URLENCODE. After the FuncToken parameter checks, it hands its single text argument to
 * NetUtils.encodeUri and returns that result. Syntax and malformed-URL failures are logged as
 * warnings with the input and answered with a one-element "#NUM!" array. Unlike URLDECODE, bad
 * input therefore produces an error value rather than an EquationException.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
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
	public class UrlEncodeToken : FuncToken
	{
		public static void __clinit()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 165, 137, 107, 127, 6, 107, 116,
			116, 116, 114, 107
		})]
		public UrlEncodeToken() : base(1)
		{
			functionName = "URLENCODE";
			functionFullName = new StringBuilder().append(functionName).append("(url)").toString();
			functionDescription = "Encodes the URL according to RFC2396. Returns the encoded URL.";
			argumentName = new string[] { "url" };
			argumentDescription = new string[] { "the URL to be encoded." };
			argumentType = new string[] { "text" };
			numberOfArguments = Integer.valueOf(argumentName.Length);
			category = "Text";
		}

		[Throws(new string[] { "net.obteren.env.EquationException" })]
		[LineNumberTable(new byte[]
		{
			159, 179, 134, 108, 115, 143, 141, 166,
			223, 8, 226, 61, 98, 127, 7, 175
		})]
		internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			checkNumberOfParameters();
			List list = readParameters(topNode, nodeStack, locale, properties);
			// A parameter list whose size is not 1 gives a one-element "#N/A" array.
			if (list.size() != numberOfArguments.intValue())
			{
				return new object[] { "#N/A" };
			}
			// The cast requires the evaluated argument to be a string; a value of another type
			// fails here, outside the try.
			string text = (string)list.get(0);
			try
			{
				return NetUtils.encodeUri(text);
			}
			catch (URISyntaxException ex) when ((ex = global::IKVM.Runtime.ByteCodeHelper.MapException<URISyntaxException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping)) != null)
			{
				// Both failure kinds are handled the same way: a warning naming the input, then
				// "#NUM!" wrapped in an array, the same shape as the "#N/A" result above.
				log.warn(new StringBuilder().append("url = ").append(text).toString(), ex);
				return new object[] { "#NUM!" };
			}
			catch (MalformedURLException ex) when ((ex = global::IKVM.Runtime.ByteCodeHelper.MapException<MalformedURLException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping)) != null)
			{
				log.warn(new StringBuilder().append("url = ").append(text).toString(), ex);
				return new object[] { "#NUM!" };
			}
		}

		[LineNumberTable(20)]
		static UrlEncodeToken()
		{
			FuncToken.__clinit();
			// The logger is created once, in the static constructor, after the FuncToken class
			// setup has run.
			log = Logger.getLogger(ClassLiteral<UrlEncodeToken>.Value);
		}

		private static Logger log;
	}
}
