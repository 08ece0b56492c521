// Stand-in (stubs/) for an OData service: it is no data service framework; it answers, from the entity sets of an
// XML file, on an address of this machine: $metadata; an entity set with $filter, $select, $orderby, $top, $skip
// (and v1-3's $inlinecount), in pages with a next link; $count; one entity by key; one property; a property's $value.
// Protocol v4 answers in JSON (odata.metadata=full), protocol 1-3 in Atom with DataServiceVersion headers.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace ODataService
{
    /// <summary>
    /// The data file:
    /// &lt;service namespace="Demo" pageSize="N"&gt;
    ///   &lt;set name="Products" type="Product" key="ID"&gt;
    ///     &lt;property name="ID" type="Edm.Int32"/&gt; ...
    ///     &lt;entity ID="1" Name="..." .../&gt; ...
    ///   &lt;/set&gt; ...
    /// &lt;/service&gt;
    /// pageSize: the most entities of a page (none: one page); property types are Edm primitive types.
    /// </summary>
    public class ODataService : IDisposable
    {
        private static readonly XNamespace Atom = "http://www.w3.org/2005/Atom";
        private static readonly XNamespace D = "http://schemas.microsoft.com/ado/2007/08/dataservices";
        private static readonly XNamespace M = "http://schemas.microsoft.com/ado/2007/08/dataservices/metadata";

        private readonly HttpListener listener = new HttpListener();
        private readonly XElement data;
        private readonly string prefix;
        private readonly int version;
        private readonly string ns;
        private readonly int pageSize;

        /// <summary>
        /// ODataService http://127.0.0.1:port/svc/ data.xml version: serves until Enter is pressed (or the process ends);
        /// version 4 (JSON), or 1, 2, 3 (Atom; the highest version the service speaks).
        /// </summary>
        public static void Main(string[] args)
        {
            using (new ODataService(args[0], XElement.Load(args[1]), int.Parse(args[2])))
            {
                Console.WriteLine("OData v" + args[2] + " service of " + args[1] + " at " + args[0]);
                Console.ReadLine();
            }
        }

        /// <param name="prefix">The service root, ex: "http://127.0.0.1:8072/svc/".</param>
        /// <param name="data">The entity sets (see the class).</param>
        /// <param name="version">4, or the highest of 1-3.</param>
        public ODataService(string prefix, XElement data, int version)
        {
            this.prefix = prefix;
            this.data = data;
            this.version = version;
            ns = (string)data.Attribute("namespace") ?? "Data";
            pageSize = (int?)data.Attribute("pageSize") ?? int.MaxValue;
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
                    // Only KeyNotFoundException maps to 404; every other exception, including one
                    // raised by this stub's own code, is answered 400, where an OData service
                    // would send 500 for an error on its side.
                    Error(context.Response, e is KeyNotFoundException ? 404 : 400, e.Message);
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            // The HTTP method is never read, so every request is answered as a read; unlike an
            // OData service, this stub makes no inserts, updates or deletes.
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath.Substring(new Uri(prefix).AbsolutePath.Length));
            var query = ParseQuery(context.Request.Url.Query);
            if (version < 4)
            {
                double max;
                string maxHeader = context.Request.Headers["MaxDataServiceVersion"];
                if (maxHeader != null && double.TryParse(maxHeader.Split(';')[0], NumberStyles.Float, CultureInfo.InvariantCulture, out max)
                    && max < 2 && (query["$select"] != null || query["$inlinecount"] != null || path.EndsWith("/$count")))
                    throw new InvalidOperationException("The request needs version 2.0 of the protocol; MaxDataServiceVersion is " + maxHeader + ".");
            }
            if (path == "$metadata")
            {
                Reply(context.Response, "application/xml", Metadata().ToString(SaveOptions.DisableFormatting));
                return;
            }
            string[] parts = path.Split('/');
            string setName = parts[0], key = null;
            int paren = setName.IndexOf('(');
            if (paren != -1)
            {
                key = setName.Substring(paren + 1, setName.Length - paren - 2);
                setName = setName.Substring(0, paren);
            }
            XElement set = data.Elements("set").FirstOrDefault(s => (string)s.Attribute("name") == setName);
            if (set == null)
                throw new KeyNotFoundException("No entity set '" + setName + "'.");
            List<Dictionary<string, object>> entities = set.Elements("entity").Select(e => Values(set, e)).ToList();
            if (key != null)
            {
                // Keys are matched as text with quotes trimmed, so Products(1) and Products('1')
                // find the same entity, and only a single-property key in the short form works; an
                // OData service also takes the named form (ID=1) and composite keys, and rejects a
                // literal of the wrong type.
                Dictionary<string, object> entity = entities.FirstOrDefault(e => KeyOf(set, e) == key.Trim('\''));
                if (entity == null)
                    throw new KeyNotFoundException("No entity " + path + ".");
                if (parts.Length == 1)
                    ReplyEntity(context.Response, set, entity, query["$select"]);
                else if (!entity.ContainsKey(parts[1]))
                    throw new KeyNotFoundException("No property '" + parts[1] + "'.");
                else if (parts.Length > 2 && parts[2] == "$value")
                    Reply(context.Response, "text/plain", Text(entity[parts[1]]));
                else
                    ReplyProperty(context.Response, set, parts[1], entity[parts[1]]);
                return;
            }
            // Query options other than those read here, such as $expand or $format, are ignored,
            // where an OData service applies them or rejects them.
            if (query["$filter"] != null)
                entities = entities.Where(e => Filter.Matches(query["$filter"], e)).ToList();
            if (query["$orderby"] != null)
            {
                IOrderedEnumerable<Dictionary<string, object>> ordered = null;
                foreach (string clause in query["$orderby"].Split(','))
                {
                    string[] words = clause.Trim().Split(' ');
                    string prop = words[0];
                    bool desc = words.Length > 1 && words[1] == "desc";
                    // An unknown property name in $orderby throws KeyNotFoundException from the
                    // dictionary and so is answered 404, where an OData service answers 400 for an
                    // invalid query.
                    Func<Dictionary<string, object>, object> sel = e => e[prop];
                    ordered = ordered == null ? (desc ? entities.OrderByDescending(sel) : entities.OrderBy(sel))
                        : (desc ? ordered.ThenByDescending(sel) : ordered.ThenBy(sel));
                }
                entities = ordered.ToList();
            }
            int total = entities.Count;
            if (parts.Length > 1 && parts[1] == "$count")
            {
                Reply(context.Response, "text/plain", total.ToString(CultureInfo.InvariantCulture));
                return;
            }
            int skip = int.Parse(query["$skip"] ?? "0", CultureInfo.InvariantCulture);
            int top = int.Parse(query["$top"] ?? int.MaxValue.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            int skipToken = int.Parse(query["$skiptoken"] ?? "0", CultureInfo.InvariantCulture);
            List<Dictionary<string, object>> wanted = entities.Skip(skip).Take(top).ToList();
            List<Dictionary<string, object>> page = wanted.Skip(skipToken).Take(pageSize).ToList();
            string next = null;
            if (skipToken + page.Count < wanted.Count)
            {
                var nextQuery = ParseQuery(context.Request.Url.Query);
                nextQuery["$skiptoken"] = (skipToken + page.Count).ToString(CultureInfo.InvariantCulture);
                next = prefix + setName + "?" + string.Join("&", nextQuery.AllKeys.Select(k => k + "=" + Uri.EscapeDataString(nextQuery[k])));
            }
            // The count goes into the reply only for $inlinecount=allpages, under every version;
            // OData v4 asks for it with $count=true, which this stub does not read.
            ReplyFeed(context.Response, set, page, query["$select"], next, query["$inlinecount"] == "allpages" ? (int?)total : null);
        }

        /// <summary>
        /// The options of a query string. Read here, not by System.Web's HttpUtility: under Mono that starts System.Web's
        /// HttpRuntime, which puts its web configuration system in place of the AppDomain's, and in an AppDomain with
        /// no entry program (a test runner's, where the stand-in runs in the tests) that one reads no App.config.
        /// </summary>
        private static NameValueCollection ParseQuery(string queryString)
        {
            var query = new NameValueCollection();
            foreach (string pair in queryString.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string name = eq < 0 ? pair : pair.Substring(0, eq);
                query[Uri.UnescapeDataString(name.Replace('+', ' '))] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
            return query;
        }

        /// <summary>An entity's values, typed by their properties' types.</summary>
        private static Dictionary<string, object> Values(XElement set, XElement entity)
        {
            var values = new Dictionary<string, object>();
            foreach (XElement prop in set.Elements("property"))
            {
                string name = (string)prop.Attribute("name");
                string text = (string)entity.Attribute(name);
                values[name] = text == null ? null : Parse(text, (string)prop.Attribute("type"));
            }
            return values;
        }

        private static object Parse(string text, string type)
        {
            switch (type)
            {
                case "Edm.Int32": return int.Parse(text, CultureInfo.InvariantCulture);
                case "Edm.Int64": return long.Parse(text, CultureInfo.InvariantCulture);
                case "Edm.Decimal": return decimal.Parse(text, CultureInfo.InvariantCulture);
                case "Edm.Double": return double.Parse(text, CultureInfo.InvariantCulture);
                case "Edm.Boolean": return bool.Parse(text);
                case "Edm.DateTime":
                // A DateTimeOffset value is read into a UTC DateTime, so its offset is lost and it
                // is written back in UTC, unlike an OData service, which keeps the offset.
                case "Edm.DateTimeOffset": return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                default: return text;
            }
        }

        private static string KeyOf(XElement set, Dictionary<string, object> entity)
        {
            return Text(entity[(string)set.Attribute("key")]);
        }

        private static string KeyLiteral(XElement set, Dictionary<string, object> entity)
        {
            object key = entity[(string)set.Attribute("key")];
            return key is string ? "'" + key + "'" : Text(key);
        }

        private static string Text(object value)
        {
            if (value is DateTime)
                return XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.Utc);
            if (value is bool)
                return (bool)value ? "true" : "false";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private string TypeOf(XElement set, string property)
        {
            string type = set.Elements("property").Where(p => (string)p.Attribute("name") == property).Select(p => (string)p.Attribute("type")).FirstOrDefault() ?? "Edm.String";
            return version >= 4 && type == "Edm.DateTime" ? "Edm.DateTimeOffset" : type;
        }

        private IEnumerable<string> Selected(XElement set, string select)
        {
            IEnumerable<string> all = set.Elements("property").Select(p => (string)p.Attribute("name"));
            return string.IsNullOrEmpty(select) || select == "*" ? all : select.Split(',').Select(s => s.Trim()).Where(s => all.Contains(s));
        }

        private XDocument Metadata()
        {
            XNamespace edmx = version >= 4 ? "http://docs.oasis-open.org/odata/ns/edmx" : "http://schemas.microsoft.com/ado/2007/06/edmx";
            XNamespace edm = version >= 4 ? "http://docs.oasis-open.org/odata/ns/edm" : "http://schemas.microsoft.com/ado/2009/11/edm";
            XElement schema = new XElement(edm + "Schema", new XAttribute("Namespace", ns));
            XElement container = new XElement(edm + "EntityContainer", new XAttribute("Name", "Container"));
            if (version < 4)
                container.Add(new XAttribute(M + "IsDefaultEntityContainer", "true"));
            foreach (XElement set in data.Elements("set"))
            {
                schema.Add(new XElement(edm + "EntityType", new XAttribute("Name", (string)set.Attribute("type")),
                    new XElement(edm + "Key", new XElement(edm + "PropertyRef", new XAttribute("Name", (string)set.Attribute("key")))),
                    set.Elements("property").Select(p => new XElement(edm + "Property", new XAttribute("Name", (string)p.Attribute("name")),
                        new XAttribute("Type", TypeOf(set, (string)p.Attribute("name"))),
                        new XAttribute("Nullable", (string)p.Attribute("name") == (string)set.Attribute("key") ? "false" : "true")))));
                container.Add(new XElement(edm + "EntitySet", new XAttribute("Name", (string)set.Attribute("name")), new XAttribute("EntityType", ns + "." + (string)set.Attribute("type"))));
            }
            schema.Add(container);
            XElement services = new XElement(edmx + "DataServices", schema);
            if (version < 4)
                services.Add(new XAttribute(XNamespace.Xmlns + "m", M), new XAttribute(M + "DataServiceVersion", version + ".0"));
            return new XDocument(new XElement(edmx + "Edmx", new XAttribute("Version", version >= 4 ? "4.0" : "1.0"),
                new XAttribute(XNamespace.Xmlns + "edmx", edmx), services));
        }

        private void ReplyFeed(HttpListenerResponse response, XElement set, List<Dictionary<string, object>> page, string select, string next, int? count)
        {
            string setName = (string)set.Attribute("name");
            if (version >= 4)
            {
                StringBuilder json = new StringBuilder("{\"@odata.context\":" + Json(prefix + "$metadata#" + setName));
                if (count != null)
                    json.Append(",\"@odata.count\":" + count);
                json.Append(",\"value\":[" + string.Join(",", page.Select(e => JsonEntity(set, e, select))) + "]");
                if (next != null)
                    json.Append(",\"@odata.nextLink\":" + Json(next));
                Reply(response, "application/json;odata.metadata=full", json.Append('}').ToString());
                return;
            }
            XElement feed = new XElement(Atom + "feed", new XAttribute(XNamespace.Xml + "base", prefix),
                new XAttribute(XNamespace.Xmlns + "d", D), new XAttribute(XNamespace.Xmlns + "m", M),
                new XElement(Atom + "id", prefix + setName), new XElement(Atom + "title", setName),
                new XElement(Atom + "updated", XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc)));
            if (count != null)
                feed.Add(new XElement(M + "count", count));
            feed.Add(page.Select(e => AtomEntry(set, e, select)));
            if (next != null)
                feed.Add(new XElement(Atom + "link", new XAttribute("rel", "next"), new XAttribute("href", next)));
            Reply(response, "application/atom+xml;type=feed", feed.ToString(SaveOptions.DisableFormatting));
        }

        private void ReplyEntity(HttpListenerResponse response, XElement set, Dictionary<string, object> entity, string select)
        {
            if (version >= 4)
            {
                string json = JsonEntity(set, entity, select);
                Reply(response, "application/json;odata.metadata=full", "{\"@odata.context\":" + Json(prefix + "$metadata#" + (string)set.Attribute("name") + "/$entity") + "," + json.Substring(1));
                return;
            }
            XElement entry = AtomEntry(set, entity, select);
            entry.Add(new XAttribute(XNamespace.Xml + "base", prefix), new XAttribute(XNamespace.Xmlns + "d", D), new XAttribute(XNamespace.Xmlns + "m", M));
            Reply(response, "application/atom+xml;type=entry", entry.ToString(SaveOptions.DisableFormatting));
        }

        private void ReplyProperty(HttpListenerResponse response, XElement set, string name, object value)
        {
            string type = TypeOf(set, name);
            if (version >= 4)
            {
                Reply(response, "application/json;odata.metadata=full", "{\"@odata.context\":" + Json(prefix + "$metadata#" + type) + ",\"value\":" + JsonValue(value) + "}");
                return;
            }
            XElement prop = new XElement(D + name, new XAttribute(XNamespace.Xmlns + "d", D), new XAttribute(XNamespace.Xmlns + "m", M));
            AtomValue(prop, type, value);
            Reply(response, "application/xml", prop.ToString(SaveOptions.DisableFormatting));
        }

        private string JsonEntity(XElement set, Dictionary<string, object> entity, string select)
        {
            string id = (string)set.Attribute("name") + "(" + KeyLiteral(set, entity) + ")";
            StringBuilder json = new StringBuilder("{\"@odata.type\":" + Json("#" + ns + "." + (string)set.Attribute("type"))
                + ",\"@odata.id\":" + Json(prefix + id) + ",\"@odata.editLink\":" + Json(id));
            foreach (string name in Selected(set, select))
            {
                string type = TypeOf(set, name);
                if (type != "Edm.String" && type != "Edm.Int32" && type != "Edm.Boolean" && type != "Edm.Double")
                    json.Append("," + Json(name + "@odata.type") + ":" + Json("#" + type.Substring(4)));
                json.Append("," + Json(name) + ":" + JsonValue(entity[name]));
            }
            return json.Append('}').ToString();
        }

        private static string JsonValue(object value)
        {
            if (value == null)
                return "null";
            if (value is string)
                return Json((string)value);
            if (value is DateTime)
                return Json(Text(value));
            return Text(value);
        }

        private static string Json(string text)
        {
            StringBuilder sb = new StringBuilder("\"");
            foreach (char c in text)
            {
                if (c == '"' || c == '\\')
                    sb.Append('\\').Append(c);
                else if (c < ' ')
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.Append('"').ToString();
        }

        private XElement AtomEntry(XElement set, Dictionary<string, object> entity, string select)
        {
            string id = (string)set.Attribute("name") + "(" + KeyLiteral(set, entity) + ")";
            XElement props = new XElement(M + "properties");
            foreach (string name in Selected(set, select))
            {
                XElement prop = new XElement(D + name);
                AtomValue(prop, TypeOf(set, name), entity[name]);
                props.Add(prop);
            }
            return new XElement(Atom + "entry",
                new XElement(Atom + "id", prefix + id),
                new XElement(Atom + "title"),
                new XElement(Atom + "updated", XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc)),
                new XElement(Atom + "author", new XElement(Atom + "name")),
                new XElement(Atom + "category", new XAttribute("term", ns + "." + (string)set.Attribute("type")),
                    new XAttribute("scheme", "http://schemas.microsoft.com/ado/2007/08/dataservices/scheme")),
                new XElement(Atom + "link", new XAttribute("rel", "edit"), new XAttribute("href", id)),
                new XElement(Atom + "content", new XAttribute("type", "application/xml"), props));
        }

        private static void AtomValue(XElement prop, string type, object value)
        {
            if (type != "Edm.String")
                prop.Add(new XAttribute(M + "type", type));
            if (value == null)
                prop.Add(new XAttribute(M + "null", "true"));
            else
                prop.Add(Text(value));
        }

        private void Error(HttpListenerResponse response, int status, string message)
        {
            try
            {
                response.StatusCode = status;
                if (version >= 4)
                    Reply(response, "application/json", "{\"error\":{\"code\":\"\",\"message\":" + Json(message) + "}}");
                else
                    Reply(response, "application/xml", new XElement(M + "error", new XAttribute(XNamespace.Xmlns + "m", M),
                        new XElement(M + "code"), new XElement(M + "message", message)).ToString(SaveOptions.DisableFormatting));
            }
            catch (Exception)
            {
            }
        }

        private void Reply(HttpListenerResponse response, string contentType, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            if (version >= 4)
                response.AddHeader("OData-Version", "4.0");
            else
                response.AddHeader("DataServiceVersion", version + ".0;");
            response.ContentType = contentType + ";charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
