/*
 * Shared base for OData helpers. Its static functions normalize query text: they add a $top limit,
 * map type names to DbType and rewrite NAME=VALUE parameters into quoted URI literals. Abstract
 * members leave reading, literal conversion and URI building to a versioned subclass. Read results
 * arrive as EntryList trees of ResultEntry rows whose properties may hold nested feeds;
 * ReadListResult flattens them into FlatResults and calls the subclass's ReadNextBlock whenever a
 * caller asks for an index not yet loaded while any list in the tree still has a next-page URI.
 * The message-size limit is read once in the static constructor and applied by the V4 metadata
 * reader.
 */
using System;
using System.IO;
using net.obteren.xmlreport;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using log4net;
using net.obteren.util;
using OblaLor.net.obteren.datasource.abstract_datasource;
using OblaLor.net.obteren.AccessProviders;
using OblaLor.net.obteren.AccessProviders.protocols;

namespace LorriNex.net.obteren.odata
{
    public abstract class ODataUtilitiesBase
    {
        #region static members

        public const string PARAM_MARKER = "~^|";

        protected static readonly ILog log = LogManager.GetLogger(typeof(ODataUtilitiesBase));
        public static readonly long MAX_MESSAGE_SIZE = 500000000;

        /// <summary>
        /// Runs once before the class is first used; when the odata.max-message-size property is
        /// empty or missing, MAX_MESSAGE_SIZE keeps its 500000000 default, otherwise the text is
        /// passed to Int64.TryParse with the field as its out target.
        /// </summary>
        static ODataUtilitiesBase()
        {
            string ignorePattern = ObriTro.getProperty("odata.max-message-size");
            if (!String.IsNullOrEmpty(ignorePattern))
                Int64.TryParse(ignorePattern, out MAX_MESSAGE_SIZE);
        }

        /// <summary>
        /// "byte[]" in any letter case gives Binary; any other name must match a DbType member
        /// exactly because ignoreCase is false, so "Int32" gives Int32 while "int32" throws inside
        /// Enum.Parse and falls back to Object. A null name also lands in the catch and yields
        /// Object.
        /// </summary>
        public static DbType TypeNameToDbType(string typeName)
        {
            try
            {
                if (typeName.ToLower() == "byte[]")
                    return DbType.Binary;
                return (DbType)Enum.Parse(typeof(DbType), typeName, false);
            }
            catch (Exception)
            {
                return DbType.Object;
            }
        }

        /// <summary>
        /// A query that already contains "$top=" anywhere is returned unchanged; otherwise the
        /// separator depends on whether a query string exists, so ("People", 10) gives
        /// "People?$top=10" and ("People?$filter=x", 10) gives "People?$filter=x&amp;$top=10".
        /// </summary>
        public static string SelectTopN(string query, int maxRows)
        {
            if (query.Contains("$top="))
                return query;
            
            string topN = String.Format("$top={0}", maxRows);
            topN = query.Contains("?") ? "&" + topN : "?" + topN;
            return query + topN;
        }

        /// <summary>
        /// Formats a query parameter to be used in a URI by converting the value to a URI literal.
        /// </summary>
        /// <param name="param">Parameter in NAME=VALUE format where VALUE is a string.</param>
        /// <returns>String that conforms to what ODataV4 expects in a URI.</returns>
        protected static string formatIntParam(string param)
        {
            // At most one quote is stripped from each end, so "n='5'" becomes "n=5" and "n=5" is
            // returned unchanged.
            var strs = param.Split('=');
            if (strs[1].StartsWith("'"))
                strs[1] = strs[1].Substring(1);
            if (strs[1].EndsWith("'"))
                strs[1] = strs[1].Substring(0, strs[1].Length - 1);
            return String.Format("{0}={1}", strs[0], strs[1]);
        }

        /// <summary>
        /// Formats a query parameter to be used in a URI by converting the value to a URI literal.
        /// </summary>
        /// <param name="param">Parameter in NAME=VALUE format where VALUE is a string.</param>
        /// <returns>String that conforms to what ODataV4 expects in a URI.</returns>
        protected static string formatStringParam(string param)
        {
            // Splitting into at most two parts keeps any '=' inside the value. A doubled quote at
            // either end is cut to one and a missing quote is added, so "name=abc" and
            // "name=''abc''" both become "name='abc'".
            var strs = param.Split(new[] { '=' }, 2);
            if (strs[1].StartsWith("''"))
                strs[1] = strs[1].Substring(1);
            else if (!strs[1].StartsWith("'"))
                strs[1] = "'" + strs[1];
            if (strs[1].EndsWith("''"))
                strs[1] = strs[1].Substring(0, strs[1].Length - 1);
            if (!strs[1].EndsWith("'"))
                strs[1] = strs[1] + "'";
            return String.Format("{0}={1}", strs[0], strs[1]);
        }

