/*
 * Handles OData queries through the Microsoft.Data.OData library on behalf of the
 * ODataUtilitiesBase API. BuildUri fills the parameter markers in a query URI with typed literals
 * and then rewrites service-operation query strings against the EDM model. GetMessageResponse
 * fetches an XML response over the caller's connection, which ReadEntryList, ReadValue and
 * LogResponse then read. ReadEntryList streams the payload into a tree of EntryList and
 * ResultEntry objects, using stacks to track open feeds and entries, and records next-page links
 * that ReadListResult later follows one block at a time. Model and version arrive typed as object
 * and are cast to IEdmModel and ODataVersion in each method.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Cache;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using LorriNex;
using Microsoft.Data.Edm;
using Microsoft.Data.OData;
using Microsoft.Data.OData.Query;
using net.obteren.env;
using net.obteren.util;
using net.obteren.util.datetime;
using static OblaLor.net.obteren.AccessProviders.BaseFullAccessProvider;
using static OblaLor.net.obteren.AccessProviders.protocols.HttpAccessProvider;

namespace LorriNex.net.obteren.odata.version123
{
    // ReSharper disable once InconsistentNaming
    public class ODataUtilitiesV123 : ODataUtilitiesBase
    {
        #region constructor

        // internal so only internal callers can access
        protected internal ODataUtilitiesV123()
        {
        }

        #endregion

        #region ODataUtilitiesBase Members to override

        /// <summary>
        /// Flattens a complex value into one string by appending each property value in order,
        /// recursing into nested complex values, with no separator. For example, {A=1, B={C="x"}}
        /// yields "1x". The argument must be an ODataComplexValue, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public override string Convert(object value)
        {
            ODataComplexValue cv = (ODataComplexValue)value;
            StringBuilder sb = new StringBuilder();
            foreach (ODataProperty prop in cv.Properties)
            {
                // A null property value fails this test, and StringBuilder.Append(object) adds
                // nothing for null, so null properties simply disappear from the result.
                ODataComplexValue val = prop.Value as ODataComplexValue;
                if (val != null)
                    sb.Append(Convert(val));
                else
                    sb.Append(prop.Value);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Converts var to the CLR type matching the primitive kind of the EDM type reference in
        /// typeObj. On any failure (a bad cast of typeObj, a format or overflow error, a non-string
        /// Guid input), it returns var unchanged rather than throwing.
        /// </summary>
        public override object Convert(object typeObj, object var)
        {
            try
            {
                switch (EdmTypeSemantics.PrimitiveKind((IEdmTypeReference)typeObj))
                {
                    case EdmPrimitiveTypeKind.Boolean:
                        return System.Convert.ToBoolean(var);
                    case EdmPrimitiveTypeKind.Byte:
                        return System.Convert.ToByte(var);
                    case EdmPrimitiveTypeKind.DateTime:
                        return System.Convert.ToDateTime(var);
                    case EdmPrimitiveTypeKind.Decimal:
                        return System.Convert.ToDecimal(var);
                    case EdmPrimitiveTypeKind.Double:
                        return System.Convert.ToDouble(var);
                    case EdmPrimitiveTypeKind.Int16:
                        return System.Convert.ToInt16(var);
                    case EdmPrimitiveTypeKind.Int32:
                        return System.Convert.ToInt32(var);
                    case EdmPrimitiveTypeKind.Int64:
                        return System.Convert.ToInt64(var);
                    case EdmPrimitiveTypeKind.SByte:
                        return System.Convert.ToSByte(var);
                    case EdmPrimitiveTypeKind.Single:
                        return System.Convert.ToSingle(var);
                    case EdmPrimitiveTypeKind.String:
                        return System.Convert.ToString(var);
                    // Time values are converted to DateTime here, the same way as DateTime values.
                    case EdmPrimitiveTypeKind.Time:
                        return System.Convert.ToDateTime(var);
                    case EdmPrimitiveTypeKind.Guid:
                        // A non-string var throws InvalidCastException here, and the outer catch
                        // then returns var as is.
                        string str = (string)var;
                        if (String.IsNullOrEmpty(str))
                            return var;
                        // The strips run in a fixed order: outer quotes first, then the guid'
                        // prefix. "'X'" becomes "X", and "guid'X'" loses its trailing quote first,
                        // then its five-character prefix, also leaving "X".
                        if (str.StartsWith("'"))
                            str = str.Substring(1);
                        if (str.EndsWith("'"))
                            str = str.Substring(0, str.Length - 1);
                        if (str.StartsWith("guid'"))
                            str = str.Substring(5);

                        try
                        {
                            // An unparsable Guid string is caught locally and the original var is
                            // returned, not the partly stripped string.
                            return new Guid(str);
                        }
                        catch
                        {
                            return var;
                        }

                    // Kinds not listed, such as Binary or DateTimeOffset, pass through
                    // unconverted.
                    default:
                        return var;
                }
            }
            catch (Exception)
            {
                return var;
            }
        }

        /// <summary>
        /// Delegates to ODataUriUtils. The version and model objects must really be an ODataVersion
        /// and an IEdmModel, or the casts throw.
        /// </summary>
        public override string ConvertToUriLiteral(object objResult, object oDataVersionObj, object modelObj)
        {
            return ODataUriUtils.ConvertToUriLiteral(objResult, (ODataVersion)oDataVersionObj, (IEdmModel)modelObj);
        }

        /// <summary>
        /// Builds the request URI and then replaces each PARAM_MARKER, in order, with the matching
        /// entry of parameters. Each replacement uses the first marker still in the string, so the
        /// URI must hold at least as many markers as there are parameters. The finished URI is then
        /// passed to FormatUriServiceOps.
        /// </summary>
        public override string BuildUri(string rootUri, string selectUri, List<object> parameters, object modelObj, object versionObj)
        {
            IEdmModel model = (IEdmModel)modelObj;
            ODataVersion version = (ODataVersion)versionObj;
            rootUri = rootUri.Trim();
            selectUri = selectUri.Trim();
            StringBuilder sb;
            // special case for $count which does not have a service name in front of it!
            // special case and support for self URIs
            // foo.com/service/foo.com/service/Foo
            if (FileUtils.isURL(selectUri) || selectUri.StartsWith(rootUri))
                sb = new StringBuilder(selectUri);
            else
                sb = new StringBuilder(FileUtils.urlCombine(rootUri, selectUri));
            // Each pass removes the first remaining marker and inserts the formatted value at that
            // same position. Text inserted earlier cannot be matched again unless it happens to
            // contain the marker text itself.
            foreach (object param in parameters)
            {
                int pos = sb.ToString().IndexOf(PARAM_MARKER);
                sb.Remove(pos, PARAM_MARKER.Length);
                object value = param;
                // Int64 values that fit in Int32 are narrowed, so 5L is written as the Int32
                // literal "5" rather than as an Int64 literal, which OData V1–V3 writes with an L
                // suffix. Values outside the Int32 range stay Int64.
                if (value is Int64)
                {
                    Int64 longValue = (Int64)value;
                    if (Int32.MinValue <= longValue && longValue <= Int32.MaxValue)
                    {
                        value = (Int32)longValue;
                    }
                }


                // Looks backwards from just before the marker for the nearest '$', to learn which
                // system query option the marker belongs to. In "$top=" followed by the marker,
                // the search finds "$top" and the value is inserted raw, for example "10", instead
                // of as a typed URI literal.
                int searchPos = sb.ToString().LastIndexOf('$', pos - 1);
                if (searchPos != -1)
                {
                    // not real command names, but was turning into them, so...
                    string searchSubstr = sb.ToString().Substring(searchPos).ToLower();
                    if (searchSubstr.StartsWith("$expand") || searchSubstr.StartsWith("$orderby") ||
                        searchSubstr.StartsWith("$select")
                        || searchSubstr.StartsWith("$skip") || searchSubstr.StartsWith("$top"))
                    {
                        // These options take bare names or counts, so value.ToString() is used and
                        // the Int64 narrowing above has no effect on the text.
                        sb.Insert(pos, value.ToString());
                        continue;
                    }
                }
                // Obteren date values are unwrapped and passed through ObterenWrapper.box before
                // the type checks below, so those checks see the result of box, not the original
                // parameter.
                if (value is IxriZa)
                    value = ((IxriZa)value).getTemporal();
                // The type checks that follow test the result of box, not the caller's original
                // object.
                value = ObterenWrapper.box(value);
                if (value is DateTimeOffset)
                {
                    DateTimeOffset dto = (DateTimeOffset)value;
                    // Only a zero offset is collapsed to a plain DateTime, which makes the literal
                    // a datetime value instead of a datetimeoffset one. Any other offset is kept
                    // as DateTimeOffset.
                    if (dto.Offset == TimeSpan.Zero)
                    {
                        value = dto.DateTime;
                    }
                }

                // The literal format depends on the version passed in. For example, a string
                // becomes a quoted literal such as 'abc'.
                string literal = ODataUriUtils.ConvertToUriLiteral(value, version);
                sb.Insert(pos, literal);
            }
            // fix up for operations which are a combintion of $ and a plain ? name=value list
            return FormatUriServiceOps(model, sb.ToString());
        }

        // Ops are a mix of $foo url style (for the right side) and old school url style (for the left side). The old school part was constructed wrong,
        // so fix that up. Unfortunately when we build it, we don't have metadata to know what is an op in the filter so we can't build the old school
        // style URI when we are building it.
        private static string FormatUriServiceOps(IEdmModel model, string uri)
        {
            try
            {
                // Splits at a '?' that is followed by anything except '$'. This separates
                // operation-style "?name=value" queries from plain "?$filter" queries, which do
                // not match and leave a single part. The split also swallows the character after
                // '?', which is restored below.
                string[] parts = Regex.Split(uri, @"\?[^$]");
                if (parts.Length == 1 || String.IsNullOrEmpty(parts[1]))
                    return uri;
                // make sure we have the character on the parameter set.
                int pos = uri.IndexOf('?');
                // Puts back the character eaten by the split. For "svc/Op?a=1&$top=2", parts[1]
                // becomes "a=1&$top=2" again, while parts[0] is "svc/Op".
                parts[1] = uri[pos + 1] + parts[1];

                // The first "&$" marks where the name=value parameters end and the system query
                // options begin. In the example above, oldSchool is "a=1" and restOfQuery is
                // "&$top=2", which is appended unchanged at the end.
                int endOfURI = parts[1].IndexOf("&$");
                String oldSchool = parts[1];
                String restOfQuery = "";
                if (endOfURI != -1)
                {
                    restOfQuery = parts[1].Substring(endOfURI);
                    oldSchool = parts[1].Substring(0, endOfURI);
                }
                String[] oldSchoolParts = oldSchool.Split('&');
                // The operation name is the last path segment before the query. With no '/',
                // LastIndexOf returns -1 and the whole of parts[0] is used.
                int startOfOpNamePos = parts[0].LastIndexOf("/");
                String opName = parts[0].Substring(startOfOpNamePos + 1);

                // move uri query from end of entity path to back of URI
                IEnumerable<IEdmEntityContainer> containers = model.EntityContainers();

                IEnumerable<IEdmFunctionImport> foundFunctions = null;
                int i = 0;
                // Can't quite grasp all the exception cases for Q3 so for now I'm ignoring them and only dealing with the simple case
                foreach (IEdmEntityContainer container in containers)
                {
                    ++i;
                    // Stops at the first entity container that declares a function import with
                    // this name. Later containers are not searched.
                    foundFunctions = container.FindFunctionImports(opName);
                    if (foundFunctions != null && foundFunctions.Any())
                        break;
                }

                if (foundFunctions == null || !(foundFunctions.Any()))
                    return uri;

                // Use the last function since the first w/o parameters
                i = 0;
                foreach (IEdmFunctionImport func in foundFunctions)
                {
                    ++i;

                    IEnumerable<IEdmFunctionParameter> parameters = func.Parameters;
                    // The loop body returns on its first pass, so only the first function import
                    // is used. It is rewritten only when its Parameters object is the same
                    // reference as the last overload's; otherwise the URI is returned as is.
                    if (parameters != foundFunctions.Last().Parameters)
                        return uri;
                    // Parameters are matched to the name=value pieces by position, not by name.
                    // For example, with two function parameters and oldSchool "a=1&b=2", piece 0
                    // is formatted for the first parameter and piece 1 for the second.
                    string newParameters = parts[0] + "?";
                    int paramCount = 0;
                    foreach (IEdmFunctionParameter param in parameters)
                    {
                        // Returns the URI unchanged when the query holds fewer pieces than the
                        // function has parameters. Surplus pieces beyond the parameter count are
                        // dropped from the rebuilt URI.
                        if (oldSchoolParts.Length <= paramCount)  // mistmatch/Error-managment
                            return uri;


                        if (paramCount > 0)
                            newParameters += "&";
                        // Each piece is passed to the helper for its EDM type. Int16, Int32 and
                        // Int64 share formatIntParam, and any other type is copied verbatim.
                        if (EdmTypeSemantics.IsString(param.Type))
                            newParameters += formatStringParam(oldSchoolParts[paramCount]);
                        else if (EdmTypeSemantics.IsGuid(param.Type))
                            newParameters += formatGuidParam(oldSchoolParts[paramCount]);
                        else if (EdmTypeSemantics.IsDateTime(param.Type))
                            newParameters += formatDateTimeParam(oldSchoolParts[paramCount]);
                        else if (EdmTypeSemantics.IsBinary(param.Type))
                            newParameters += formatBinaryParam(oldSchoolParts[paramCount]);
                        else if (EdmTypeSemantics.IsInt32(param.Type) || EdmTypeSemantics.IsInt16(param.Type) ||
                                 EdmTypeSemantics.IsInt64(param.Type))
                            newParameters += formatIntParam(oldSchoolParts[paramCount]);
                        else
                            newParameters += oldSchoolParts[paramCount];

                        ++paramCount;
                    }
                    // Retain the rest of the unhandled query, filter, order by, etc.
                    return newParameters + restOfQuery;

                }
                // Reached only when the collection of function imports yields nothing while being
                // enumerated.
                return uri;
            }
            catch (Exception)
            {
                // Any exception during the rewrite, including a null model, falls back to the URI
                // as BuildUri produced it.
                return uri;
            }
        }

        /// <summary>
        /// Returns null when rtn is not an ODataComplexValue.
        /// </summary>
        public override object GetAsComplexValue(object rtn)
        {
            return (rtn as ODataComplexValue);
        }

        private ODataMessageReader CreateMessageReader(IODataResponseMessage responseMessage, IEdmModel model)
        {
            // Limits the received message to MAX_MESSAGE_SIZE. A larger payload makes the reader
            // throw ODataException, which ReadEntryList turns into a DataSourceException.
            var settings = new ODataMessageReaderSettings
            {
                MessageQuotas =
                {
                    MaxReceivedMessageSize = MAX_MESSAGE_SIZE
                }
            };
            return new ODataMessageReader(responseMessage, settings, model);
        }

        /// <summary>
        /// Sends the request with headers supplied through a connection-string style property list
        /// and wraps the response for the OData reader. The caller owns the returned message and
        /// must dispose it.
        /// </summary>
        private static HTTPClientResponseMessageV123 GetMessageResponse(ConnectionFull connection, string uri, ODataVersion version)
        {
            // Accept lists only Atom, XML, plain text, octet-stream and other application types,
            // so the service is asked for a non-JSON format.
            string conn = StringUtils.updateConnectionStringProperty("", "http.header.Accept", "application/atom+xml,application/xml,text/plain,application/octet-stream,application/*");
            // DataServiceVersion and MaxDataServiceVersion both carry the same version, so the
            // service is asked to answer in exactly that protocol version.
            conn = StringUtils.updateConnectionStringProperty(conn, "http.header.DataServiceVersion", ODataUtils.ODataVersionToString(version));
            conn = StringUtils.updateConnectionStringProperty(conn, "http.header.MaxDataServiceVersion", ODataUtils.ODataVersionToString(version));
            ResponseHttp resp;
            try
            {
                // The connection must return a ResponseHttp, or the cast throws
                // InvalidCastException, which this catch does not handle.
                resp = (ResponseHttp)connection.Request(uri, conn);
            }
            catch (WebException webex)
            {
                throw new DataSourceException("The web request: " + uri + " thew an exception.", uri, webex, 0);
            }

            // A JSON reply is rejected before any parsing, because the reader set up here expects
            // XML.
            if ((resp.Response.ContentType != null) && (resp.Response.ContentType.Contains("application/json")))
                throw new DataSourceException("Cannot parse JSON results. The Obteren engine expects XML for an OData service.", 0);

            return new HTTPClientResponseMessageV123((HttpWebResponse)resp.Response);
        }

        /// <summary>
        /// Reads the first page synchronously and wraps it with the model and version, so
        /// ReadListResult can fetch later pages through ReadEntryList with the same settings.
        /// </summary>
        public override ODataUtilitiesBase.ReadListResult ReadList(ConnectionFull connection, string uri, object model, object oDataVersion)
        {
            EntryList root = ReadEntryList(connection, uri, model, oDataVersion);
            return new ReadListResult(connection, (IEdmModel)model, (ODataVersion)oDataVersion, root, this);
        }

        /// <summary>
        /// Connect to the uri, determine what kind it is, and fill in the next two fields in the HTTPResult object:<ul>
        /// <li>kind (raw or feed), and<li>results: either the raw binary object or a List of the results.</li></ul></summary>
        ///<param name="connection">The connection from the main driver (for reuse)</param>
        ///<param name="uri">The uri to connect to.</param>
        /// <param name="modelObj">EdmModel</param>
        /// <param name="oDataVersionObj">Version of the OData Protocol</param>
        ///<returns>The entries read from the connection.</returns>
        public override EntryList ReadEntryList(ConnectionFull connection, string uri, object modelObj, object oDataVersionObj)
        {
            try
            {
                IEdmModel model = (IEdmModel)modelObj;
                ODataVersion oDataVersion = (ODataVersion)oDataVersionObj;
                EntryList root = null;
                using (HTTPClientResponseMessageV123 responseMessage = GetMessageResponse(connection, uri, oDataVersion))
                using (ODataMessageReader messageReader = CreateMessageReader(responseMessage, model))
                {
                    // The detected kinds are tested below in a fixed priority order: Feed, Entry,
                    // Property, Value, BinaryValue, Error. The first kind present decides how the
                    // payload is read.
                    List<ODataPayloadKindDetectionResult> kinds = new List<ODataPayloadKindDetectionResult>(messageReader.DetectPayloadKind());
                    ODataReader reader = null;
                    object value = null;
                    bool pseudoFeed = false;
                    if (KindsHas(kinds, ODataPayloadKind.Feed))
                        reader = messageReader.CreateODataFeedReader();
                    else if (KindsHas(kinds, ODataPayloadKind.Entry))
                    {
                        reader = messageReader.CreateODataEntryReader();
                        // A single entry is treated as a one-entry feed, so the caller always gets
                        // an EntryList.
                        pseudoFeed = true;
                    }
                    else if (KindsHas(kinds, ODataPayloadKind.Property))
                    {
                        // A property whose value is null leaves both value and reader null, which
                        // ends in the "no reader or value" exception below.
                        value = messageReader.ReadProperty().Value;
                    }
                    else if (KindsHas(kinds, ODataPayloadKind.Value))
                    {
                        value = messageReader.ReadValue(null);
                    }
                    else if (KindsHas(kinds, ODataPayloadKind.BinaryValue))
                    {
                        value = ReadBinaryValue(responseMessage.GetStream());
                    }
                    else if (KindsHas(kinds, ODataPayloadKind.Error))
                    {
                        // An error payload is thrown as a DataSourceException. The catch below
                        // logs it and rethrows it, because it is not an ODataException.
                        throw new DataSourceException(messageReader.ReadError().Message, 1);
                    }
                    else
                    {
                        throw new ApplicationException(string.Format("ReadEntryList - Do not have a reader for {0}", string.Join(",", kinds.ConvertAll(kindResult => ("" + kindResult.Format)).ToArray())));
                    }
                    
                    if (value != null)
                    {
                        string name = uri;
                        if (name.IndexOf('?') != -1)
                            name = name.Substring(0, name.IndexOf('?'));
                        if (name.IndexOf('$') != -1)
                            name = name.Substring(0, name.IndexOf('$'));
                        name = name.Substring(name.LastIndexOf('/') + 1).Trim();
                        ResultEntry entry = new ResultEntry(null) { Properties = new List<ResultProperty>() { new ResultProperty(name, value) } };
                        root = new EntryList(null);
                        root.Entries.Add(entry);
                    }
                    else
                    {
                        if (reader == null)
                        {
                            throw new ApplicationException(string.Format("ReadEntryList - no reader or value for {0}", String.Join(",", kinds.ConvertAll(kindResult => ("" + kindResult.Format)).ToArray())));
                        }
                        string propName = "";
                        // The state and lists stacks are pushed and popped in step for FEED and
                        // PSUEDO_FEED, so the top of lists is always the list that new entries go
                        // into. ENTRY states sit only on the state stack.
                        Stack<ODATA_STATE> state = new Stack<ODATA_STATE>();
                        Stack<EntryList> lists = new Stack<EntryList>();
                        if (pseudoFeed)
                        {
                            root = new EntryList("");
                            lists.Push(root);
                            state.Push(ODATA_STATE.PSUEDO_FEED);
                        }
                        // Read until the end of the payload.
                        while (reader.Read())
                        {
                            // Check to see what the type is of the current item the reader is giving us.
                            switch (reader.State)
                            {
                                case (ODataReaderState.NavigationLinkStart):
                                    // get the name of property
                                    ODataNavigationLink link = (ODataNavigationLink)reader.Item;
                                    // Remembers the link name so that an expanded single entry,
                                    // seen next at EntryStart, can be wrapped in a pseudo-feed
                                    // carrying that name.
                                    propName = link.Name;
                                    break;

                                case (ODataReaderState.NavigationLinkEnd):
                                    // A pseudo-feed opened for an expanded single entry is closed
                                    // when its navigation link ends. An expanded feed has already
                                    // been popped at FeedEnd, so the top is then the parent ENTRY,
                                    // which stays open.
                                    if (state.Peek() == ODATA_STATE.PSUEDO_FEED)
                                    {
                                        lists.Pop();
                                        state.Pop();
                                    }
                                    break;

                                case ODataReaderState.FeedStart:
                                    // We support nested feeds, so we save the current feed if it exists.
                                    ODataFeed feedStart = (ODataFeed)reader.Item;
                                    String idStart = feedStart.Id.Substring(feedStart.Id.LastIndexOfAny(new char[] { '/', '\\' }) + 1).Trim();
                                    if (lists.Count == 0)
                                    {
                                        root = new EntryList(idStart);
                                        lists.Push(root);
                                    }
                                    else
                                    {
                                        EntryList list = new EntryList(idStart);
                                        // ReSharper disable once PossibleInvalidOperationException
                                        lists.Peek().Entries.Last().AddFeed(list);
                                        lists.Push(list);
                                    }
                                    state.Push(ODATA_STATE.FEED);
                                    break;

                                case ODataReaderState.FeedEnd:
                                    ODataFeed feedEnd = (ODataFeed)reader.Item;
                                    // The next-page link is stored on the list it belongs to, even
                                    // when that list is nested. ReadListResult later looks for
                                    // these links to load more data.
                                    if (feedEnd.NextPageLink != null)
                                        lists.Peek().NextUri = feedEnd.NextPageLink.AbsoluteUri;

                                    lists.Pop();
                                    state.Pop();
                                    break;

                                case ODataReaderState.EntryStart:
                                    // An entry that starts while another entry is on top of the
                                    // state stack is an expanded single navigation target. It gets
                                    // its own list under the parent entry, so it takes the same
                                    // shape as an expanded feed.
                                    if (state.Peek() == ODATA_STATE.ENTRY)
                                    {
                                        // if we see a feed within an entry, create pseudo-feed object
                                        EntryList list = new EntryList(propName);
                                        // ReSharper disable once PossibleInvalidOperationException
                                        lists.Peek().Entries.Last().AddFeed(list);
                                        lists.Push(list);
                                        state.Push(ODATA_STATE.PSUEDO_FEED);
                                    }
                                    ODataEntry entry = (ODataEntry)reader.Item;
                                    // The entry's URI is its read link, then its edit link, then
                                    // an empty string. Because of entry?, a null item yields the
                                    // empty string instead of throwing.
                                    string nextUri = entry?.ReadLink == null ? null : entry.ReadLink.AbsoluteUri;
                                    if (String.IsNullOrEmpty(nextUri))
                                        nextUri = entry?.EditLink == null ? "" : entry.EditLink.AbsoluteUri;
                                    lists.Peek().Entries.Add(new ResultEntry(nextUri));
                                    state.Push(ODATA_STATE.ENTRY);
                                    break;

                                case ODataReaderState.EntryEnd:
                                    // If a pseudo-feed is on top, it is closed first, so the
                                    // properties go to the enclosing list's last entry, and the
                                    // pop below then removes that entry's ENTRY state.
                                    if (state.Peek() == ODATA_STATE.PSUEDO_FEED)
                                    {
                                        lists.Pop();
                                        state.Pop();
                                    }
                                    ODataEntry entryEnd = (ODataEntry)reader.Item;
                                    // Properties become available only when the entry ends, so
                                    // they are attached to the entry added at the matching
                                    // EntryStart, which is still last in the current list.
                                    lists.Peek().Entries.Last().Properties = CacheProperties(entryEnd?.Properties);
                                    state.Pop();
                                    break;
                            }
                        }
                    }
                }
                return root;
            }
            catch (Exception e)
            {
                // Library parse errors are wrapped with the URI. Every other exception is logged
                // and rethrown unchanged.
                ODataException oe = e as ODataException;
                if (oe != null)
                    throw new DataSourceException(oe.Message, uri, e, 1);
                log.Error(string.Format("ReadEntryList({0}, ...)", uri), e);
                throw;
            }
        }

        /// <summary>
        /// Fetches a single value rather than a list. A dotted path after $select is taken out of
        /// the request and used locally to walk into complex values. When forceToBinaryOutput is
        /// set, an empty kind detection is read as raw binary.
        /// </summary>
        public override object ReadValue(ConnectionFull connection, string uri, object modelObj, object oDataVersionObj, bool forceToBinaryOutput)
        {
            IEdmModel model = (IEdmModel)modelObj;
            ODataVersion oDataVersion = (ODataVersion)oDataVersionObj;
            List<string> selectParts = null;
            int selectPos = uri.IndexOf("$select=");
            if (selectPos != -1)
            {
                int endPos = uri.IndexOf('&', selectPos);
                if (endPos == -1)
                    endPos = uri.Length;
                // Only a '.' that lies between "$select=" and the next '&', or the end of the URI,
                // counts. For example, "?$select=Address.City.Zip&$top=1" gives selectParts
                // ["City","Zip"] and sends "?$select=Address&$top=1" to the service.
                int start = uri.IndexOf('.', selectPos);
                // only worret about this is there is a period in the selectPart and it comes before the $select part
                if (start != -1 && start < endPos)
                {
                    selectParts = new List<string>();
                    selectParts.AddRange(uri.Substring(start, endPos - start).Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries));
                    uri = uri.Substring(0, start) + uri.Substring(endPos);
                }
            }
            using (HTTPClientResponseMessageV123 responseMessage = GetMessageResponse(connection, uri, oDataVersion))

            using (ODataMessageReader messageReader = CreateMessageReader(responseMessage, model))
            {
                List<ODataPayloadKindDetectionResult> kinds = new List<ODataPayloadKindDetectionResult>(messageReader.DetectPayloadKind());
                // Kinds are tried in this order: binary (or forced binary), property, feed, entry,
                // raw value, error. This order is not the same as the one in ReadEntryList.
                if (KindsHas(kinds, ODataPayloadKind.BinaryValue) || (forceToBinaryOutput && (kinds.Count == 0)))
                    return ReadBinaryValue(responseMessage.GetStream());
                if (KindsHas(kinds, ODataPayloadKind.Property))
                    return messageReader.ReadProperty().Value;
                // For a feed or an entry, only the first entry's first non-null property value is
                // returned, and the rest of the payload is not read.
                if (KindsHas(kinds, ODataPayloadKind.Feed))
                    return ReadFirstPropertyValue(messageReader.CreateODataFeedReader(), selectParts);
                if (KindsHas(kinds, ODataPayloadKind.Entry))
                    return ReadFirstPropertyValue(messageReader.CreateODataEntryReader(), selectParts);
                if (KindsHas(kinds, ODataPayloadKind.Value))
                    return messageReader.ReadValue(null);
                if (KindsHas(kinds, ODataPayloadKind.Error))
                    throw new DataSourceException(messageReader.ReadError().Message, 1);
                throw new ApplicationException("ReadValue - Do not have a reader for " + kinds[0].Format);
            }
        }

        /// <summary>
        /// True when any detection result, not just the first, has the requested payload kind.
        /// </summary>
        private static bool KindsHas(IEnumerable<ODataPayloadKindDetectionResult> kinds, ODataPayloadKind kindCheck)
        {
            return kinds.Any(kindOn => kindOn.PayloadKind == kindCheck);
        }

        /// <summary>
        /// Returns a reader for the first detected kind that is a Feed or an Entry. Any other
        /// payload, such as a single property, throws.
        /// </summary>
        private static ODataReader CreateODataReader(ODataMessageReader messageReader)
        {
            IEnumerable<ODataPayloadKindDetectionResult> kinds = messageReader.DetectPayloadKind();
            foreach (ODataPayloadKindDetectionResult kind in kinds)
            {
                switch (kind.PayloadKind)
                {
                    case ODataPayloadKind.Feed:
                        return messageReader.CreateODataFeedReader();
                    case ODataPayloadKind.Entry:
                        return messageReader.CreateODataEntryReader();
                }
            }
            throw new ApplicationException("Do not have a reader for " + kinds);
        }

        /// <summary>
        /// Reads until the first entry has ended, then picks a value from that entry's properties.
        /// Returns null when the payload holds no complete entry.
        /// </summary>
        private static object ReadFirstPropertyValue(ODataReader reader, List<string> props)
        {
            while (reader.Read())
            {
                if (reader.State == ODataReaderState.EntryEnd)
                {
                    return ReadFirstPropertyValue(((ODataEntry)reader.Item).Properties, props);
                }
            }
            return null;
        }

        /// <summary>
        /// Tries the properties in order and stops at the first non-null result. Because Select is
        /// lazy, later properties are not evaluated, and props is consumed only by the properties
        /// actually tried.
        /// </summary>
        private static object ReadFirstPropertyValue(IEnumerable<ODataProperty> properties, List<string> props)
        {
            // ReSharper disable once PossibleNullReferenceException
            return properties.Select(propOn => ReadFirstValue(propOn.Value, props)).FirstOrDefault(value => (value != null));
        }

        /// <summary>
        /// Each call removes the next path element from the shared props list, even if value proves
        /// to be a plain value, so the path is consumed as values are visited. For a complex value
        /// with a path element, it returns the named property, or descends further while elements
        /// remain. Without a path element, it joins all property values with ';'.
        /// </summary>
        private static object ReadFirstValue(object value, List<string> props)
        {
            string prop;
            if ((props == null) || (props.Count == 0))
                prop = null;
            else
            {
                prop = props[0];
                props.RemoveAt(0);
            }
            ODataComplexValue cv = value as ODataComplexValue;
            if (cv != null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (ODataProperty property in cv.Properties)
                {
                    if (prop != null)
                    {
                        if (prop != property.Name)
                            continue;
                        // This was the last path element, so the named property's raw value is
                        // returned, even if it is itself complex.
                        if (props.Count == 0)
                            return property.Value;
                        return ReadFirstValue(property.Value, props);
                    }
                    object val = ReadFirstValue(property.Value, props);
                    if (val == null)
                        sb.Append("{null}" + ";");
                    else
                        sb.Append(val + ";");
                }

                if (prop != null)
                {
                    // Reached only when a path element names no property of this complex value.
                    throw new DataSourceException(string.Format("Property {0} not found", prop), 1);
                }
                // Drops the trailing ';'. An empty complex value yields an empty string.
                if (sb.Length > 0)
                    sb.Remove(sb.Length - 1, 1);
                return sb.ToString();
            }

            ODataCollectionValue col = value as ODataCollectionValue;
            // ReSharper disable once UseNullPropagation
            if (col != null)
            {
                // A collection yields the first item that produces a non-null result. Each item
                // tried consumes a path element, and an empty collection falls through to return
                // the collection itself.
                foreach (object item in col.Items)
                {
                    object val = ReadFirstValue(item, props);
                    if (val != null)
                        return val;
                }
            }
            return value;
        }

        /// <summary>
        /// Copies OData properties into ResultProperty objects, so the data outlives the message
        /// reader. Complex values become ResultComplexValue with nested properties, collections
        /// become ResultCollectionValue, and anything else is stored as is. A null input gives an
        /// empty list.
        /// </summary>
        private static IList<ResultProperty> CacheProperties(IEnumerable<ODataProperty> properties)
        {
            List<ResultProperty> newProps = new List<ResultProperty>();
// ReSharper disable once PossibleMultipleEnumeration
            if (properties != null)
// ReSharper disable once PossibleMultipleEnumeration
                foreach (ODataProperty prop in properties)
                {
                    object value = CachePropValue(prop.Value);
                    // ReSharper disable once SuspiciousTypeConversion.Global
                    IList<ResultProperty> complexProps = value as IList<ResultProperty>;
                    // CachePropValue returns List<ResultProperty> only for complex values and
                    // List<object> for collections. These two tests therefore tell the cases
                    // apart, since a List<object> is not an IList<ResultProperty>.
                    if (complexProps != null)
                        newProps.Add(new ResultComplexValue(prop.Name, complexProps));
                    else
                    {
// ReSharper disable once SuspiciousTypeConversion.Global
                        IList<object> collectionValue = value as IList<object>;
                        if (collectionValue != null)
                        {
                            newProps.Add(new ResultCollectionValue(prop.Name, collectionValue));
                        }
                        else
                            newProps.Add(new ResultProperty(prop.Name, value));
                    }
                }
            return newProps;
        }

        private static object CachePropValue(object value)
        {
            ODataComplexValue cval = value as ODataComplexValue;
            if (cval != null)
                return CacheProperties(cval.Properties);
            ODataCollectionValue col = value as ODataCollectionValue;
            if (col != null)
            {
                // Each collection item is converted recursively, so complex items become property
                // lists inside the List<object>.
                return col.Items.Cast<object>().Select(item => CachePropValue(item)).ToList();
            }
            return value;
        }
        #endregion

        /// <summary>
        /// Writes a readable, indented dump of a feed or entry response to outputWriter, for
        /// diagnostics. Each Start state raises the indent and the matching End state lowers it, so
        /// nesting in the output follows nesting in the payload.
        /// </summary>
        internal override void LogResponse(StreamWriter outputWriter, ConnectionFull connection, string url, object modelObj, object oDataVersionObj)
        {
            IEdmModel model = (IEdmModel)modelObj;
            ODataVersion oDataVersion = (ODataVersion)oDataVersionObj;
            IndentedTextWriter textWriter = new IndentedTextWriter(outputWriter, "  ");
            using (HTTPClientResponseMessageV123 responseMessage = GetMessageResponse(connection, url, oDataVersion))
            using (ODataMessageReader messageReader = CreateMessageReader(responseMessage, model))
            {
                ODataReader reader = CreateODataReader(messageReader);

                // Read until the end of the payload.
                while (reader.Read())
                {
                    // Check to see what the type is of the current item the reader is giving us.
                    switch (reader.State)
                    {
                        case ODataReaderState.FeedStart:
                            textWriter.WriteLine("ODataFeed:");
                            textWriter.Indent++;
                            break;

                        case ODataReaderState.FeedEnd:
                            ODataFeed feed = (ODataFeed)reader.Item;
                            // The count appears only when the response included one. Like the
                            // next-page link, it is available only at FeedEnd.
                            if (feed.Count != null)
                            {
                                textWriter.WriteLine("Count: " + feed.Count);
                            }
                            if (feed.NextPageLink != null)
                            {
                                textWriter.WriteLine("NextPageLink: " + feed.NextPageLink.AbsoluteUri);
                            }
                            textWriter.Indent--;
                            break;

                        case ODataReaderState.EntryStart:
                            textWriter.WriteLine("ODataEntry:");
                            textWriter.Indent++;
                            break;

                        case ODataReaderState.EntryEnd:
                            // Entry details are written at EntryEnd, when properties are
                            // available. So they appear after any nested navigation links already
                            // written under the "ODataEntry:" heading.
                            ODataEntry entry = (ODataEntry)reader.Item;
                            textWriter.WriteLine("TypeName: " + (entry.TypeName ?? "<null>"));
                            textWriter.WriteLine("Id: " + (entry.Id ?? "<null>"));
                            if (entry.ReadLink != null)
                            {
                                textWriter.WriteLine("ReadLink: " + entry.ReadLink.AbsoluteUri);
                            }
                            if (entry.EditLink != null)
                            {
                                textWriter.WriteLine("EditLink: " + entry.EditLink.AbsoluteUri);
                            }
                            if (entry.MediaResource != null)
                            {
                                textWriter.Write("MediaResource: ");
                                WriteValue(textWriter, entry.MediaResource);
                            }
                            WriteProperties(textWriter, entry.Properties);
                            textWriter.Indent--;
                            break;

                        case ODataReaderState.NavigationLinkStart:
                            ODataNavigationLink navigationLink1 = (ODataNavigationLink)reader.Item;
                            textWriter.WriteLine(navigationLink1.Name + ": ODataNavigationLink: ");
                            textWriter.Indent++;
                            break;

                        case ODataReaderState.NavigationLinkEnd:
                            ODataNavigationLink navigationLink2 = (ODataNavigationLink)reader.Item;
                            // A navigation link without a URL is shown as "<null>".
                            textWriter.WriteLine("Url: " + (navigationLink2.Url == null ? "<null>" : navigationLink2.Url.AbsoluteUri));
                            textWriter.Indent--;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes a "Properties:" heading and then each name and value one level deeper. The indent
        /// returns to its starting level afterwards.
        /// </summary>
        private static void WriteProperties(IndentedTextWriter writer, IEnumerable<ODataProperty> properties)
        {
            writer.WriteLine("Properties:");
            writer.Indent++;
            foreach (ODataProperty property in properties)
            {
                writer.Write(property.Name + ": ");
                // ReSharper disable once AssignNullToNotNullAttribute
                WriteValue(writer, property.Value);
            }
            writer.Indent--;
        }

        /// <summary>
        /// Writes one value on the current line and recurses for complex values and collections.
        /// Every Indent++ is paired with an Indent--, so callers keep their own level.
        /// </summary>
        private static void WriteValue(IndentedTextWriter writer, object value)
        {
            ODataComplexValue complexValue = value as ODataComplexValue;
            ODataCollectionValue collectionValue;
// ReSharper disable once UseNullPropagation
            if (complexValue != null)
            {
                writer.WriteLine("ODataComplexValue");
                writer.Indent++;
                writer.WriteLine("TypeName: " + (complexValue.TypeName ?? "<null>"));
                WriteProperties(writer, complexValue.Properties);
                writer.Indent--;
            }
            else if ((collectionValue = value as ODataCollectionValue) != null)
            {
                // Collection values are labelled "ODataMultiValue", and their items are written
                // two levels deeper than the label.
                writer.WriteLine("ODataMultiValue");
                writer.Indent++;
                writer.WriteLine("TypeName: " + (collectionValue.TypeName ?? "<null>"));
                writer.WriteLine("Items:");
                writer.Indent++;
                foreach (object item in collectionValue.Items)
                {
                    WriteValue(writer, item);
                }
                writer.Indent--;
                writer.Indent--;
            }
            else
            {
                ODataStreamReferenceValue streamReferenceValue = value as ODataStreamReferenceValue;
                if (streamReferenceValue != null)
                {
                    writer.WriteLine("ODataStreamReferenceValue");
                    writer.Indent++;
                    if (streamReferenceValue.ReadLink != null)
                    {
                        writer.WriteLine("ReadLink: " + streamReferenceValue.ReadLink.AbsoluteUri);
                    }
                    if (streamReferenceValue.EditLink != null)
                    {
                        writer.WriteLine("EditLink: " + streamReferenceValue.EditLink.AbsoluteUri);
                    }
                    writer.Indent--;
                }
                else if (value == null)
                    writer.WriteLine("null");
                else
                    writer.WriteLine(value.ToString());
            }
        }

        /// <summary>
        /// Tracks what the innermost open item is while ReadEntryList walks the payload.
        /// PSUEDO_FEED marks a list created for a lone entry, either the top-level entry or an
        /// expanded single navigation target, so it can be closed at the matching end event.
        /// </summary>
        private enum ODATA_STATE
        {
            FEED,
            PSUEDO_FEED,
            ENTRY
        }

        /// <summary>
        /// Adds the model and version that ReadEntryList needs when the base class asks for further
        /// pages.
        /// </summary>
        public class ReadListResult : ODataUtilitiesBase.ReadListResult
        {
            private readonly IEdmModel model;
            private readonly ODataVersion oDataVersion;
            internal ReadListResult(ConnectionFull connection, IEdmModel model, ODataVersion version, EntryList rootEntries, ODataUtilitiesV123 utilities)
                : base(connection, rootEntries, utilities)
            {
                this.model = model;
                this.oDataVersion = version;
            }

            /// <summary>
            /// Finds the list whose next-page URI should be followed and reads that page with the
            /// same connection, model and version. The new entries and next link are merged into
            /// the list, and then every root entry is added to FlatResults.
            /// </summary>
            protected override void ReadNextBlock()
            {
                EntryList nextBlock = GetDeepestNextUri(rootEntries);
// ReSharper disable once UseNullPropagation
// ReSharper disable once ConditionIsAlwaysTrueOrFalse
                if (nextBlock == null)
                {
                    // Thrown when no list with a next-page URI can be found in the entry tree.
                    throw new ApplicationException("Returned data is in an incorrect paged feed layout.");
                }
                EntryList end = Utilities.ReadEntryList(connection, nextBlock.NextUri, model, oDataVersion);
                nextBlock.AssignEntriesAndNext(end);
                foreach (ResultEntry entry in rootEntries.Entries)
                    FlatResults.Add(entry);
            }
        }
    }
}
