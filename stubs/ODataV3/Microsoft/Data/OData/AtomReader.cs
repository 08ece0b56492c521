// Replacement for Microsoft.Data.OData (OData v1-3): the reader of an Atom feed or entry. It walks the reply and
// reports, in document order, a feed's start and end, each entry's start, its navigation links (with their inline
// feed or entry) and its end; property values are typed by their m:type, else by the model's type of the entry.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Data.Edm;

namespace Microsoft.Data.OData
{
    /// <summary>
    /// Unlike the library's reader, which reads the XML as it goes, this stub builds every event up
    /// front, so a malformed value throws from CreateODataFeedReader or CreateODataEntryReader, not
    /// from Read.
    /// </summary>
    internal sealed class AtomReader : ODataReader
    {
        internal static readonly XNamespace Atom = "http://www.w3.org/2005/Atom";
        internal static readonly XNamespace D = "http://schemas.microsoft.com/ado/2007/08/dataservices";
        internal static readonly XNamespace M = "http://schemas.microsoft.com/ado/2007/08/dataservices/metadata";
        private const string RelatedPrefix = "http://schemas.microsoft.com/ado/2007/08/dataservices/related/";

        private readonly List<KeyValuePair<ODataReaderState, ODataItem>> events = new List<KeyValuePair<ODataReaderState, ODataItem>>();
        private readonly EdmModel model;
        private int position = -1;

        internal AtomReader(XElement root, EdmModel model, bool feed)
        {
            this.model = model;
            if (feed)
            {
                if (root.Name != Atom + "feed")
                    throw new ODataException("The reply is not a feed: " + root.Name);
                AddFeed(root);
            }
            else
            {
                if (root.Name != Atom + "entry")
                    throw new ODataException("The reply is not an entry: " + root.Name);
                AddEntry(root);
            }
        }

        public override ODataReaderState State
        {
            get
            {
                if (position < 0)
                    return ODataReaderState.Start;
                return position < events.Count ? events[position].Key : ODataReaderState.Completed;
            }
        }

        public override ODataItem Item
        {
            get { return position >= 0 && position < events.Count ? events[position].Value : null; }
        }

        /// <summary>
        /// Reading past the end keeps returning false here, while the library's reader throws an
        /// ODataException when read in the Completed state.
        /// </summary>
        public override bool Read()
        {
            if (position < events.Count)
                position++;
            return position < events.Count;
        }

        private void AddFeed(XElement feed)
        {
            ODataFeed item = new ODataFeed { Id = (string)feed.Element(Atom + "id") };
            string count = (string)feed.Element(M + "count");
            if (count != null)
                item.Count = long.Parse(count, CultureInfo.InvariantCulture);
            events.Add(new KeyValuePair<ODataReaderState, ODataItem>(ODataReaderState.FeedStart, item));
            foreach (XElement entry in feed.Elements(Atom + "entry"))
                AddEntry(entry);
            XElement next = feed.Elements(Atom + "link").FirstOrDefault(l => (string)l.Attribute("rel") == "next");
            if (next != null)
                item.NextPageLink = Resolve(next, (string)next.Attribute("href"));
            events.Add(new KeyValuePair<ODataReaderState, ODataItem>(ODataReaderState.FeedEnd, item));
        }

        private void AddEntry(XElement entry)
        {
            XElement category = entry.Elements(Atom + "category").FirstOrDefault();
            ODataEntry item = new ODataEntry
            {
                Id = (string)entry.Element(Atom + "id"),
                TypeName = category == null ? null : (string)category.Attribute("term")
            };
            events.Add(new KeyValuePair<ODataReaderState, ODataItem>(ODataReaderState.EntryStart, item));
            foreach (XElement link in entry.Elements(Atom + "link"))
            {
                string rel = (string)link.Attribute("rel");
                string href = (string)link.Attribute("href");
                if (rel == "self")
                    item.ReadLink = Resolve(link, href);
                else if (rel == "edit")
                    item.EditLink = Resolve(link, href);
                else if (rel != null && rel.StartsWith(RelatedPrefix, StringComparison.Ordinal))
                {
                    string type = (string)link.Attribute("type") ?? "";
                    ODataNavigationLink nav = new ODataNavigationLink
                    {
                        Name = rel.Substring(RelatedPrefix.Length),
                        Url = Resolve(link, href),
                        IsCollection = type.Contains("type=feed") ? true : type.Contains("type=entry") ? (bool?)false : null
                    };
                    events.Add(new KeyValuePair<ODataReaderState, ODataItem>(ODataReaderState.NavigationLinkStart, nav));
                    XElement inline = link.Element(M + "inline");
                    if (inline != null)
                    {
                        foreach (XElement inner in inline.Elements())
                        {
                            if (inner.Name == Atom + "feed")
                                AddFeed(inner);
                            else if (inner.Name == Atom + "entry")
                                AddEntry(inner);
                        }
                    }
                    events.Add(new KeyValuePair<ODataReaderState, ODataItem>(ODataReaderState.NavigationLinkEnd, nav));
                }
            }
            XElement content = entry.Element(Atom + "content");
            XElement properties = entry.Element(M + "properties");
            if (content != null && content.Attribute("src") != null)
                item.MediaResource = new ODataStreamReferenceValue { ReadLink = Resolve(content, (string)content.Attribute("src")), ContentType = (string)content.Attribute("type") };
            else if (content != null)
                properties = content.Element(M + "properties") ?? properties;
            item.Properties = properties == null ? new List<ODataProperty>()
                : properties.Elements().Where(e => e.Name.Namespace == D).Select(e => new ODataProperty { Name = e.Name.LocalName, Value = ReadValue(e, model == null ? null : model.FindPropertyType(item.TypeName, e.Name.LocalName)) }).ToList();
            events.Add(new KeyValuePair<ODataReaderState, ODataItem>(ODataReaderState.EntryEnd, item));
        }