        /// <summary>
        /// Formats a query parameter to be used in a URI by converting the value to a URI literal.
        /// </summary>
        /// <param name="param">Parameter in NAME=VALUE format where VALUE is a string.</param>
        /// <returns>String that conforms to what ODataV4 expects in a URI.</returns>
        protected static string formatGuidParam(string param)
        {
            var strs = param.Split('=');
            // A value starting with guid and two quotes is cut back to a leading quote, which the
            // next step drops; the bare value is then wrapped again, so "id=abc" and "id='abc'"
            // both end as "id=guid'abc'".
            if (strs[1].StartsWith("guid''"))
                strs[1] = strs[1].Substring(5, strs[1].Length - 5);
            if (strs[1].StartsWith("'"))
                strs[1] = strs[1].Substring(1);
            if (strs[1].EndsWith("'"))
                strs[1] = strs[1].Substring(0, strs[1].Length - 1);
            if (!strs[1].StartsWith("guid'"))
                strs[1] = "guid'" + strs[1];
            if (!strs[1].EndsWith("'"))
                strs[1] = strs[1] + "'";
            return String.Format("{0}={1}", strs[0], strs[1]);
        }

        /// <summary>
        /// Formats a query parameter to be used in a URI by converting the value to a URI literal.
        /// </summary>
        /// <param name="param">Parameter in NAME=VALUE format where VALUE is a string.</param>
        /// <returns>String that conforms to what ODataV4 expects in a URI.</returns>
        protected static string formatDateTimeParam(string param)
        {
            var strs = param.Split('=');
            // Cutting nine characters from a value that starts with datetime and two quotes leaves
            // one quote for the next step to drop; the bare value is then wrapped, so "d=v" and
            // "d='v'" both become "d=datetime'v'".
            if (strs[1].StartsWith("datetime''"))
                strs[1] = strs[1].Substring(9);
            if (strs[1].StartsWith("'"))
                strs[1] = strs[1].Substring(1);
            if (strs[1].EndsWith("'"))
                strs[1] = strs[1].Substring(0, strs[1].Length - 1);
            if (!strs[1].StartsWith("datetime'"))
                strs[1] = "datetime'" + strs[1];
            if (!strs[1].EndsWith("'"))
                strs[1] = strs[1] + "'";
            return String.Format("{0}={1}", strs[0], strs[1]);
        }

        /// <summary>
        /// Formats a query parameter to be used in a URI by converting the value to a URI literal.
        /// </summary>
        /// <param name="param">Parameter in NAME=VALUE format where VALUE is a string.</param>
        /// <returns>String that conforms to what ODataV4 expects in a URI.</returns>
        protected static string formatBinaryParam(string param)
        {
            var strs = param.Split(new[] { '=' }, 2);
            // X'' loses all three characters while binary'' loses seven, leaving a quote for the
            // next step to remove. A value already written as X'..' keeps its X prefix and only
            // gets its trailing quote back, so "b=X'0A'" stays "b=X'0A'" while "b=0A" becomes
            // "b=binary'0A'".
            if (strs[1].StartsWith("X''"))
                strs[1] = strs[1].Substring(3);
            else if (strs[1].StartsWith("binary''"))
                strs[1] = strs[1].Substring(7);
            if (strs[1].StartsWith("'"))
                strs[1] = strs[1].Substring(1);
            if (strs[1].EndsWith("'"))
                strs[1] = strs[1].Substring(0, strs[1].Length - 1);
            if (!strs[1].StartsWith("binary'") && !strs[1].StartsWith("X'"))
                strs[1] = "binary'" + strs[1];
            if (!strs[1].EndsWith("'"))
                strs[1] = strs[1] + "'";
            return String.Format("{0}={1}", strs[0], strs[1]);
        }
        #endregion

        #region public methods
        /// <summary>
        /// Converts a complex value into a string representation so it can go to the report.
        /// </summary>
        public abstract string Convert(object complexValue);

