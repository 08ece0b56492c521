using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using log4net;
using net.obteren.util;

namespace Ixberia.net.obteren.utils; 

public static class FileUtils
{
    /// <summary>
    /// Bit values let callers test several kinds at once, e.g. type &amp; (drive | unc) is nonzero
    /// for a local or network path; none is 16, not 0, so it still counts as a set bit.
    /// </summary>
    [Flags]
    public enum FilenameType : byte
    {
        drive = 1,
        unc = 2,
        url = 4,
        none = 16,
        zip = 32,
        self = 64,
        other = 128,
    }

    /// <summary>
    /// Only the scheme prefix is matched; the rest is then checked against uriRegex after this
    /// prefix is removed.
    /// </summary>
    private const string zipRegex = @"^(jar|zip):";
    /// <summary>
    /// Needs exactly one '!' with a path after it starting with '/', e.g.
    /// "file.zip!/word/document.xml".
    /// </summary>
    private const string uriRegex = @"^([^!]+)!(/[^!]+)$";

    /// <summary>
    /// if it has a 'Document in' prefix, remove it (stupid parameters throw this into the template somewhere).
    /// </summary>
    /// <param name="filename"></param>
    /// <returns>filename with any 'Document in' prefix removed (or original if none)</returns>
    public static string StripEmbeddedDocPrefix(string filename)
    {
        // The capture keeps everything after the prefix, so "Document in c:\a.docx" becomes
        // "c:\a.docx"; names without a drive letter and colon after the prefix are left unchanged.
        return string.IsNullOrEmpty(filename) ? filename : regexEmbedPrefix.Replace(filename, "$1");
    }

