/*
 * Turns an img src value into raw image bytes. A value starting with "data:" goes only to the
 * data-URI decoder. Any other value is tried first as a URL through an access provider, then as a
 * file path through the resource loader, and the first non-null result wins. The try* wrappers
 * turn Java-side exceptions into null, so callers see a missing image (null) rather than an error.
 * The public helpers below them do the decoding and stream work and may throw.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace net.obteren.format.htm.parse
{
	internal class HtmlParserImage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] getDataFromImgSrc(string src)
		{
			// A data URI is never retried as a URL or file, so a malformed one yields null with no
			// fallback.
			if (global::java.lang.String.instancehelper_startsWith(src, "data:"))
			{
				return net.obteren.format.htm.parse.HtmlParserImage.tryGetDataFromDataURI(src);
			}

			// The URL lookup runs before the file path; an IOException there yields null, which
			// lets the file-path attempt run.
			byte[] data = net.obteren.format.htm.parse.HtmlParserImage.tryGetDataFromURL(src);
			if (data != null)
			{
				return data;
			}

			data = net.obteren.format.htm.parse.HtmlParserImage.tryGetDataFromFilePath(src);
			if (data != null)
			{
				return data;
			}

			// Reached only when both lookups returned null, so the result here is null.
			return data;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static byte[] tryGetDataFromDataURI(string dataUri)
		{
			try
			{
				return net.obteren.format.htm.parse.HtmlParserImage.getDataFromDataURI(dataUri);
			}
			catch (Exception ex)
			{
				// Exceptions that map to java.lang.Exception, such as a substring running past the
				// end of a short URI, become null; anything else is rethrown.
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}

				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static byte[] tryGetDataFromURL(string url)
		{
			global::java.io.InputStream inputStream = null;
			try
			{
				inputStream = net.obteren.format.htm.parse.HtmlParserImage.getStreamFromURLString(url);
				return net.obteren.format.htm.parse.HtmlParserImage.getDataFromStream(inputStream);
			}
			catch (global::java.io.IOException)
			{
				// Only IOException is turned into null here; other exceptions leave the method
				// once the finally block has run.
				return null;
			}
			finally
			{
				// Close failures that map to java.lang.Exception are ignored, so they don't
				// replace the value already being returned.
				try
				{
					inputStream.close();
				}
				catch (Exception ex)
				{
					if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
					{
						throw;
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static byte[] tryGetDataFromFilePath(string path)
		{
			global::net.obteren.xmlreport.LoadStream loadStream = null;
			global::java.io.InputStream inputStream = null;
			try
			{
				loadStream = net.obteren.format.htm.parse.HtmlParserImage.getStreamFromFilePath(path);
				// A null from the loader means nothing was found at that path, and that is
				// reported as null without reading anything.
				if (loadStream == null)
				{
					return null;
				}

				inputStream = loadStream.getStream();
				byte[] dataFromStream = net.obteren.format.htm.parse.HtmlParserImage.getDataFromStream(inputStream);
				// Both streams are closed on the success path; the finally block closes them again
				// and also covers the failure path.
				inputStream.close();
				loadStream.close();
				return dataFromStream;
			}
			catch (Exception ex)
			{
				// Any exception that maps to java.lang.Exception, including an IOException from
				// loading or reading, yields null.
				if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}

				return null;
			}
			finally
			{
				try
				{
					inputStream.close();
					loadStream.close();
				}
				catch (Exception ex)
				{
					if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
					{
						throw;
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] getDataFromDataURI(string dataUri)
		{
			if (dataUri == null)
			{
				return null;
			}

			// 22 is the shortest accepted header: "data:" (5) + "image/bmp" or "image/gif" (9) +
			// ";base64," (8).
			if (dataUri.Length < 22)
			{
				return null;
			}

			// Only these four media types are accepted; any other type, or any parameter placed
			// before ";base64,", returns null.
			string[] mimeTypes = new string[4] { "image/bmp", "image/gif", "image/jpeg", "image/png" };
			int pos = 0;
			string text = "data:";
			if (!global::java.lang.String.instancehelper_substring(dataUri, pos, pos + text.Length).Equals(text))
			{
				return null;
			}

			pos += text.Length;
			bool found = false;
			// Each type is compared at the current position, and a match moves pos past it: for
			// "data:image/png;base64,..." pos goes from 5 to 14.
			foreach (string mimeType in mimeTypes)
			{
				if (global::java.lang.String.instancehelper_substring(dataUri, pos, pos + mimeType.Length).Equals(mimeType))
				{
					found = true;
					pos += mimeType.Length;
					break;
				}
			}

			if (!found)
			{
				return null;
			}

			string base64Marker = ";base64,";
			// Continuing that example, this compares characters 14 to 21, and decoding starts at
			// index 22.
			if (!global::java.lang.String.instancehelper_substring(dataUri, pos, pos + base64Marker.Length).Equals(base64Marker))
			{
				return null;
			}

			pos += base64Marker.Length;
			// Everything after the marker goes to the decoder unchanged; it is not trimmed or
			// checked here.
			return global::net.obteren.env.Base64Encoder.decode(global::java.lang.String.instancehelper_substring(dataUri, pos));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException", "java.lang.NullPointerException" })]
		public static global::net.obteren.xmlreport.LoadStream getStreamFromFilePath(string path)
		{
			// tryGetDataFromFilePath treats a null return from this call as "not found".
			return global::net.obteren.env.SystemWrapper.loadResource(path, 8);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static byte[] getDataFromStream(global::java.io.InputStream stream)
		{
			// The caller keeps the stream and closes it itself.
			return global::net.obteren.util.FileUtils.readStream(stream);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static global::java.io.InputStream getStreamFromURLString(string url)
		{
			// The same key, e.g. "Url=pic.png", both selects the access provider and is passed to
			// readImport.
			string text = new global::java.lang.StringBuilder().append("Url=").append(url)
				.toString();
			global::net.obteren.util.AccessProviders.BaseAccessProvider accessProvider = global::net.obteren.env.AccessProviderFactory.getAccessProvider(text);
			global::net.obteren.util.AccessProviders.BaseAccessProvider.Response response = accessProvider.readImport(text, null);
			// The caller gets the response's stream and closes it, as tryGetDataFromURL does.
			return response.getStream();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal HtmlParserImage()
			: base()
		{
		}
	}
}