        /// <summary>
        /// Converts a value into the actual type for the item.
        /// </summary>
        /// <param name="type">Type such as DateTime.</param>
        /// <param name="var">Result value to convert. May be null.</param>
        /// <returns>Result var adjusted for type. I.e., if type is DateTime and var is a string this will be the corresponding DateTime value.</returns>
        public abstract object Convert(object type, object var);

        public abstract string ConvertToUriLiteral(object objResult, object oDataVersionObj, object modelObj);
        public abstract string BuildUri(string rootUri, string selectUri, List<object> parameters, object model, object version);
        internal abstract void LogResponse(StreamWriter outputWriter, BaseFullAccessProvider.ConnectionFull connection, string url, object model, object oDataVersion);
        public abstract ReadListResult ReadList(BaseFullAccessProvider.ConnectionFull connection, string uri, object model, object oDataVersion);
        public abstract EntryList ReadEntryList(BaseFullAccessProvider.ConnectionFull connection, string uri, object model, object oDataVersion);
        /// <summary>
        /// Convenience overload that reads without forcing binary output.
        /// </summary>
        public object ReadValue(BaseFullAccessProvider.ConnectionFull connection, string uri, object model, object oDataVersion)
        {
            return ReadValue(connection, uri, model, oDataVersion, false);
        }
        public abstract object ReadValue(BaseFullAccessProvider.ConnectionFull connection, string uri, object model, object oDataVersion, bool forceToBinaryOutput);
        public abstract object GetAsComplexValue(object rtn);

        /// <summary>
        /// Reads bytes from a stream and shoves into a byte array.
        /// </summary>
        /// <param name="stream">Input stream.</param>
        /// <returns>Stream conversted to a byte array.</returns>
        protected static byte[] ReadBinaryValue(Stream stream)
        {
            byte[] buffer;
            int cBlock = 4096;
            long totalBytes = 0;

            var lst = new List<ByteBuffer>();
            int cbRead;
            // Reads 4096-byte blocks until Read returns 0. Each block records how many bytes it
            // really holds, since Read may fill less than the buffer; the final zero-length block
            // is kept but copies nothing.
            do
            {
                buffer = new byte[cBlock];
                cbRead = stream.Read(buffer, 0, buffer.Length);
                totalBytes += cbRead;
                lst.Add(new ByteBuffer { buffer = buffer, length = cbRead });
            }
            while (cbRead > 0);

            // The second pass copies only the counted bytes, so a 5000-byte stream read as 4096 +
            // 904 + 0 yields one contiguous 5000-byte array.
            buffer = new byte[totalBytes];
            int ofs = 0;
            for (int i = 0; i < lst.Count; i++)
            {
                Buffer.BlockCopy(lst[i].buffer, 0, buffer, ofs, lst[i].length);
                ofs += lst[i].length;
            }
            return buffer;
        }
        #endregion

        #region support classes
        /// <summary>
        /// Paged view over an EntryList tree. FlatResults holds the rows loaded so far, and every
        /// accessor first calls ReadIfNeeded so that more pages are requested only when the index
        /// asked for lies past the end. ReadNext and Seek consume rows from the front, so indexes
        /// are relative to the rows that remain.
        /// </summary>
        public abstract class ReadListResult : IDisposable
        {
            protected readonly BaseFullAccessProvider.ConnectionFull connection;
            /// <summary>
            /// Root of the result tree: its NextUri and those of its nested feeds decide whether
            /// more pages exist, and Close clears its entries.
            /// </summary>
            protected readonly EntryList rootEntries;

            protected readonly ODataUtilitiesBase Utilities;

            protected abstract void ReadNextBlock();

            internal ReadListResult(BaseFullAccessProvider.ConnectionFull connection, EntryList rootEntries, ODataUtilitiesBase utilities)
            {
                Utilities = utilities;
                this.connection = connection;
                this.rootEntries = rootEntries;
                FlatResults = new List<ResultEntry>();
                // Rows are flattened at construction, so FlatResults already holds the first page
                // before any accessor runs.
                CreateFlatResults(rootEntries);
            }

            public List<ResultEntry> FlatResults { get; }

            public ResultEntry this[int index]
            {
                get
                {
                    ReadIfNeeded(index);
                    return FlatResults[index];
                }
            }

            public bool HasEntry
            {
                get
                {
                    // Tries to load a row first, so an empty first page that is followed by
                    // further pages still reports true.
                    ReadIfNeeded(0);
                    return FlatResults.Count > 0;
                }
            }