        /// <summary>
        /// A property element's value: null (m:null), a complex value (child elements, or a type that is not Edm.*),
        /// a collection (Collection(...) with d:element items) or a primitive of its type (m:type, else the type the
        /// model gives, else a string).
        /// </summary>
        internal static object ReadValue(XElement element, IEdmTypeReference modelType)
        {
            if ((string)element.Attribute(M + "null") == "true")
                return null;
            string type = (string)element.Attribute(M + "type") ?? (modelType == null ? null : modelType.FullName);
            if (type != null && type.StartsWith("Collection(", StringComparison.Ordinal))
            {
                string itemType = type.Substring(11, type.Length - 12);
                return new ODataCollectionValue
                {
                    TypeName = type,
                    Items = element.Elements().Select(e => ReadValue(e, new EdmTypeRef((string)e.Attribute(M + "type") ?? itemType, true))).ToList()
                };
            }
            if (element.HasElements || (type != null && !type.StartsWith("Edm.", StringComparison.Ordinal)))
            {
                return new ODataComplexValue
                {
                    TypeName = type,
                    Properties = element.Elements().Select(e => new ODataProperty { Name = e.Name.LocalName, Value = ReadValue(e, null) }).ToList()
                };
            }
            return ParsePrimitive(element.Value, type ?? "Edm.String");
        }

        /// <summary>A primitive value from its Atom text.</summary>
        internal static object ParsePrimitive(string text, string type)
        {
            switch (EdmModel.PrimitiveKindOf(type))
            {
                case EdmPrimitiveTypeKind.Boolean: return XmlConvert.ToBoolean(text);
                case EdmPrimitiveTypeKind.Byte: return XmlConvert.ToByte(text);
                case EdmPrimitiveTypeKind.SByte: return XmlConvert.ToSByte(text);
                case EdmPrimitiveTypeKind.Int16: return XmlConvert.ToInt16(text);
                case EdmPrimitiveTypeKind.Int32: return XmlConvert.ToInt32(text);
                case EdmPrimitiveTypeKind.Int64: return XmlConvert.ToInt64(text);
                case EdmPrimitiveTypeKind.Decimal: return XmlConvert.ToDecimal(text);
                case EdmPrimitiveTypeKind.Double: return XmlConvert.ToDouble(text);
                case EdmPrimitiveTypeKind.Single: return XmlConvert.ToSingle(text);
                case EdmPrimitiveTypeKind.Guid: return XmlConvert.ToGuid(text);
                case EdmPrimitiveTypeKind.DateTime: return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
                case EdmPrimitiveTypeKind.DateTimeOffset: return XmlConvert.ToDateTimeOffset(text);
                case EdmPrimitiveTypeKind.Time: return XmlConvert.ToTimeSpan(text);
                case EdmPrimitiveTypeKind.Binary: return Convert.FromBase64String(text);
                default: return text;
            }
        }

        /// <summary>An href resolved against the xml:base in scope.</summary>
        private static Uri Resolve(XElement element, string href)
        {
            if (href == null)
                return null;
            Uri uri = new Uri(href, UriKind.RelativeOrAbsolute);
            if (uri.IsAbsoluteUri)
                return uri;
            XNamespace xml = XNamespace.Xml;
            Uri baseUri = null;
            foreach (XElement e in element.AncestorsAndSelf().Reverse())
            {
                string b = (string)e.Attribute(xml + "base");
                if (b != null)
                    baseUri = baseUri == null ? new Uri(b, UriKind.RelativeOrAbsolute) : new Uri(baseUri, b);
            }
            return baseUri != null && baseUri.IsAbsoluteUri ? new Uri(baseUri, uri) : uri;
        }
    }
}
