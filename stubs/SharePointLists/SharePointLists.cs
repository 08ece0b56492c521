// Stand-in (stubs/) for the Lists web service of a SharePoint site (_vti_bin/Lists.asmx): it is not SharePoint,
// it answers the SOAP operations GetListCollection, GetList, GetListAndView and GetListItems (in pages) from the
// lists in an XML file, on an address of this machine, asking for a Basic login when the file names one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace SharePointLists
{
    /// <summary>
    /// The lists file:
    /// &lt;site user="..." password="..." pageSize="N"&gt;
    ///   &lt;list ID="{guid}" Title="..." Description="..."&gt;
    ///     &lt;field Name="..." DisplayName="..." Type="..."/&gt; ...
    ///     &lt;item ID="1" Name="value" .../&gt; ...
    ///   &lt;/list&gt; ...
    /// &lt;/site&gt;
    /// user/password: the login asked for (none if absent); pageSize: the most items in a page of GetListItems
    /// (besides the rowLimit the client asks for).
    /// </summary>
    public class ListsService : IDisposable
    {
        private static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace ns = "http://schemas.microsoft.com/sharepoint/soap/";
        private static readonly XNamespace rs = "urn:schemas-microsoft-com:rowset";
        private static readonly XNamespace z = "#RowsetSchema";

        private readonly HttpListener listener = new HttpListener();
        private readonly XElement site;

        /// <summary>
        /// ListsService http://127.0.0.1:port/ lists.xml: answers until Enter is pressed (or the process ends).
        /// </summary>
        public static void Main(string[] args)
        {
            using (new ListsService(args[0], XElement.Load(args[1])))
            {
                Console.WriteLine("Lists service of " + args[1] + " at " + args[0] + "_vti_bin/Lists.asmx");
                Console.ReadLine();
            }
        }

        /// <param name="prefix">The site's address, ex: "http://127.0.0.1:8070/".</param>
        /// <param name="site">The lists (see the class).</param>
        public ListsService(string prefix, XElement site)
        {
            this.site = site;
            if (site.Attribute("user") != null)
                listener.AuthenticationSchemes = AuthenticationSchemes.Basic;
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            if (site.Attribute("user") != null)
            {
                var login = context.User?.Identity as HttpListenerBasicIdentity;
                if (login == null || login.Name != (string)site.Attribute("user") || login.Password != (string)site.Attribute("password"))
                {
                    context.Response.StatusCode = 401;
                    context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"SharePoint\"");
                    return;
                }
            }
            if (!context.Request.Url.AbsolutePath.EndsWith("/_vti_bin/lists.asmx", StringComparison.OrdinalIgnoreCase))
            {
                context.Response.StatusCode = 404;
                return;
            }
            XElement operation = XDocument.Load(context.Request.InputStream).Root.Element(soap + "Body").Elements().First();
            Func<string, XElement> arg = name => operation.Element(ns + name);
            XElement result;
            try
            {
                switch (operation.Name.LocalName)
                {
                    case "GetListCollection":
                        result = new XElement(ns + "Lists", site.Elements("list").Select(ListElement));
                        break;
                    case "GetList":
                        result = ListElement(FindList((string)arg("listName")));
                        break;
                    case "GetListAndView":
                        XElement list = FindList((string)arg("listName"));
                        result = new XElement(ns + "ListAndView", ListElement(list), new XElement(ns + "View", new XAttribute("Name", "{00000000-0000-0000-0000-000000000000}"),
                            new XElement(ns + "ViewFields", list.Elements("field").Select(f => new XElement(ns + "FieldRef", new XAttribute("Name", (string)f.Attribute("Name")))))));
                        break;
                    case "GetListItems":
                        result = ListItems(FindList((string)arg("listName")), arg("query"), arg("viewFields"), (string)arg("rowLimit"), arg("queryOptions"));
                        break;
                    default:
                        throw new ArgumentException("Unknown operation " + operation.Name.LocalName);
                }
            }
            catch (ArgumentException e)
            {
                // Every ArgumentException, an unknown operation included, gives this one fixed
                // errorcode, where SharePoint gives codes that depend on the error. Other
                // exceptions, such as a body that is not XML or a paging position that int.Parse
                // rejects, reach Serve, which logs them and closes the response without a SOAP
                // envelope.
                Write(context, 500, new XElement(soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", "SOAP server error"),
                    new XElement("detail", new XElement(ns + "errorstring", e.Message), new XElement(ns + "errorcode", "0x82000006"))));
                return;
            }
            Write(context, 200, new XElement(ns + (operation.Name.LocalName + "Response"), new XElement(ns + (operation.Name.LocalName + "Result"), result)));
        }

        private static void Write(HttpListenerContext context, int status, XElement body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(new XDocument(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", body))).ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// The list by title or ID.
        /// </summary>
        private XElement FindList(string listName)
        {
            XElement list = site.Elements("list").FirstOrDefault(l => string.Equals((string)l.Attribute("Title"), listName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(((string)l.Attribute("ID") ?? "").Trim('{', '}'), (listName ?? "").Trim('{', '}'), StringComparison.OrdinalIgnoreCase));
            if (list == null)
                throw new ArgumentException("List does not exist: " + listName);
            return list;
        }

        private static XElement ListElement(XElement list)
        {
            return new XElement(ns + "List", list.Attributes("ID"), list.Attributes("Title"), list.Attributes("Description"),
                new XAttribute("ItemCount", list.Elements("item").Count()),
                new XElement(ns + "Fields", list.Elements("field").Select(f => new XElement(ns + "Field", f.Attributes()))));
        }

        /// <summary>
        /// One page of the items (by ID) that match the query (Where/Eq only), after the position in QueryOptions/Paging.
        /// </summary>
        private XElement ListItems(XElement list, XElement query, XElement viewFields, string rowLimit, XElement queryOptions)
        {
            IEnumerable<XElement> items = list.Elements("item").OrderBy(i => (int)i.Attribute("ID"));
            XElement eq = query?.Descendants().FirstOrDefault(e => e.Name.LocalName == "Eq");
            if (eq != null)
            {
                string field = (string)eq.Elements().First(e => e.Name.LocalName == "FieldRef").Attribute("Name");
                string value = eq.Elements().First(e => e.Name.LocalName == "Value").Value;
                // Values compare as exact, case-sensitive strings whatever the field's Type, where
                // SharePoint compares by the field's type: Value 1.0 does not match an item whose
                // attribute is 1. An item without the attribute never matches.
                items = items.Where(i => (string)i.Attribute(field) == value);
            }
            string position = (string)queryOptions?.Descendants().FirstOrDefault(e => e.Name.LocalName == "Paging")?.Attribute("ListItemCollectionPositionNext");
            if (position != null)
            {
                int after = int.Parse(position.Substring(position.IndexOf("p_ID=", StringComparison.Ordinal) + 5));
                items = items.Where(i => (int)i.Attribute("ID") > after);
            }
            int pageSize = int.MaxValue;
            // An absent, non-numeric or non-positive rowLimit leaves no limit but the file's
            // pageSize, where SharePoint falls back to the view's row limit.
            if (int.TryParse(rowLimit, out int limit) && limit > 0)
                pageSize = limit;
            if (site.Attribute("pageSize") != null)
                pageSize = Math.Min(pageSize, (int)site.Attribute("pageSize"));
            List<XElement> all = items.ToList();
            List<XElement> page = all.Take(pageSize).ToList();
            List<string> fields = viewFields?.Descendants().Where(e => e.Name.LocalName == "FieldRef").Select(e => (string)e.Attribute("Name")).ToList();
            XElement data = new XElement(rs + "data", new XAttribute("ItemCount", page.Count),
                page.Select(i => new XElement(z + "row", i.Attributes().Where(a => fields == null || fields.Count == 0 || fields.Contains(a.Name.LocalName))
                    .Select(a => new XAttribute("ows_" + a.Name.LocalName, a.Value)))));
            if (all.Count > page.Count)
                data.Add(new XAttribute("ListItemCollectionPositionNext", "Paged=TRUE&p_ID=" + (string)page.Last().Attribute("ID")));
            return new XElement(ns + "listitems", new XAttribute(XNamespace.Xmlns + "rs", rs), new XAttribute(XNamespace.Xmlns + "z", z), data);
        }
    }
}