            private bool HaveNextUri => _HaveNextUri(rootEntries);

            public void Dispose()
            {
                Close();
            }

            /// <summary>
            /// Rows without nested feeds are added as the same instance. A row with feeds is
            /// replaced by a copy built from its RootUriEntry, so the copy's UriEntry equals that
            /// root URI. The copy holds the original properties followed by one ResultProperty per
            /// feed, named after the feed and holding the feed's EntryList as its value.
            /// </summary>
            private void CreateFlatResults(EntryList entries)
            {
                foreach (var rslt in entries.Entries)
                {
                    if (!rslt.HaveFeeds)
                        FlatResults.Add(rslt);
                    else
                    {
                        var copy = new ResultEntry(rslt.RootUriEntry);
                        var list = new List<ResultProperty>();
                        list.AddRange(rslt.Properties);
                        foreach (var sub in rslt.Feeds)
                        {
                            var rsltProp = new ResultProperty(sub.Name, sub);
                            list.Add(rsltProp);
                        }
                        copy.Properties = list;
                        FlatResults.Add(copy);
                    }
                }
            }

            /// <summary>
            /// Removes and returns the first row's properties; if no row remains after paging,
            /// FlatResults[0] throws ArgumentOutOfRangeException.
            /// </summary>
            public IList<ResultProperty> ReadNext()
            {
                ReadIfNeeded(0);
                var rtn = FlatResults[0].Properties;
                FlatResults.RemoveAt(0);
                return rtn;
            }

            /// <summary>
            /// Loads until index numEntries exists, then drops numEntries rows from the front; with
            /// five rows loaded, Seek(3) leaves two. Having fewer rows than numEntries makes
            /// RemoveAt throw.
            /// </summary>
            public void Seek(int numEntries)
            {
                ReadIfNeeded(numEntries);
                for (int i = 0; i < numEntries; i++)
                    FlatResults.RemoveAt(0);
            }

            public bool HasEntryAt(int index)
            {
                ReadIfNeeded(index);
                return FlatResults.Count > index;
            }

            public string GetUri(int index)
            {
                ReadIfNeeded(index);
                return FlatResults[index].UriEntry;
            }

            public string GetRootUri(int index)
            {
                ReadIfNeeded(index);
                return FlatResults[index].RootUriEntry;
            }

            /// <summary>
            /// The loop stops only when enough rows exist or no next URI remains anywhere in the
            /// tree, so each ReadNextBlock call has to add rows or clear a next URI for it to
            /// finish.
            /// </summary>
            private void ReadIfNeeded(int index)
            {
                while (FlatResults.Count <= index && HaveNextUri)
                    ReadNextBlock();
            }

            /// <summary>
            /// Depth-first search: returns true when this list has a next URI or when any feed of
            /// any entry has one at any depth.
            /// </summary>
            private static bool _HaveNextUri(EntryList entries)
            {
                if (!String.IsNullOrEmpty(entries.NextUri))
                    return true;

                foreach (var ent in entries.Entries.Where(ent => ent.HaveFeeds))
                    if (ent.Feeds.Any(feed => _HaveNextUri(feed)))
                        return true;
                return false;
            }

            /// <summary>
            /// This does a hard bail out when we hit trouble.
            /// To sort we need to do it all.
            /// </summary>
            protected static EntryList GetDeepestNextUri(EntryList entries)
            {
                // Each feed is searched recursively, and only results that still have a next URI
                // are kept. More than one such feed throws. Exactly one is returned in preference
                // to this list, so a nested feed's next page comes before the outer one; otherwise
                // this list is returned if it has its own next URI, and null if not. For example,
                // a root with its own next URI and one paged inner feed returns that feed.
                var list = new List<EntryList>();
                foreach (var ent in entries.Entries.Where(ent => ent.HaveFeeds))
                {
                    foreach (var sub in ent.Feeds)
                    {
                        var deepest = GetDeepestNextUri(sub);
                        if (deepest != null && !String.IsNullOrEmpty(deepest.NextUri))
                            list.Add(deepest);
                    }
                }
                if (list.Count > 1)
                    throw new ApplicationException("This version does not support peer paged feeds.");
                if (list.Count == 1)
                    return list[0];
                if (!String.IsNullOrEmpty(entries.NextUri))
                    return entries;
                return null;
            }

            /// <summary>
            /// Clears both the loaded rows and the root's entry list; Dispose routes here.
            /// </summary>
            public void Close()
            {
                FlatResults.Clear();
                rootEntries.Close();
            }
        }