    /// <summary>
    /// get a temp filename that is writable.
    /// </summary>
    /// <param name="ext">file extension to use, like ".pdf".</param>
    /// <returns>a temp filename with the given extension.</returns>
    public static string GetTempFileName(string ext)
    {
        // An extension without a dot gets one through a single recursive call, so "pdf" and ".pdf"
        // both give a name ending in ".pdf". A null extension throws.
        return !ext.StartsWith(".") ? GetTempFileName("." + ext) : Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ext);
    }

    /// <summary>
    /// The order of checks matters: the embedded prefix is stripped first, then self: and URL forms
    /// are tested before any Uri parsing, so a web address never falls through to the drive test.
    /// </summary>
    public static FilenameType GetFilesystemType(string filename)
    {
        if (string.IsNullOrEmpty(filename))
            return FilenameType.none;

        filename = StripEmbeddedDocPrefix(filename);
        var fnl = filename.ToLower();
        // Any name that contains this host text is treated as a network share, even though it
        // would otherwise match as a URL.
        if (fnl.Contains("workspace.office.live"))
            return FilenameType.unc;
        if (fnl.StartsWith("self:"))
            return FilenameType.self;
        if (IsURL(fnl))
            return FilenameType.url;

        // UNC is \\machine\share or machine:\share
        try
        {
            // Only names that have a colon or a leading double backslash are parsed as a Uri; a
            // plain relative name skips this block and is typed as a drive further down.
            if (filename.IndexOf(':') != -1 || filename.StartsWith("\\\\"))
            {
                var u = new Uri(filename);
                if (u.IsFile)
                    return FilenameType.drive;
                if (u.IsUnc)
                {
                    Trap.trap();
                    return FilenameType.unc;
                }
                if (u.Scheme == Uri.UriSchemeFtp || u.Scheme == Uri.UriSchemeNetTcp || u.Scheme == Uri.UriSchemeHttp || u.Scheme == Uri.UriSchemeHttps)
                    return FilenameType.url;
            }
        }
        catch (Exception)
        {
            Trap.trap();
        }
        // A share name needs a character after the two backslashes, and that character must not be
        // a third backslash.
        if (fnl.StartsWith("\\\\") && fnl.Length > 3 && fnl[2] != '\\')
            return FilenameType.unc;

        var vol = fnl.IndexOf(':');
        // No colon at all (a relative name) or a colon in the second position (as in "c:") both
        // count as a local drive path.
        if (vol == -1 || vol == 1)
            return FilenameType.drive;

        // if it passes this, it should be "..." + ".zip!" + "/..."
        if (Regex.Match(fnl, zipRegex).Success && Regex.Match(Regex.Replace(fnl, zipRegex, ""), uriRegex).Success)
            return FilenameType.zip;

        // Anything left, including a colon later than the second character, is other, and the path
        // helpers pass it through untouched.
        return FilenameType.other;
    }

    /// <summary>
    /// Get a Input Stream from a web page that is NOT authenticated with basic authentication and perhaps with a different type of content.
    /// </summary>
    /// <param name="url">filename to open.</param>
    /// <param name="accept">optional content we are willing to accept (ie, XML) or null.</param>
    /// <param name="contentType">optional content type for the document (MIME type, normally) or null.</param>
    /// <returns>the web content.</returns>
    /// <exception cref="WebException">if any problems.</exception>
    public static Stream GetAnonWebStream(string url, string accept, string contentType)
    {
        var req = (HttpWebRequest)WebRequest.Create(url);
        
        if (!string.IsNullOrEmpty(accept))
            req.Accept = accept;
        if (!string.IsNullOrEmpty(contentType))
            req.ContentType = contentType;
        
        // The whole body is copied into memory before the response closes, so the returned stream
        // is still readable after this method returns; its position is set back to the start.
        using var webresponse = (HttpWebResponse)req.GetResponse();
        
        var outmys = new MemoryStream();
        using var ins = webresponse.GetResponseStream();
        ins.CopyTo(outmys);
        outmys.Position = 0;
        return outmys;
    }

    /// <summary>
    /// Get a Input Stream from a web page that IS authenticated with basic authentication and perhaps with a different type of content.
    /// </summary>
    /// <param name="url">filename to open.</param>
    /// <param name="username">username to connect to Sharepoint with.</param>
    /// <param name="password">password to connect to Sharepoint with.</param>
    /// <param name="accept">optional content we are willing to accept (ie, XML) or null.</param>
    /// <param name="contentType">optional content type for the document (MIME type, normally) or null.</param>
    /// <returns>the web content.</returns>
    /// <exception cref="WebException">if any problems.</exception>
    public static Stream GetBasicWebStream(string url, string username, string password, string accept, string contentType)
    {
        var req = (HttpWebRequest)WebRequest.Create(url);
        
        if (!string.IsNullOrEmpty(accept))
            req.Accept = accept;
        if (!string.IsNullOrEmpty(contentType))
            req.ContentType = contentType;
        
        req.KeepAlive = true;

        var creds = new CredentialCache();
        creds.Add(new Uri(url), "Basic", new NetworkCredential(username, password));
        req.Credentials = creds;

        // The header is added along with the credential cache, so the first request already
        // carries credentials and does not wait for a challenge from the server.
        var usercred = $"{username}:{password}";
        var encuser = global::System.Convert.ToBase64String(Encoding.ASCII.GetBytes(usercred));
        req.Headers.Add("Authorization", "Basic " + encuser);

        using var webresponse = (HttpWebResponse)req.GetResponse();
        
        var outmys = new MemoryStream();
        using var ins = webresponse.GetResponseStream();
        ins.CopyTo(outmys);
        outmys.Position = 0;
        return outmys;
    }

    /// <summary>
    /// Get a Input Stream from a web page that IS authenticated using Digest authentication and perhaps with a different type of content.
    /// </summary>
    /// <param name="filename">filename to open.</param>
    /// <param name="username">username to connect to Sharepoint with.</param>
    /// <param name="password">password to connect to Sharepoint with.</param>
    /// <param name="accept">optional content we are willing to accept (ie, XML) or null.</param>
    /// <param name="contentType">optional content type for the document (MIME type, normally) or null.</param>
    /// <returns>the web content.</returns>
    /// <exception cref="WebException">if any problems.</exception>
    public static Stream GetDigestWebStream(string filename, string username, string password, string accept, string contentType)
    {
        var uri = new Uri(filename);
        var req = (HttpWebRequest)WebRequest.Create(uri);
        
        if (!string.IsNullOrEmpty(accept))
            req.Accept = accept;
        if (!string.IsNullOrEmpty(contentType))
            req.ContentType = contentType;
        
        req.KeepAlive = true;

        var creds = new CredentialCache();
        // The credential is registered for the scheme, host and port only, so it is used for any
        // path on the same server.
        creds.Add(new Uri(uri.GetLeftPart(UriPartial.Authority)), "Digest", new NetworkCredential(username, password));
        req.Credentials = creds;

        using var webresponse = (HttpWebResponse)req.GetResponse();
        
        var outmys = new MemoryStream();
        using var ins = webresponse.GetResponseStream();
        ins.CopyTo(outmys);
        outmys.Position = 0;
        return outmys;
    }

    /// <summary>
    /// Get a Input Stream from a web page that IS authenticated using Negotiate authentication and perhaps with a different type of content.
    /// </summary>
    /// <param name="url">filename to open.</param>
    /// <param name="username">username to connect to Sharepoint with.</param>
    /// <param name="password">password to connect to Sharepoint with.</param>
    /// <param name="accept">optional content we are willing to accept (ie, XML) or null.</param>
    /// <param name="contentType">optional content type for the document (MIME type, normally) or null.</param>
    /// <returns>the web content.</returns>
    /// <exception cref="WebException">if any problems.</exception>
    public static Stream GetNegotiateWebStream(string url, string username, string password, string accept, string contentType)
    {
        Trap.trap();

        var req = (HttpWebRequest)WebRequest.Create(url);
        
        if (!string.IsNullOrEmpty(accept))
            req.Accept = accept;
        if (!string.IsNullOrEmpty(contentType))
            req.ContentType = contentType;

        req.KeepAlive = true;

        // The credential is offered for Negotiate; the same Basic header as GetBasicWebStream is
        // also sent.
        var creds = new CredentialCache();
        creds.Add(new Uri(url), "Negotiate", new NetworkCredential(username, password));
        req.Credentials = creds;

        var usercred = $"{username}:{password}";
        var encuser = global::System.Convert.ToBase64String(Encoding.ASCII.GetBytes(usercred));
        req.Headers.Add("Authorization", "Basic " + encuser);

        using var webresponse = (HttpWebResponse)req.GetResponse();
        using var ins = webresponse.GetResponseStream();
        if (ins == null)
            return null;
        
        var outmys = new MemoryStream();
        ins.CopyTo(outmys);
        outmys.Position = 0;
        return outmys;
    }

    /// <summary>
    /// Just return the pathname, if it has one. No pathname if filename is null, is a URL, is a file on the web, etc.
    /// </summary>
    /// <param name="filename">filename to check.</param>
    /// <returns>null, or the path of the filename.</returns>
    /// <exception cref="IOException">if filename is null, or other path errors.</exception>
    public static string PathOrNull(string filename)
    {
        if (filename == null)
            return null;
        // Trimmed because surrounding spaces would change the type check and the full-path result.
        filename = filename.Trim();

        // filesystem only.
        if ((GetFilesystemType(filename) & (FilenameType.drive | FilenameType.unc)) != 0)
        {
            filename = RemoveFileUri(filename);
            // A relative name is resolved against the current directory, so "a.txt" gives the
            // working directory.
            var p = Path.GetDirectoryName(Path.GetFullPath(filename));
            if (!string.IsNullOrEmpty(p))
                return p;
        }
        return null;
    }

    /// <summary>
    /// Simply delete a file, if possible. Otherwise do nothing.
    /// </summary>
    /// <param name="filename">filename to delete.</param>
    /// <returns>true if deleted.</returns>
    public static bool SafeDelete(string filename)
    {
        try
        {
            File.Delete(filename);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// If the given path references a file, returns the directory of that file.  If the given path references a directory, returns that directory instead of its parent.  If the directory is the top of a URL, returns "/" at end.
    /// </summary>
    /// <param name="filename">given path (may be a file or a URL and may not exist yet).</param>
    /// <returns>the directory of that file.</returns>
    public static string GetDirectoryName(string filename)
    {
        if (string.IsNullOrEmpty(filename))
            return filename;

        filename = StripEmbeddedDocPrefix(filename);

        // filesystem only.
        if ((GetFilesystemType(filename) & (FilenameType.drive | FilenameType.unc)) != 0)
        {
            var p = Path.GetDirectoryName(Path.GetFullPath(filename));
            if (!string.IsNullOrEmpty(p))
                return p;
        }

        try
        {
            // Only reached for non-filesystem names; the query is cut off first so a '/' inside it
            // cannot be taken as the last separator.
            var path = new Uri(filename);
            var ds = path.AbsoluteUri;
            if (!string.IsNullOrEmpty(path.AbsolutePath))
            {
                int i = ds.IndexOf('?');
                if (i != -1)
                    ds = ds.Substring(0, i);
                i = ds.LastIndexOf('/');
                if (i != -1)
                    ds = ds.Substring(0, i);
            }
            if (!ds.EndsWith("/") && !ds.EndsWith("\\"))
                ds += "/";

            return Uri.UnescapeDataString(RemoveFileUri(ds));
        }
        catch (Exception)
        {
            Trap.trap();
            return filename;
        }
    }

    /// <summary>
    /// Opposite of GetDirectoryName.  If the given path references a file, returns the filename.  If the given path references a directory, returns that directory name instead of its parent name.  If the directory is the top of a URL, returns "/" at end.
    /// 
    /// Just the final portion of a file name, having removed its directory name.
    /// </summary>
    /// <param name="filename">given path (may be a file or a URL and may not exist yet).</param>
    /// <returns>filename final portion of the name sequence.</returns>
    public static string GetFileName(string filename)
    {
        // filesystem only.
        if ((GetFilesystemType(filename) & (FilenameType.drive | FilenameType.unc)) != 0)
        {
            // For a file path this returns the last part of the name; the code below handles URLs
            // instead.
            var p = Path.GetFileName(Path.GetFullPath(filename));
            if (!string.IsNullOrEmpty(p))
                return p;
        }

        try
        {
            var path = new Uri(filename);
            var ds = path.AbsoluteUri;
            if (!string.IsNullOrEmpty(path.AbsolutePath))
            {
                int i = ds.IndexOf('?');
                if (i != -1)
                    ds = ds.Substring(0, i);
                i = ds.LastIndexOf('/');
                Trap.trap(i == -1);
                if (i != -1 && i == ds.Length - 1)
                    ds = ds.Substring(0, i);
            }
            if (path.AbsolutePath == "/" && !ds.EndsWith("/") && !ds.EndsWith("\\"))
                ds += "/";

            // This takes the name after the last separator, so for the top of a URL the result is
            // empty.
            filename = Uri.UnescapeDataString(RemoveFileUri(ds));
            var j = filename.LastIndexOfAny(new[] { '/', '\\' });
            return filename.Substring(j + 1);
        }
        catch (Exception)
        {
            Trap.trap();
            return filename;
        }
    }

    /// <summary>
    /// Just return the filename, if it has one. No filename if filename is null, is a URL, is a file on the web, etc. Will use path part if in linux form (file://...).
    /// </summary>
    /// <param name="filename">filename to check.</param>
    /// <returns>null, or the .</returns>
    /// <exception cref="IOException">if filename is null, or other path errors.</exception>
    public static string FilenameOrNull(string filename)
    {
        // filesystem only.
        if ((GetFilesystemType(filename) & (FilenameType.drive | FilenameType.unc)) != 0)
        {
            filename = RemoveFileUri(filename);
            filename = Path.GetFileName(filename);
            if (!string.IsNullOrEmpty(filename))
                return filename;
        }
        return null;
    }

    /// <summary>
    /// Returns true if the given file name is rooted, in either a local path or UNC path. URLs are always rooted. Null will throw exception.
    /// </summary>
    /// <param name="filename">the path to check.</param>
    /// <returns>true if rooted.</returns>
    public static bool IsPathRooted(string filename)
    {
        // Anything that is not a local or network path counts as rooted, so URLs and empty or none
        // names all return true.
        return (GetFilesystemType(filename) & (FilenameType.drive | FilenameType.unc)) == 0 || Path.IsPathRooted(filename);
    }

    /// <summary>
    /// fix the file to work in the current directory.
    /// </summary>
    /// <param name="filename">filename to fix.</param>
    /// <returns>fixed path.</returns>
    public static string FullPath(string filename)
    {
        if (string.IsNullOrEmpty(filename) || (GetFilesystemType(filename) & (FilenameType.drive | FilenameType.unc)) == 0)
            return filename;
        filename = RemoveFileUri(filename);
        return Path.GetFullPath(filename);
    }

    /// <summary>
    /// Combine a URL path (normally absolute) with a relative URL (or path). Works even if 'file' is a filename (path with '\\', etc).
    /// </summary>
    /// <param name="path">base URL.</param>
    /// <param name="file">filename.</param>
    /// <returns>combined URL.</returns>
    public static string UrlCombine(string path, string file)
    {
        if (IsURL(file))
            return file.Replace("\\", "/");

        var url = new Uri(path);
        // A '/' is added only when neither the base path nor the file supplies one, e.g. "/site" +
        // "a.doc" gives "/site/a.doc".
        file = url.AbsolutePath.EndsWith("/") || url.AbsolutePath.EndsWith("\\") || file.StartsWith("/") || file.StartsWith("\\") ? url.AbsolutePath + file : url.AbsolutePath + "/" + file;
        url = new Uri(url, file);
        return url.ToString();
    }

    /// <summary>
    /// Returns true if the (lower cased) path is a unix-style filename (http://...). This is true for all URLs and false for other paths on this filesystem.
    /// </summary>
    /// <param name="path">filename to be checked.</param>
    /// <returns>true if URL, false if file.</returns>
    public static bool IsURL(string path)
    {
        // The pattern is not anchored, so "://" anywhere after letters counts, including inside a
        // query string.
        return Regex.IsMatch(path, "[a-zA-Z]+://");
    }

    /// <summary>
    /// return 'rootdirectory' plus 'filename' in a standard format, where rootdirectory is something optained using GetDirectoryName or equilivent.
    /// </summary>
    /// <param name="rootdirectory">A filename or directory name for the root - this is path to a directory normally in a form like GetDirectoryName output.</param>
    /// <param name="filename">filename to attach to the rootdirectory - if this is already a full path, it is used as is, otherwise it is cobined.</param>
    /// <returns>the full path.</returns>
    public static string CombineFullPath(string rootdirectory, string filename)
    {
        if (string.IsNullOrEmpty(filename))
            return rootdirectory;
        if (string.IsNullOrEmpty(rootdirectory))
            return filename;

        // filename is a URL or a real path.
        if ((GetFilesystemType(filename) & (FilenameType.drive | FilenameType.unc)) == 0)
            return filename;

        string ret;
        // rootdirectory is a URL
        if ((GetFilesystemType(rootdirectory) & (FilenameType.drive | FilenameType.unc)) == 0)
        {
            try
            {
                // Resolves a relative name against a base URL, then unescapes it, e.g. "%20"
                // becomes a space.
                ret = Uri.UnescapeDataString(RemoveFileUri(new Uri(new Uri(rootdirectory), filename).ToString()));
            }
            catch (Exception)
            {
                Trap.trap();
                ret = filename;
            }
        }
        else
        {
            // filesytem
            if (Path.IsPathRooted(filename))
                return filename;
            ret = Path.GetFullPath(Path.Combine(rootdirectory, filename));
        }
        return ret;
    }

    /// <summary>
    /// get filename relative to 'root'.
    /// 
    /// Ie, root=c:\Directory and filename=c:\Directory\File.txt would result in File.txt. Or if root=http://server/Site and filename=http://server/Site/File.txt would also result in File.txt. Tries to convert absolute to relative path for sake of readability and portability; 
    /// </summary>
    /// <param name="root">the root path, which must be of the same form as filename (either both URLs or both disk).</param>
    /// <param name="filename">the filename. If either root or filename is null/empty, the filename will be returned as is.</param>
    /// <returns>converted file</returns>
    public static string RelativePath(string root, string filename)
    {
        if (string.IsNullOrEmpty(filename) || string.IsNullOrEmpty(root))
            return filename;

        // can't mix.
        if (IsURL(root) != IsURL(filename))
            return filename;

        try
        {
            // Without a trailing '/', MakeRelativeUri treats the last segment of the root as a
            // file and drops it.
            if (!root.EndsWith("/") && !root.EndsWith("\\"))
                root = root + "/";
            var rootUri = new Uri(root);
            var filenameUri = new Uri(filename);
            return RemoveFileUri(Uri.UnescapeDataString(rootUri.MakeRelativeUri(filenameUri).ToString()));
        }
        catch (Exception)
        {
            return filename;
        }
    }

    /// <summary>
    /// Helper method to simplify the use of Exists.
    /// </summary>
    /// <param name="connectionString">JDBC connection string.</param>
    /// <returns>true if file exists.</returns>
    public static bool ConnectionStringExists(string connectionString)
    {
        return Exists(global::net.obteren.util.StringUtils.getConnectionStringProperty(connectionString, "Url"));
    }

    /// <summary>
    /// simple wrapper around exists that checks if a string is null (and says false if it is).
    /// </summary>
    /// <param name="filename">filename to check.</param>
    /// <returns>true if exists, flase if not (and not null).</returns>
    public static bool Exists(string filename)
    {
        if (string.IsNullOrEmpty(filename))
            return false;

        var type = GetFilesystemType(filename);
        if ((type & (FilenameType.drive | FilenameType.unc)) != 0)
            return File.Exists(filename);
        // Names that are not drive, share or URL (zip, self, other, none) are assumed to exist.
        if ((type & FilenameType.url) == 0)
            return true;

        // try and see if a web page exists.
        try
        {
            var conn = WebRequest.Create(new Uri(filename));
            conn.Method = "HEAD";
            // Timeout is in milliseconds.
            conn.Timeout = 3000;     // 3 seconds
            // if SharePoint...
            if (filename.ToLower().StartsWith("https:"))
            {
                conn.UseDefaultCredentials = true;
                // Sets the proxy to the default credentials just chosen; a null proxy throws here
                // and then counts as existing.
                conn.Proxy.Credentials = conn.Credentials;
            }
            using var resp = (HttpWebResponse)conn.GetResponse();
            var stats = resp.StatusCode;
            return stats == HttpStatusCode.OK;
        }
        catch (Exception)
        {
            Trap.trap();
            // Any failure, including a timeout or a 404, reports true, so only an explicit non-OK
            // status returns false.
            return true;
        }
    }

    /// <summary>
    /// returns true if directory portion of filename exists.
    /// </summary>
    /// <param name="directoryname">directoryname to check.</param>
    /// <returns>true if .</returns>
    public static bool DirectoryExists(string directoryname)
    {
        if (string.IsNullOrEmpty(directoryname))
            return false;

        var type = GetFilesystemType(directoryname);
        return (type & (FilenameType.drive | FilenameType.unc)) == 0 || Directory.Exists(directoryname);
    }

    /// <summary>
    /// checks if the given filename is legit/has no funny characters.
    /// </summary>
    /// <param name="filename">filename to check.</param>
    /// <returns>true if appears legit.</returns>
    public static bool IsLegitFilename(string filename)
    {
        if (filename.ToLower().StartsWith("http://") || filename.ToLower().StartsWith("ftp://"))
            return true;
        filename = MakeCanonical(filename);
        char[] invalid = Path.GetInvalidPathChars();
        return filename.IndexOfAny(invalid) == -1;
    }

    /// <summary>
    /// Searches the given filename for special sequences and replaces them with the path to common directories.  Currently only ${sysdir} and ${windir} are implemented.
    /// </summary>
    /// <param name="filename">return the filename with ${sysdir} and ${windir} replaced.</param>
    /// <returns>the processed filename.</returns>
    public static string ConvertMacros(string filename)
    {
        if (filename == null)
            return null;

        filename = filename.Replace("${sysdir}", Environment.SystemDirectory);
        // The parent of the system directory is used as the Windows directory.
        filename = filename.Replace("${windir}", Path.Combine(Environment.SystemDirectory, ".."));
        try
        {
            return Path.GetFullPath(filename);
        }
        catch (Exception)
        {
            return filename;
        }
    }

    /// <summary>
    /// convert a filename to 'canonical form' (/'s converted to \'s, lower cased, etc).
    /// </summary>
    /// <param name="filename">filename to convert.</param>
    /// <returns>converted filename.</returns>
    public static string MakeCanonical(string filename)
    {
        try
        {
            filename = Path.GetFullPath(filename);
        }
        catch (Exception)
        {
            // ignored
        }
        filename = filename.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

        return filename.ToLower();
    }

    /// <summary>
    /// convert a filename into a UNC path.
    /// </summary>
    /// <param name="filename">filename to convert (filesystem only).</param>
    /// <returns>converted filename.</returns>
    public static string ConvertToUNC(string filename)
    {
        return FullPath(filename);
    }

    /// <summary>
    /// a valid file name given a name. Should return same filename for 95% of the cases.
    /// </summary>
    /// <param name="name">name (could be a report name) to convert to a file name.</param>
    /// <param name="noSpaces">if true, convert spaces in name to '_'.</param>
    /// <returns>valid version of name.</returns>
    public static string MakeValidFileName(string name, bool noSpaces)
    {
        if (noSpaces)
            name = name.Replace(' ', '_');

        StringBuilder sb = new StringBuilder();
        foreach (var ch in name)
        {
            // Control characters below space are dropped, as are the extra characters in invalid,
            // which go beyond what the platform list rejects.
            bool valid = ch >= ' ';
            if (valid)
            {
                foreach (var t in invalid)
                {
                    if (ch == t)
                    {
                        valid = false;
                        break;
                    }
                }
            }
            if (valid)
            {
                foreach (var t in Path.GetInvalidFileNameChars())
                {
                    if (ch == t)
                    {
                        valid = false;
                        break;
                    }
                }
            }
            if (valid)
                sb.Append(ch);
        }
        var ret = sb.ToString().Trim();
        // If every character was removed, e.g. from "..", the result is "_" so it is never empty.
        if (ret.Length == 0)
            ret = "_";

        return ret;
    }

    /// <summary>
    /// returns all local files that match the given fileSpec.
    /// </summary>
    /// <param name="fileSpec">folder relative file spec (c:\Temp\*.dat, *dat, *.*, c:\Temp, *, etc).</param>
    /// <returns>full filename.</returns>
    public static string[] GetAllFiles(string fileSpec)
    {
        if (File.Exists(fileSpec))
            return new[] { fileSpec };
        if (Directory.Exists(fileSpec))
        {
            Trap.trap();
            return Directory.GetFiles(fileSpec);
        }
        int i = fileSpec.LastIndexOf('/');
        int j = fileSpec.LastIndexOf('\\');
        // k is the later of the two separators, e.g. "c:\dir/x*.dat" splits at the '/'.
        var k = i == -1 ? j : j == -1 ? i : Math.Max(i, j);
        if (k == -1)
            return Directory.GetFiles(".", fileSpec);
        Trap.trap();
        return Directory.GetFiles(fileSpec.Substring(0, k), fileSpec.Substring(k + 1));
    }

    /// <summary>
    /// little helper to strip file:///.
    /// </summary>
    /// <param name="filename">filename to strip file:///, if found.</param>
    /// <returns>fixed filename.</returns>
    private static string RemoveFileUri(string filename)
    {
        return filename.ToLower().Trim().StartsWith("file:///") ? filename.Substring(8) : filename;
    }

    /// <summary>
    /// return the user directory for the current user (or null if it cannot be determined).
    /// </summary>
    /// <returns>user directory path.</returns>
    public static string UserHomePath()
    {
        var platform = Environment.OSVersion.Platform;
        if ((platform == PlatformID.Unix) || (platform == PlatformID.MacOSX))
            return Environment.GetEnvironmentVariable("HOME");

        // On Windows the home path is built from the two variables, and a variable that is not set
        // stays as literal text.
        return Environment.ExpandEnvironmentVariables(@"%HOMEDRIVE%%HOMEPATH%");
    }

    private static readonly ILog log = LogManager.GetLogger(typeof(FileUtils));

    /// <summary>
    /// regex to match the special embedded doc prefix.
    /// </summary>
    private static readonly Regex regexEmbedPrefix = new("^Document in (.:.*)");

    /// <summary>
    /// characters invalid in file names.
    /// </summary>
    private static readonly char[] invalid = { '/', '\\', '.', ':', '|', '>', '<', '*', '?' };
}
