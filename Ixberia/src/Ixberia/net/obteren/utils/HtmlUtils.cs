using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using net.obteren.util;
using Ixberia.net.obteren.utils;

namespace Ixberia.net.obteren.utils; 

public static class HtmlUtils
{
    /// <summary>
    /// HTML starting fragment information.  The filler characters are replaced with their correct offsets.
    /// </summary>
    private const string htmlStart =
        "Version:0.9\n" +
        "StartHTML:<<<<<<<1\n" +
        "EndHTML:<<<<<<<2\n" +
        "StartFragment:<<<<<<<3\n" +
        "EndFragment:<<<<<<<4\n" +
        "StartSelection:<<<<<<<3\n" +
        "EndSelection:<<<<<<<4\n" +
        "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">\n" +
        "<HTML><HEAD><TITLE>AutoTag</TITLE></HEAD>\n" +
        "<BODY><!--StartFragment-->";
    private const string htmlEnd = "<!--EndFragment--></BODY>\n</HTML>";

    // regular expressions used to convert html to text
    private const string regExBody = @"<body\b[^>]*>";
    private const string regExEndBody = @"</body\b\s*>";
    private const string regExTable = @"<table\b\s*>";
    private const string regExEndTr = @"</tr\b\s*>";
    private const string regExEndTd = @"</td\b\s*>";
    private const string regExEndP = @"</p\b\s*>";
    private const string regExBr = @"<br\s*/?\s*>";
    private const string regExAny = @"</?\w+\b[^>]*>";

    /// <summary>
    /// convert HTML into the Windows clipboard HTML format.
    /// </summary>
    /// <param name="html">text to convert.</param>
    /// <returns>html put into Windows clipboard format.</returns>
    public static string ToClipboardFormat(string html)
    {
        // just convert html inside the body (so 1 line, no anchor, etc).
        var regex = new Regex(regExBody + "(.*)" + regExEndBody, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        var m = regex.Match(html);
        // The whole match is kept, body tags included, unlike ToText, which keeps only the inner
        // group.
        if (m.Success)
            html = m.Value;

        // Code page 0 is the default ANSI page; the UTF-8 bytes are read as single-byte characters
        // so that string indexes equal byte offsets for the clipboard header.
        html = Encoding.GetEncoding(0).GetString(Encoding.UTF8.GetBytes(html));
        var ret = htmlStart + html + htmlEnd;
        StringBuilder sb = new StringBuilder(ret);
        // Each offset is written as 8 digits, the same width as its placeholder, so replacing a
        // placeholder does not shift any offset computed from ret.
        sb.Replace("<<<<<<<1", (ret.IndexOf("<HTML>") + "<HTML>".Length).ToString("D8"));
        sb.Replace("<<<<<<<2", ret.IndexOf("</HTML>").ToString("D8"));
        sb.Replace("<<<<<<<3", (ret.IndexOf("<!--StartFragment-->") + "<!--StartFragment-->".Length).ToString("D8"));
        sb.Replace("<<<<<<<4", ret.IndexOf("<!--EndFragment-->").ToString("D8"));
        return sb.ToString();
    }

    /// <summary>
    /// convert HTML into text format.
    /// </summary>
    /// <param name="html">html to convert.</param>
    /// <returns>html converted to text.</returns>
    public static string ToText(string html)
    {
        // just convert html inside the body (so 1 line, no anchor, etc).
        var regex = new Regex(regExBody + "(.*)" + regExEndBody, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        var m = regex.Match(html);
        if (m.Success)
            html = m.Groups[1].Value;

        // swap out end of line with space (worry about <BR> later)
        html = Regex.Replace(html, @"[\t\r\n]", " ", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        // remove leading and trailing junk.
        html = html.Trim();

        // replace </TD> with \t and <BR> with \n
        html = Regex.Replace(html, regExEndTd, "\t", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        // Only a bare <table> tag matches; a table tag with attributes is removed later as an
        // ordinary tag.
        html = Regex.Replace(html, regExTable, "\n", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        html = Regex.Replace(html, regExEndTr, "\n", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        html = Regex.Replace(html, regExEndP, "\n", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        html = Regex.Replace(html, regExBr, "\n", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        // rest of tags are all gone.
        html = Regex.Replace(html, regExAny, "", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        // remove spaces at beginning of lines
        html = Regex.Replace(html, "^[ \t]+", "", RegexOptions.IgnoreCase | RegexOptions.Multiline);

        return html;
    }

    /// <summary>
    /// open a web page as a stream.
    /// </summary>
    /// <param name="url">URL to connect to.</param>
    /// <param name="contentType">content type to request (like "application/xml+xhtml; charset=UTF-8").</param>
    /// <param name="username">(optional) username if the web page is password protected, or null.</param>
    /// <param name="password">(optional) password if the web page is password protected, or null.</param>
    /// <returns>a stream to the web contents.</returns>
    public static Stream ReadWebPage(string url, string contentType, string username, string password)
    {
        var req = (HttpWebRequest)WebRequest.Create(url);
        // The one value is used both for Accept and for the request content type.
        req.Accept = req.ContentType = contentType;
        req.KeepAlive = true;
        // if we have credentials, need to add them.
        if (!string.IsNullOrEmpty(username))
        {
            Trap.trap();
            var creds = new CredentialCache { { new Uri(url), "Basic", new NetworkCredential(username, password) } };
            req.Credentials = creds;
            var usercred = string.Format("{0}:{1}", username, password);
            var encuser = global::System.Convert.ToBase64String(Encoding.ASCII.GetBytes(usercred));
            req.Headers.Add("Authorization", "Basic " + encuser);
        }

        using var webresponse = (HttpWebResponse)req.GetResponse();
        using var ins = webresponse.GetResponseStream();
        if (ins == null)
            return null;

        var outmys = new MemoryStream();
        ins.CopyTo(outmys);
        outmys.Position = 0;
        return outmys;
    }
}
