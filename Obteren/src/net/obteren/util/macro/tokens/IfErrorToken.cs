/*
 * Implements the IFERROR macro function. It evaluates the first argument, and if that evaluation
 * fails or the value is rejected, it evaluates and returns the second argument instead. Rejection
 * works by throwing from a helper, so every check funnels into one catch block. A value is
 * rejected when it is null, an error value, a URL that does not answer a HEAD request, or a string
 * with an alphabetic extension that names no existing file.
 */
using System;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// Returns the backup value if the first value is null, an error, an unreachable URL or a file that does not exist.
	/// </summary>
	public class IfErrorToken : FuncToken
	{
		/// <summary>
		/// Shared by all instances, so each rejected value is logged at warning level before the
		/// fallback is used.
		/// </summary>
		private static Logger log;
		
		static IfErrorToken()
		{
			log = Logger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle(typeof(IfErrorToken).TypeHandle));
		}
		
		public IfErrorToken() : 
				base(1)
		{
			functionName = "IFERROR";

			functionFullName = functionName + "(value, value_if_error)";

			functionDescription = "The function tests if an initial supplied value returns an error, and if so, returns a second supplied argument; Otherwise the function returns the initial value.";

			argumentName = new string[]{"value", "value_if_error"};

			argumentDescription = new string[]{"The initial value or expression that should be tested.", "The value or expression to be returned if the supplied value argument returns an error."};

			argumentType = new string[]{"any", "any"};

			// Derived from the name list, so it is 2.
			numberOfArguments = java.lang.Integer.valueOf(argumentName.Length);

			category = "Logical";
		}
		
		internal override object evalIn(DataSourceNode n, DataSourceNode[] parms, Locale l, ReportProperties rep) // throws EquationException
		{
			object o;

			// Any exception in this block, including one thrown while evaluating the first
			// argument itself, selects the fallback.
			try
			{
				o = getToken(0).evalScalar(n, parms, l, rep);
				if (null == o)
					throwExceptionAndLogWarning("Value is null, need to use backup value");
				if (null != isErrorParams(o))
					throwExceptionAndLogWarning("Value is an error, need to use backup value");
				// The checks run in order, and the null check must come first because the later
				// ones call ToString on the value.
				if (isUrl(o.ToString()) && !pingURL(o.ToString(), 1000))
					throwExceptionAndLogWarning("URL is not reachable, need to use backup value");
				// Anything that is not a URL goes through the file test, which plain numbers,
				// booleans and text without an extension pass.
				if (!isUrl(o.ToString()) && !isValidFile(o.ToString()))
					throwExceptionAndLogWarning("File does not exist, need to use backup value");
			}
			catch (Exception)
			{
				// The fallback is evaluated only on failure; with no second argument the result is
				// an empty string.
				o = (2 <= tokens.size()) ? getToken(1).evalScalar(n, parms, l, rep) : "";
			}
			return o;
		}
		
		private void throwExceptionAndLogWarning(string message)
		{
			log.warn(message);
			// Always throws after logging the warning, so the caller's catch block takes over.
			throw new java.lang.Exception(message);
		}
		
		/// <summary>
		/// A string counts as a URL when it both parses as a java.net.URL and converts to a URI;
		/// any exception from either step yields false.
		/// </summary>
		private bool isUrl(string value)
		{
			bool result = true;
			try
			{
				java.net.URL url = new java.net.URL(value);
				url.toURI();
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}
		
		/// <summary>
		/// Reachable means the HEAD request returns a status from 200 to 399 within the timeout in
		/// milliseconds, which applies to both connecting and reading. An IOException yields false,
		/// and other exceptions reach the caller.
		/// </summary>
		private bool pingURL(string url, int timeout)
		{
			url = url.StartsWith("https", StringComparison.Ordinal) ? "http" + url.Substring(5) : url; // Otherwise an exception may be thrown on invalid SSL certificates.
			bool result;
			try
			{
				java.net.HttpURLConnection connection = (java.net.HttpURLConnection)new java.net.URL(url).openConnection();
				connection.setConnectTimeout(timeout);
				connection.setReadTimeout(timeout);
				connection.setRequestMethod("HEAD");
				int responseCode = connection.getResponseCode();
				result = ((200 <= responseCode) && (responseCode <= 399)) ? true : false;
			}
			catch (java.io.IOException)
			{
				result = false;
			}
			return result;
		}
		
		/// <summary>
		/// For example, "3.14" parses as a number and passes, and "v1.2a" has extension "2a", which
		/// is not all letters, so it passes without a lookup. "report.pdf" passes only if that path
		/// exists.
		/// </summary>
		private bool isValidFile(string value)
		{
			if (isBasicDataType(value))
				return true;
			if (!containsExtension(value))
				return true;
			java.io.File f = new java.io.File(value);
			return f.exists();
		}
		
		private bool isBasicDataType(string value)
		{
			try
			{
				java.lang.Double.parseDouble(value);
				return true;
			}
			catch (Exception)
			{
			}
			string valueLower = value.Trim().ToLower();
			if (valueLower == "true" || valueLower == "false")
				return true;
			return false;
		}

		/// <summary>
		/// The extension is the text after the last dot and must be non-empty and letters only, so
		/// "name." has none.
		/// </summary>
		private bool containsExtension(string value)
		{
			if (value.Contains("."))
			{
				string extension = value.Substring(value.LastIndexOf('.') + 1);
				return org.apache.commons.lang3.StringUtils.isAlpha(java.lang.CharSequence.Cast(extension));
			}
			return false;
		}
	}
}