        /// <summary>
        /// One named list of rows plus the URI of its next page; a null NextUri means there is no
        /// further page.
        /// </summary>
        public class EntryList
        {
            public EntryList(string name)
            {
                Name = name;
                Entries = new List<ResultEntry>();
                NextUri = null;
            }

            public string Name { get; }
            public List<ResultEntry> Entries { get; private set; }
            public string NextUri { get; internal set; }

            public void Close()
            {
                Entries.Clear();
            }

            /// <summary>
            /// Takes src's Entries by reference rather than copying it, so both EntryLists then
            /// share one list and Close on either clears it for both.
            /// </summary>
            public void AssignEntriesAndNext(EntryList src)
            {
                Entries = src.Entries;
                NextUri = src.NextUri;
            }
        }

        /// <summary>
        /// A row with its properties, its own URI and the URI of the root row it came from; nested
        /// feeds are attached through AddFeed.
        /// </summary>
        public class ResultEntry
        {
            /// <summary>
            /// Uses one URI for both UriEntry and RootUriEntry.
            /// </summary>
            public ResultEntry(string uriEntry)
            {
                UriEntry = RootUriEntry = uriEntry;
                Feeds = null;
            }

            public ResultEntry(string rootUriEntry, string uriEntry)
            {
                RootUriEntry = rootUriEntry;
                UriEntry = uriEntry;
            }

            public IList<ResultProperty> Properties { get; set; }
            public string UriEntry { get; protected internal set; }
            public string RootUriEntry { get; protected internal set; }
            public List<EntryList> Feeds { get; private set; }
            /// <summary>
            /// False both when no feed was ever added and Feeds is still null, and when the list is
            /// empty.
            /// </summary>
            public bool HaveFeeds => Feeds != null && Feeds.Count > 0;
            public void AddFeed(EntryList entry)
            {
                if (Feeds == null)
                    Feeds = new List<EntryList>();
                Feeds.Add(entry);
            }
        }

        /// <summary>
        /// Property whose Value is a list of sub-properties; ToString joins each sub-property's
        /// ToString with no separator.
        /// </summary>
        public class ResultComplexValue : ResultProperty
        {
            public ResultComplexValue(string name, IList<ResultProperty> properties) : base(name, properties)
            {
            }
            public IList<ResultProperty> Properties => (IList<ResultProperty>)Value;
            public override string ToString()
            {
                var ret = new System.Text.StringBuilder();
                foreach (var rp in Properties)
                    ret.Append(rp);
                return ret.ToString();
            }
        }

        public class ResultCollectionValue : ResultProperty
        {
            public ResultCollectionValue(string name, IList<object> value) : base(name, value)
            {
            }
            /// <summary>
            /// Casts Value back to the list passed to the constructor.
            /// </summary>
            public IList<object> Values
            {
                get
                {
                    Ixberia.net.obteren.utils.Trap.trap();
                    return (IList<object>)Value;
                }
            }
        }

        public class ResultProperty
        {
            public ResultProperty(string name, object value)
            {
                Name = name;
                Value = value;
            }
            public string Name { get; }
            public object Value { get; }

            /// <summary>
            /// Only a Value that is a List&lt;ResultProperty&gt; is flattened; anything else,
            /// including other IList types, is returned as it is. Each sub-property becomes
            /// "Name:value;", using its own FlatValue trimmed and showing null as empty, so [A=1,
            /// B=null] gives "A:1;B:;" and C holding [x=1] gives "C:x:1;;".
            /// </summary>
            public object FlatValue
            {
                get
                {
                    var complexValue = Value as List<ResultProperty>;
                    if (complexValue == null)
                        return Value;
                    var sb = new System.Text.StringBuilder();
                    foreach (var prop in complexValue)
                        sb.Append(String.Format("{0}:{1};", prop.Name, (prop.FlatValue?.ToString() ?? String.Empty).Trim()));
                    return sb.ToString();
                }
            }

            public override string ToString()
            {
                return Value.ToString();
            }
        }

        /// <summary>
        /// One block read by ReadBinaryValue; length is the count Read returned, which may be below
        /// buffer.Length.
        /// </summary>
        protected struct ByteBuffer
        {
            public byte[] buffer;
            public int length;
        }

        private enum ODATA_STATE
        {
            FEED,
            PSUEDO_FEED,
            ENTRY
        }

        #endregion
    }
}
