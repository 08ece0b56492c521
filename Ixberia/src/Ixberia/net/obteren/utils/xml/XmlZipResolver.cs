using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;

namespace Ixberia.net.obteren.utils.xml;

/// <summary>
/// Loads XML from inside a zip file within a zip uri -- to be plugged in as an XmlUrlResolver.
/// </summary>
public class XmlZipResolver : XmlUrlResolver
{
    // the uri: jar:<url>!/{entry}
    private const string zipRegex = @"^(jar|zip):";
    //             $1                  $2
    private const string uriRegex = "^([^!]+)!(/[^!]+)$";

    /// <summary>
    /// see XmlUrlResolver.GetEntity()
    /// </summary>
    /// <exception cref="UriFormatException"></exception>
    /// <exception cref="FileNotFoundException"></exception>
    public override object GetEntity(Uri absoluteUri, string? role, Type? ofObjectToReturn)
    {
        // first see if it is a zip uri
        string uriStr = absoluteUri.ToString();
        // URIs that are not jar: or zip: go to the normal URL resolver unchanged.
        if (!Regex.Match(uriStr, zipRegex).Success)
            return base.GetEntity(absoluteUri, role, ofObjectToReturn);

        // parse the uri into it's two parts
        Match m = Regex.Match(Regex.Replace(uriStr, zipRegex, ""), uriRegex);
        if (!m.Success)
        {
            throw new UriFormatException("Zip URI does not have a '!' between the zip file path and the path " +
                                         "to the xml within the zip file, or path to xml does not start with a '/'. " +
                                         "Zip URI found was '" + uriStr + "'");
        }

        string zipPath = m.Groups[1].ToString();
        string entry = m.Groups[2].ToString();
        // Zip entry names have no leading slash, so "/dir/a.xml" is looked up as "dir/a.xml".
        if (entry.StartsWith("/") || entry.StartsWith("\\"))
        {
            entry = entry.Substring(1);
        }

        using WebClient client = new();
        // stream to read from zip
        Stream? input = null;
        ZipArchive? zipFile = null;
        try
        {
            // A "file:" URL is converted to its local path and opened from disk. Any other URL is
            // downloaded through WebClient.
            if (zipPath.ToLower().StartsWith("file:"))
                input = new FileStream(Uri.TryCreate(zipPath, UriKind.Absolute, out Uri? fileUri) ? fileUri.LocalPath : zipPath.Substring(5),
                                       FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            else
                input = client.OpenRead(zipPath);

            zipFile = new ZipArchive(input);
            ZipArchiveEntry zipEntry = zipFile.GetEntry(entry);
            if (zipEntry == null)
            {
                throw new FileNotFoundException(string.Format("could not find the xml file {0} in the zip file {1}", entry,
                                                           zipPath), entry);
            }

            // The returned stream owns the archive and its source stream, and closes both when the
            // caller closes it.
            return new StreamPair(zipFile, input, zipEntry.Open());
        }
        catch (Exception)
        {
            // If opening fails, the source and archive are released here. The WebClient is
            // disposed by its using statement either way.
            if (input != null)
                input.Close();
            if (zipFile != null)
                zipFile.Dispose();
            throw;
        }
    }
}
