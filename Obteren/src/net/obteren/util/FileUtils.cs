/*
 * Static helpers for file names, paths, input streams and MIME types. combine joins two path parts
 * with a single separator and collapses "dir/../" segments; urlCombine and safeCombine build on it
 * for URL and local bases. getFileType sorts a string into DRIVE, UNC, URL or NONE, and
 * openInputStream and fullName use that result to decide how to treat a name. toMimeType first
 * applies rules keyed on a file-type word, then falls back to an extension map that the static
 * constructor fills once. getAllFiles lists matches for a DOS-style wildcard through
 * DosFilenameFilter, which turns the pattern into a regular expression.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.env;
namespace net.obteren.util
{
	public class FileUtils : java.lang.Object
	{
		/// <summary>
		/// Returns the text after whichever of '/' or '\\' comes last, so "a/b\\c.txt" gives
		/// lastSep 3 and "c.txt". A name with no separator is returned unchanged, and a trailing
		/// separator yields "".
		/// </summary>
		[LineNumberTable(new byte[] { 161, 84, 124, 100, 130 })]
		public static string filename(string path)
		{
			int lastSep = global::java.lang.Math.max(java.lang.String.instancehelper_lastIndexOf(path, "/"), java.lang.String.instancehelper_lastIndexOf(path, "\\"));
			string name;
			if (lastSep >= 0)
			{
				name = java.lang.String.instancehelper_substring(path, lastSep + 1);
			}
			else
			{
				name = path;
			}
			return name;
		}

		/// <summary>
		/// Rewrites every '/' as '\\', so "a/b" becomes "a\\b". A null or empty name is returned
		/// unchanged. A leading "\\\\" prefix is stepped over, but its characters are backslashes
		/// already, so skipping them does not change the result.
		/// </summary>
		[LineNumberTable(new byte[] { 161, 0, 107, 130, 98, 127, 0, 130, 103, 105, 107, 9, 198 })]
		public static string standardize(string filename)
		{
			if (filename != null && java.lang.String.instancehelper_length(filename) != 0)
			{
				int start = 0;
				if (java.lang.String.instancehelper_length(filename) >= 2 && java.lang.String.instancehelper_charAt(filename, 0) == '\\' && java.lang.String.instancehelper_charAt(filename, 1) == '\\')
				{
					start = 2;
				}
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer(filename);
				for (int i = start; i < stringBuffer.length(); i++)
				{
					if (stringBuffer.charAt(i) == '/')
					{
						// char.Parse("\\") yields the single backslash character.
						stringBuffer.setCharAt(i, char.Parse("\\"));
					}
				}
				return stringBuffer.toString();
			}
			return filename;
		}

		/// <summary>
		/// Joins with exactly one separator and then collapses ".." segments. For example, on a
		/// platform whose separator is '\\', "C:\\a\\b" plus "..\\c.txt" is joined as
		/// "C:\\a\\b\\..\\c.txt". ".." is found at 7, the last separator at or before 5 is at 4,
		/// and delete(5, 10) removes "b\\..\\", leaving "C:\\a\\c.txt".
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160, 138, 103, 127, 0, 127, 0, 111, 102, 112,
			102, 138, 242, 69, 114, 114, 101, 127, 21, 101,
			130, 114, 114, 109, 108, 133
		})]
		public static string combine(string path, string file)
		{
			java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer(path);
			// Used as 0/1 flags. The three branches below drop the file's leading separator when
			// both sides have one, concatenate when exactly one side has one, and insert a
			// separator when neither does.
			int pathHasSep = (!java.lang.String.instancehelper_endsWith(path, "/") && !java.lang.String.instancehelper_endsWith(path, "\\")) ? 0 : 1;
			int fileHasSep = (!java.lang.String.instancehelper_startsWith(file, "/") && !java.lang.String.instancehelper_startsWith(file, "\\")) ? 0 : 1;
			TRAP.trap(pathHasSep != 0 && fileHasSep != 0);
			if (pathHasSep != 0 && fileHasSep != 0)
			{
				stringBuffer.append(java.lang.String.instancehelper_substring(file, 1));
			}
			else if (pathHasSep != 0 || fileHasSep != 0)
			{
				stringBuffer.append(file);
			}
			else
			{
				// File.separatorChar depends on the platform, so the inserted separator can differ
				// from those already in path.
				stringBuffer.append(java.io.File.separatorChar).append(file);
			}
			while (true)
			{
				// Search from index 2 so that dotsPos - 1 and dotsPos - 2 stay inside the buffer, and so
				// a leading ".." or a UNC "\\" prefix is left alone.
				int dotsPos = java.lang.String.instancehelper_indexOf(stringBuffer.toString(), "..", 2);
				if (dotsPos == -1)
				{
					break;
				}
				// A ".." at the very end has no following separator, so it is left in place and
				// the collapsing stops.
				if (dotsPos + 2 >= stringBuffer.length())
				{
					break;
				}
				// A ".." that is not bounded by separators on both sides, as in "a..b", ends the
				// loop, so any later ".." segments are left as they are.
				if ((stringBuffer.charAt(dotsPos - 1) != '/' && stringBuffer.charAt(dotsPos - 1) != '\\') || (stringBuffer.charAt(dotsPos + 2) != '/' && stringBuffer.charAt(dotsPos + 2) != '\\'))
				{
					TRAP.trap();
					break;
				}
				int slashPos = java.lang.String.instancehelper_lastIndexOf(stringBuffer.toString(), java.lang.String.instancehelper_charAt("/", 0), dotsPos - 2);
				int backslashPos = java.lang.String.instancehelper_lastIndexOf(stringBuffer.toString(), java.lang.String.instancehelper_charAt("\\", 0), dotsPos - 2);
				// When no separator precedes the segment, max gives -1 and cutStart becomes 0, so
				// the deletion runs from the start of the buffer.
				int cutStart = global::java.lang.Math.max(slashPos, backslashPos) + 1;
				stringBuffer.delete(cutStart, dotsPos + 3);
			}
			return stringBuffer.toString();
		}

		[LineNumberTable(new byte[]
		{
			160, 74, 99, 99, 104, 104, 131, 105, 104, 130,
			109, 130
		})]
		public static int getFileType(string filename)
		{
			if (filename == null)
			{
				return FileUtils.NONE;
			}
			filename = java.lang.String.instancehelper_trim(filename);
			if (java.lang.String.instancehelper_length(filename) == 0)
			{
				return FileUtils.NONE;
			}
			int colonIndex = java.lang.String.instancehelper_indexOf(filename, 58);
			if (colonIndex != -1 && colonIndex != 1)
			{
				return FileUtils.URL;
			}
			if (java.lang.String.instancehelper_startsWith(filename, "\\"))
			{
				return FileUtils.UNC;
			}
			return FileUtils.DRIVE;
		}

		/// <summary>
		/// Only URL-type names go through java.net.URL. UNC, drive and NONE names are all opened
		/// with FileInputStream.
		/// </summary>
		[LineNumberTable(new byte[] { 160, 98, 105, 110 })]
		[Throws(new string[] { "java.io.IOException" })]
		public static java.io.InputStream openInputStream(string filename)
		{
			if (FileUtils.getFileType(filename) == FileUtils.URL)
			{
				return new java.net.URL(filename).openStream();
			}
			return new java.io.FileInputStream(filename);
		}

		/// <summary>
		/// Copies the stream in 4096-byte chunks until read returns -1, then closes the stream.
		/// Callers must not use the stream again after this returns.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			119, 102, 139, 104, 100, 98, 105, 98, 102
		})]
		[Throws(new string[] { "java.io.IOException" })]
		public static byte[] readStream(java.io.InputStream stream)
		{
			java.io.ByteArrayOutputStream byteArrayOutputStream = new java.io.ByteArrayOutputStream();
			byte[] array = new byte[4096];
			while (true)
			{
				int bytesRead = stream.read(array);
				if (bytesRead == -1)
				{
					break;
				}
				byteArrayOutputStream.write(array, 0, bytesRead);
			}
			stream.close();
			return byteArrayOutputStream.toByteArray();
		}

		[LineNumberTable(new byte[]
		{
			160, 118, 109, 103, 106, 117, 167
		})]
		[Throws(new string[] { "java.io.IOException" })]
		public static java.io.InputStream checkForUtf8BOMAndDiscardIfAny(java.io.InputStream inputStream)
		{
			// The pushback capacity of 3 must be at least the number of bytes unread below.
			// Callers must read from the returned stream, not from the one they passed in.
			java.io.PushbackInputStream pushbackInputStream = new java.io.PushbackInputStream(new java.io.BufferedInputStream(inputStream), 3);
			byte[] array = new byte[3];
			int bytesRead = pushbackInputStream.read(array);
			if (bytesRead != -1)
			{
				// Treat as a byte-order mark only when all three bytes were read and match EF BB
				// BF; otherwise push back exactly the bytes read so the caller still sees the
				// stream from its start. A stream shorter than three bytes is passed through
				// unchanged.
				if (bytesRead < 3 || (sbyte)array[0] != -17 || (sbyte)array[1] != -69 || (sbyte)array[2] != -65)
				{
					pushbackInputStream.unread(array, 0, bytesRead);
				}
			}
			return pushbackInputStream;
		}

		/// <summary>
		/// find() accepts a scheme followed by "://" anywhere in the string, so the rule differs
		/// from getFileType. "mailto:x" is URL there but false here. The pattern is compiled on
		/// every call.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			161, 46, 99, 130, 102, 103, 121
		})]
		public static bool isURL(string path)
		{
			if (path == null)
			{
				return false;
			}
			java.util.regex.Pattern pattern = java.util.regex.Pattern.compile("[a-zA-Z]+://");
			java.util.regex.Matcher matcher = pattern.matcher(path);
			return matcher.find();
		}

		/// <summary>
		/// "a.b.txt" gives "txt". With no dot, lastIndexOf returns -1 and substring(0) returns the
		/// whole name. A dot in a directory part counts too: "dir.v/file" gives "v/file".
		/// </summary>
		[LineNumberTable(new byte[] { 160, 241, 105 })]
		public static string getExtension(string filename)
		{
			int dotIndex = java.lang.String.instancehelper_lastIndexOf(filename, 46);
			return java.lang.String.instancehelper_substring(filename, dotIndex + 1);
		}

		/// <summary>
		/// Replaces the platform's non-native separator with the native one. When the native
		/// separator is '\\' (92), '/' (47) is replaced, so "a/b" becomes "a\\b". For URLs both
		/// values are forced so that backslashes become slashes on any platform.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			161, 24, 99, 162, 113, 172, 104, 99, 163
		})]
		public static string standardizePath(string path)
		{
			if (path == null)
			{
				return path;
			}
			int nativeSep = java.lang.String.instancehelper_charAt(global::java.lang.System.getProperty("file.separator"), 0);
			int otherSep = (nativeSep != 47) ? 47 : 92;
			if (FileUtils.isURL(path))
			{
				otherSep = 92;
				nativeSep = 47;
			}
			return java.lang.String.instancehelper_replace(path, (char)otherSep, (char)nativeSep);
		}

		[LineNumberTable(new byte[]
		{
			161, 99, 99, 137, 109, 109, 169, 146, 125, 130,
			144, 109, 102, 122, 102, 109, 102, 109, 102, 122,
			102, 101, 134, 109, 102, 109, 102, 109, 102, 109,
			198, 109, 113, 113
		})]
		public static string toMimeType(string fileType, string fileExtension)
		{
			if (fileExtension == null)
			{
				fileExtension = "";
			}
			else
			{
				fileExtension = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_toLowerCase(fileExtension));
				if (java.lang.String.instancehelper_startsWith(fileExtension, "."))
				{
					fileExtension = java.lang.String.instancehelper_substring(fileExtension, 1);
				}
			}
			if (fileType != null && java.lang.String.instancehelper_length(fileType) > 0)
			{
				if (java.lang.String.instancehelper_contains(fileType, "/"))
				{
					return fileType;
				}
				if (java.lang.String.instancehelper_equals(fileType, "bitmap"))
				{
					if (java.lang.String.instancehelper_equals(fileExtension, "png"))
					{
						return "image/png";
					}
					if (java.lang.String.instancehelper_equals(fileExtension, "jpg") || java.lang.String.instancehelper_equals(fileExtension, "jpeg"))
					{
						return "image/jpeg";
					}
					if (java.lang.String.instancehelper_equals(fileExtension, "bmp"))
					{
						return "image/bmp";
					}
					if (java.lang.String.instancehelper_equals(fileExtension, "gif"))
					{
						return "image/gif";
					}
					if (java.lang.String.instancehelper_equals(fileExtension, "tif") || java.lang.String.instancehelper_equals(fileExtension, "tiff"))
					{
						return "image/tiff";
					}
					TRAP.trap();
					return "image/*";
				}
				else
				{
					if (java.lang.String.instancehelper_equals(fileType, "html"))
					{
						return "text/html";
					}
					if (java.lang.String.instancehelper_equals(fileType, "json"))
					{
						return "application/json";
					}
					if (java.lang.String.instancehelper_equals(fileType, "pdf"))
					{
						return "application/pdf";
					}
					if (java.lang.String.instancehelper_equals(fileType, "xml"))
					{
						return "text/xml";
					}
				}
			}
			// A null extension was turned into "", which is not a key, so this lookup misses. With
			// no match the caller gets fileType back as given, possibly null.
			if (FileUtils.mimeTypeMapping.containsKey(fileExtension))
			{
				return (string)FileUtils.mimeTypeMapping.get(fileExtension);
			}
			TRAP.trap(!StringUtils.isNullOrEmpty(fileType));
			return fileType;
		}

		/// <summary>
		/// A file that is already a URL is returned with its backslashes turned into slashes.
		/// Otherwise combine may insert a platform '\\', which the replacement then turns into '/'.
		/// </summary>
		[LineNumberTable(new byte[] { 160, 111, 104, 127, 22 })]
		public static string urlCombine(string path, string file)
		{
			if (FileUtils.isURL(file))
			{
				return java.lang.String.instancehelper_replace(file, "\\", "/");
			}
			return java.lang.String.instancehelper_replace(FileUtils.combine(path, file), "\\", "/");
		}

		/// <summary>
		/// The checks run in order: a URL filename is returned as is, then an absolute filename,
		/// then an empty path resolves against the working directory, then a URL base, and finally
		/// a local base.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160, 178, 104, 101, 130, 109, 162, 107, 172, 139,
			103, 118, 110, 114, 117, 97, 101, 108, 108, 122,
			119, 254, 69, 123, 97
		})]
		public static string safeCombine(string path, string filename)
		{
			if (FileUtils.isURL(filename))
			{
				TRAP.trap();
				return filename;
			}
			if (new java.io.File(filename).isAbsolute())
			{
				return filename;
			}
			if (path == null || java.lang.String.instancehelper_length(path) == 0)
			{
				return new java.io.File(filename).getAbsolutePath();
			}
			if (FileUtils.isURL(path))
			{
				try
				{
					java.net.URL uRL = new java.net.URL(path);
					if (uRL.getPath() != null && java.lang.String.instancehelper_length(uRL.getPath()) > 0)
					{
						filename = FileUtils.urlCombine(uRL.getPath(), filename);
					}
					java.net.URL resolved = new java.net.URL(new java.net.URL(path), filename);
					return resolved.toExternalForm();
				}
				catch (java.net.MalformedURLException)
				{
					TRAP.trap();
					// If the base does not parse as a URL, the parts are joined as text with
					// forward slashes, adding a '/' only when neither side supplies one.
					path = java.lang.String.instancehelper_replace(path, '\\', '/');
					filename = java.lang.String.instancehelper_replace(filename, '\\', '/');
					if (java.lang.String.instancehelper_endsWith(path, "/") || java.lang.String.instancehelper_startsWith(filename, "/"))
					{
						return path + filename;
					}
					return path + '/' + filename;
				}
			}
			// getCanonicalPath resolves "." and ".." segments. On IOException the absolute path is
			// returned without that normalization.
			try
			{
				return new java.io.File(path, filename).getCanonicalPath();
			}
			catch (java.io.IOException)
			{
				return new java.io.File(path, filename).getAbsolutePath();
			}
		}

		[LineNumberTable(18)]
		public FileUtils()
		{
		}

		[LineNumberTable(new byte[]
		{
			65, 109, 109, 139, 141, 101, 206, 105, 105, 118,
			100, 120, 101
		})]
		public static string[] getAllFiles(string fileSpec)
		{
			if (new java.io.File(fileSpec).exists())
			{
				if (new java.io.File(fileSpec).isFile())
				{
					return new string[]
					{
						fileSpec
					};
				}
				if (new java.io.File(fileSpec).isDirectory())
				{
					TRAP.trap();
					return new java.io.File(fileSpec).list();
				}
			}
			int slashPos = java.lang.String.instancehelper_lastIndexOf(fileSpec, 47);
			int backslashPos = java.lang.String.instancehelper_lastIndexOf(fileSpec, 92);
			// Picks the later of the two separators, or -1 when neither occurs.
			int sepPos = (slashPos != -1) ? ((backslashPos != -1) ? global::java.lang.Math.max(slashPos, backslashPos) : slashPos) : backslashPos;
			if (sepPos == -1)
			{
				return new java.io.File(".").list(new FileUtils.DosFilenameFilter(fileSpec));
			}
			TRAP.trap();
			return new java.io.File(java.lang.String.instancehelper_substring(fileSpec, 0, sepPos)).list(new FileUtils.DosFilenameFilter(java.lang.String.instancehelper_substring(fileSpec, sepPos + 1)));
		}

		/// <summary>
		/// Relativizes filename against root, so root "/a/b" and filename "/a/b/c/d.txt" give
		/// "c/d.txt". A null or empty argument returns filename unchanged.
		/// </summary>
		[LineNumberTable(new byte[] { 160, 222, 112, 162, 109, 109, 127, 6, 97, 101 })]
		public static string relativePath(string root, string filename)
		{
			if (StringUtils.isNullOrEmpty(root) || StringUtils.isNullOrEmpty(filename))
			{
				return filename;
			}
			try
			{
				java.nio.file.Path rootPath = java.nio.file.Paths.get(root, new string[0]);
				java.nio.file.Path filePath = java.nio.file.Paths.get(filename, new string[0]);
				return rootPath.relativize(filePath).toString();
			}
			catch (global::System.Exception ex)
			{
				// An exception the runtime maps to java.lang.Exception is swallowed, and filename
				// is returned unchanged. Any other exception is rethrown.
				if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			TRAP.trap();
			return filename;
		}

		/// <summary>
		/// Only DRIVE-type names are canonicalized. URL, UNC and blank names, and any name whose
		/// canonicalization throws IOException, come back unchanged.
		/// </summary>
		[LineNumberTable(new byte[] { 161, 62, 105, 162, 122, 97, 101 })]
		public static string fullName(string filename)
		{
			if (FileUtils.getFileType(filename) != FileUtils.DRIVE)
			{
				return filename;
			}
			try
			{
				return new java.io.File(filename).getCanonicalPath();
			}
			catch (java.io.IOException)
			{
				TRAP.trap();
				return filename;
			}
		}

		/// <summary>
		/// Runs once before the class is first used. Keys are lowercase and carry no dot, matching
		/// the normalization toMimeType applies. The "docm", "pptm" and "xlsm" keys share the
		/// values of "docx", "pptx" and "xlsx".
		/// </summary>
		[LineNumberTable(new byte[]
		{
			35, 106, 117, 117, 117, 117, 117, 117, 117, 117,
			117, 117, 117, 117, 117, 117, 117, 117, 117, 117,
			117
		})]
		static FileUtils()
		{
			FileUtils.mimeTypeMapping = new java.util.HashMap();
			FileUtils.mimeTypeMapping.put("bmp", "image/bmp");
			FileUtils.mimeTypeMapping.put("docm", "application/vnd.openxmlformats-officedocument.wordprocessingml.document");
			FileUtils.mimeTypeMapping.put("docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document");
			FileUtils.mimeTypeMapping.put("htm", "text/html");
			FileUtils.mimeTypeMapping.put("html", "text/html");
			FileUtils.mimeTypeMapping.put("gif", "image/gif");
			FileUtils.mimeTypeMapping.put("jpg", "image/jpeg");
			FileUtils.mimeTypeMapping.put("jpeg", "image/jpeg");
			FileUtils.mimeTypeMapping.put("json", "application/json");
			FileUtils.mimeTypeMapping.put("pdf", "application/pdf");
			FileUtils.mimeTypeMapping.put("pptm", "application/vnd.openxmlformats-officedocument.presentationml.presentation");
			FileUtils.mimeTypeMapping.put("pptx", "application/vnd.openxmlformats-officedocument.presentationml.presentation");
			FileUtils.mimeTypeMapping.put("tif", "image/tiff");
			FileUtils.mimeTypeMapping.put("tiff", "image/tiff");
			FileUtils.mimeTypeMapping.put("txt", "text/plain");
			FileUtils.mimeTypeMapping.put("text", "text/plain");
			FileUtils.mimeTypeMapping.put("xlsm", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
			FileUtils.mimeTypeMapping.put("xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
			FileUtils.mimeTypeMapping.put("xml", "text/xml");
		}

		/// <summary>
		/// These type codes are distinct bit values. getFileType returns only DRIVE, UNC, URL and
		/// NONE.
		/// </summary>
		public const int DRIVE = 1;

		public const int UNC = 2;

		public const int URL = 4;

		public const int NONE = 16;

		public const int ZIP = 32;

		public const int SELF = 64;

		public const int OTHER = 128;

		public const string HTTP_HEADER_ACCEPT = "Accept";

		public const string HTTP_HEADER_CONTENT_TYPE = "Content-Type";

		/// <summary>
		/// toMimeType compares fileType against the literals "bitmap", "html", "json", "pdf" and
		/// "xml". "open-xml" and "txt" have no branch there and resolve through the extension map.
		/// </summary>
		public const string FILE_TYPE_BITMAP = "bitmap";

		public const string FILE_TYPE_HTML = "html";

		public const string FILE_TYPE_JSON = "json";

		public const string FILE_TYPE_OPEN_XML = "open-xml";

		public const string FILE_TYPE_PDF = "pdf";

		public const string FILE_TYPE_TXT = "txt";

		public const string FILE_TYPE_XML = "xml";

		/// <summary>
		/// Maps a lowercase extension without a dot to a MIME type. It is written only by the
		/// static constructor and read only by toMimeType.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		private static java.util.Map mimeTypeMapping;

		/// <summary>
		/// Holds a regular expression built from a DOS wildcard. The expression is built once in
		/// the constructor and applied to each name by accept.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class DosFilenameFilter : java.lang.Object, java.io.FilenameFilter
		{
			private string fileSpec;

			/// <summary>
			/// '*' becomes ".*" and '?' becomes ".". Regex metacharacters are escaped so they match
			/// literally. For example, "*.t?t" becomes ".*\\.t.t", which accepts "a.txt" and
			/// "b.tst".
			/// </summary>
			[LineNumberTable(new byte[]
			{
				88, 136, 134, 103, 106, 103, 110, 103, 110, 112,
				147, 234, 56, 233, 74, 108
			})]
			public DosFilenameFilter(string fileSpec)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				char[] array = java.lang.String.instancehelper_toCharArray(fileSpec);
				for (int i = 0; i < array.Length; i++)
				{
					if (array[i] == '*')
					{
						stringBuffer.append(".*");
					}
					else if (array[i] == '?')
					{
						stringBuffer.append(".");
					}
					else if (java.lang.String.instancehelper_indexOf("+()^$.{}[]|\\", array[i]) != -1)
					{
						stringBuffer.append('\\').append(array[i]);
					}
					else
					{
						stringBuffer.append(array[i]);
					}
				}
				this.fileSpec = stringBuffer.toString();
			}

			[LineNumberTable(157)]
			public virtual bool accept(java.io.File dir, string name)
			{
				// String.matches requires the whole name to match, so "*.txt" rejects "a.txt.bak".
				// Matching is case-sensitive, and dir is not consulted.
				return java.lang.String.instancehelper_matches(name, this.fileSpec);
			}
		}
	}
}
