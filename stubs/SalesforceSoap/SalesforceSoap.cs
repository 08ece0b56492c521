// Stand-in (stubs/) for the Salesforce SOAP API (partner WSDL, urn:partner.soap.sforce.com, 35.0): it is not
// Salesforce; it answers login (user, password and security token), query and queryMore (SOQL "SELECT fields FROM
// object [WHERE ...] [ORDER BY field [ASC|DESC]] [LIMIT n]", in pages), describeSObject and logout, from the
// objects of an XML file, on an address of this machine. Calls but login need the session of a login.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace SalesforceSoap
{
    /// <summary>
    /// The data file:
    /// &lt;org user="..." password="..." token="..." pageSize="N"&gt;
    ///   &lt;object name="Account"&gt;
    ///     &lt;field name="Id" type="id"/&gt; &lt;field name="Name" type="string"/&gt; ...
    ///     &lt;record Id="001A" Name="..." .../&gt; ...
    ///   &lt;/object&gt; ...
    /// &lt;/org&gt;
    /// The login's password is the password followed by the token; pageSize: the most records of a page (default 500).
    /// The API's address is {prefix}services/Soap/u/35.0; login names the same address as the instance's.
    /// </summary>
    public class SalesforceService : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace P = "urn:partner.soap.sforce.com";
        private static readonly XNamespace SF = "urn:sobject.partner.soap.sforce.com";
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        private readonly HttpListener listener = new HttpListener();
        private readonly XElement org;
        private readonly string prefix;
        private readonly int pageSize;
        private readonly HashSet<string> sessions = new HashSet<string>();
        private readonly Dictionary<string, Queue<XElement>> cursors = new Dictionary<string, Queue<XElement>>();

        /// <summary>The number of logouts so far.</summary>
        public int Logouts { get; private set; }

        /// <summary>
        /// SalesforceSoap http://127.0.0.1:port/ org.xml: serves until Enter is pressed (or the process ends).
        /// </summary>
        public static void Main(string[] args)
        {
            using (new SalesforceService(args[0], XElement.Load(args[1])))
            {
                Console.WriteLine("Salesforce SOAP API of " + args[1] + " at " + args[0] + "services/Soap/u/35.0");
                Console.ReadLine();
            }
        }

        /// <param name="prefix">The address, ex: "http://127.0.0.1:8074/".</param>
        /// <param name="org">The objects (see the class).</param>
        public SalesforceService(string prefix, XElement org)
        {
            this.prefix = prefix;
            this.org = org;
            pageSize = (int?)org.Attribute("pageSize") ?? 500;
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The API's address.</summary>
        public string Endpoint { get { return prefix + "services/Soap/u/35.0"; } }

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
                XElement result;
                int status = 200;
                try
                {
                    XElement request;
                    using (var reader = new StreamReader(context.Request.InputStream))
                        request = XElement.Parse(reader.ReadToEnd());
                    result = Answer(request);
                }
                catch (SoapFault f)
                {
                    status = 500;
                    // Faults carry only faultcode and faultstring here, while the Salesforce API
                    // also sends a detail element that names the fault type with its exceptionCode
                    // and exceptionMessage.
                    result = new XElement(Soap + "Fault", new XElement("faultcode", "sf:" + f.Code), new XElement("faultstring", f.Code + ": " + f.Message));
                }
                catch (Exception e)
                {
                    status = 500;
                    result = new XElement(Soap + "Fault", new XElement("faultcode", "soapenv:Client"), new XElement("faultstring", e.Message));
                }
                XElement envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Soap),
                    new XAttribute(XNamespace.Xmlns + "sf", SF), new XAttribute(XNamespace.Xmlns + "xsi", Xsi), new XElement(Soap + "Body", result));
                byte[] bytes = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private class SoapFault : Exception
        {
            internal readonly string Code;

            internal SoapFault(string code, string message) : base(message)
            {
                Code = code;
            }
        }

        private XElement Answer(XElement envelope)
        {
            XElement call = envelope.Element(Soap + "Body").Elements().First();
            string op = call.Name.LocalName;
            if (op == "login")
            {
                if ((string)call.Element(P + "username") != (string)org.Attribute("user")
                    || (string)call.Element(P + "password") != (string)org.Attribute("password") + (string)org.Attribute("token"))
                    throw new SoapFault("INVALID_LOGIN", "Invalid username, password, security token; or user locked out.");
                // In this stub a session lasts until logout, while Salesforce sessions also end
                // after a period without activity.
                string session = Guid.NewGuid().ToString("N");
                lock (sessions)
                    sessions.Add(session);
                // Only serverUrl and sessionId are returned, while Salesforce's login result also
                // holds the user id, user info, metadata server URL and the password-expired and
                // sandbox flags.
                return new XElement(P + "loginResponse", new XElement(P + "result",
                    new XElement(P + "serverUrl", Endpoint), new XElement(P + "sessionId", session)));
            }
            XElement header = envelope.Element(Soap + "Header");
            string sessionId = header == null ? null : (string)header.Descendants(P + "sessionId").FirstOrDefault();
            lock (sessions)
                if (sessionId == null || !sessions.Contains(sessionId))
                    throw new SoapFault("INVALID_SESSION_ID", "Invalid Session ID found in SessionHeader: Illegal Session");
            switch (op)
            {
                case "logout":
                    lock (sessions)
                        sessions.Remove(sessionId);
                    Logouts++;
                    return new XElement(P + "logoutResponse");
                case "describeSObject":
                    XElement obj = Object((string)call.Element(P + "sObjectType"));
                    // The description lists just the object's name and each field's name and type,
                    // a small part of what Salesforce's describeSObject result holds.
                    return new XElement(P + "describeSObjectResponse", new XElement(P + "result",
                        obj.Elements("field").Select(f => new XElement(P + "fields", new XElement(P + "name", (string)f.Attribute("name")), new XElement(P + "type", (string)f.Attribute("type")))),
                        new XElement(P + "name", (string)obj.Attribute("name"))));
                case "query":
                    return new XElement(P + "queryResponse", Page(Query((string)call.Element(P + "queryString")), null));
                case "queryMore":
                    string locator = (string)call.Element(P + "queryLocator");
                    Queue<XElement> rest;
                    lock (cursors)
                        if (locator == null || !cursors.TryGetValue(locator, out rest))
                            throw new SoapFault("INVALID_QUERY_LOCATOR", "invalid query locator");
                    return new XElement(P + "queryMoreResponse", Page(rest, locator));
                default:
                    throw new SoapFault("UNKNOWN_EXCEPTION", "No operation " + op);
            }
        }

        private XElement Object(string name)
        {
            XElement obj = org.Elements("object").FirstOrDefault(o => string.Equals((string)o.Attribute("name"), name, StringComparison.OrdinalIgnoreCase));
            if (obj == null)
                throw new SoapFault("INVALID_TYPE", "sObject type '" + name + "' is not supported.");
            return obj;
        }

        /// <summary>The next page of records: the locator of the rest, if any.</summary>
        private XElement Page(Queue<XElement> records, string locator)
        {
            // The size is counted before this page is taken, so on queryMore it is the number of
            // records still waiting (with 1200 records and pages of 500, the first queryMore
            // reports 700); in Salesforce it stays the total the query matched.
            int size = records.Count;
            List<XElement> page = new List<XElement>();
            while (page.Count < pageSize && records.Count > 0)
                page.Add(records.Dequeue());
            bool done = records.Count == 0;
            lock (cursors)
            {
                if (locator != null)
                    cursors.Remove(locator);
                locator = null;
                if (!done)
                    cursors[locator = Guid.NewGuid().ToString("N")] = records;
            }
            return new XElement(P + "result", new XAttribute(Xsi + "type", "QueryResult"),
                new XElement(P + "done", done ? "true" : "false"),
                locator == null ? new XElement(P + "queryLocator", new XAttribute(Xsi + "nil", "true")) : new XElement(P + "queryLocator", locator),
                page, new XElement(P + "size", size));
        }

        /// <summary>
        /// Only one object, plain field names, one WHERE, one ORDER BY field and LIMIT are read,
        /// while Salesforce SOQL also takes relationship queries, aggregate functions, GROUP BY,
        /// OFFSET and NULLS FIRST or LAST.
        /// </summary>
        private static readonly Regex soql = new Regex(@"^\s*select\s+(?<fields>.+?)\s+from\s+(?<obj>\w+)(?:\s+where\s+(?<where>.+?))?(?:\s+order\s+by\s+(?<order>\w+)(?:\s+(?<dir>asc|desc))?)?(?:\s+limit\s+(?<limit>\d+))?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex condition = new Regex(@"^\s*(?<field>\w+)\s*(?<op>=|!=|<=|>=|<|>|\blike\b)\s*(?<value>'(?:[^'\\]|\\.)*'|[^\s]+)\s*(?:(?<join>and|or)\s+|$)", RegexOptions.IgnoreCase);

        /// <summary>The records a SOQL query selects, as partner API records (sf:type, then the fields asked).</summary>
        private Queue<XElement> Query(string text)
        {
            Match m = soql.Match(text ?? "");
            if (!m.Success)
                throw new SoapFault("MALFORMED_QUERY", "unexpected token in: " + text);
            XElement obj = Object(m.Groups["obj"].Value);
            List<string> fields = m.Groups["fields"].Value.Split(',').Select(f => f.Trim()).ToList();
            Dictionary<string, string> types = obj.Elements("field").ToDictionary(f => ((string)f.Attribute("name")).ToLowerInvariant(), f => (string)f.Attribute("type"));
            foreach (string f in fields)
                if (!types.ContainsKey(f.ToLowerInvariant()))
                    throw new SoapFault("INVALID_FIELD", "No such column '" + f + "' on entity '" + (string)obj.Attribute("name") + "'.");
            IEnumerable<XElement> records = obj.Elements("record");
            if (m.Groups["where"].Success)
                records = records.Where(r => Where(m.Groups["where"].Value, r, types));
            if (m.Groups["order"].Success)
            {
                string order = m.Groups["order"].Value;
                Func<XElement, object> key = r => Value(Field(r, order), types[order.ToLowerInvariant()]);
                records = m.Groups["dir"].Value.ToLowerInvariant() == "desc" ? records.OrderByDescending(key) : records.OrderBy(key);
            }
            if (m.Groups["limit"].Success)
                records = records.Take(int.Parse(m.Groups["limit"].Value, CultureInfo.InvariantCulture));
            string objName = (string)obj.Attribute("name");
            return new Queue<XElement>(records.Select(r => new XElement(P + "records", new XAttribute(Xsi + "type", "sf:sObject"),
                new XElement(SF + "type", objName),
                fields.Select(f => Field(r, f) == null ? new XElement(SF + Name(obj, f), new XAttribute(Xsi + "nil", "true")) : new XElement(SF + Name(obj, f), Field(r, f))))).ToList());
        }

        private static string Name(XElement obj, string field)
        {
            return obj.Elements("field").Select(f => (string)f.Attribute("name")).First(n => string.Equals(n, field, StringComparison.OrdinalIgnoreCase));
        }

        private static string Field(XElement record, string field)
        {
            return record.Attributes().Where(a => string.Equals(a.Name.LocalName, field, StringComparison.OrdinalIgnoreCase)).Select(a => a.Value).FirstOrDefault();
        }

        /// <summary>Comparisons joined by AND/OR, read from left to right.</summary>
        private static bool Where(string text, XElement record, Dictionary<string, string> types)
        {
            bool? result = null;
            string join = null;
            while (text.Trim().Length > 0)
            {
                // Conditions are taken one after another with no parentheses, IN or NOT, all of
                // which Salesforce SOQL accepts.
                Match c = condition.Match(text);
                if (!c.Success)
                    throw new SoapFault("MALFORMED_QUERY", "unexpected token in WHERE: " + text);
                string field = c.Groups["field"].Value.ToLowerInvariant();
                if (!types.ContainsKey(field))
                    throw new SoapFault("INVALID_FIELD", "No such column '" + c.Groups["field"].Value + "'.");
                string literal = c.Groups["value"].Value;
                object left = Value(Field(record, field), types[field]);
                object right = literal.StartsWith("'") ? Value(literal.Substring(1, literal.Length - 2).Replace("\\'", "'"), types[field]) : literal == "null" ? null : Value(literal, types[field]);
                string op = c.Groups["op"].Value.ToLowerInvariant();
                bool one;
                if (op == "like")
                    one = left != null && Regex.IsMatch((string)left, "^" + Regex.Escape((string)right).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase);
                else if (left == null || right == null)
                    one = op == "=" ? left == right : op == "!=" && left != right;
                else
                {
                    // Text is compared with case counting in this stub, so Name = 'acme' does not
                    // match 'Acme', while Salesforce compares text fields without regard to case.
                    int cmp = System.Collections.Comparer.DefaultInvariant.Compare(left, right);
                    one = op == "=" ? cmp == 0 : op == "!=" ? cmp != 0 : op == "<" ? cmp < 0 : op == ">" ? cmp > 0 : op == "<=" ? cmp <= 0 : cmp >= 0;
                }
                result = result == null ? one : join == "and" ? result.Value && one : result.Value || one;
                join = c.Groups["join"].Value.ToLowerInvariant();
                text = text.Substring(c.Length);
            }
            return result ?? true;
        }

        private static object Value(string text, string type)
        {
            if (text == null)
                return null;
            switch (type)
            {
                case "int": case "double": case "currency": case "percent": return decimal.Parse(text, CultureInfo.InvariantCulture);
                case "boolean": return bool.Parse(text);
                case "date": case "datetime": return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                default: return text;
            }
        }
    }
}
