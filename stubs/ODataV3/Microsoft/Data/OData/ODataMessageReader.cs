// Replacement for Microsoft.Data.OData (OData v1-3): ODataMessageReader, which reads a reply of a service: it takes
// the reply in (no more than the quota, and no higher DataServiceVersion than the settings allow), tells what it
// holds from its content type and root element, and reads it as a feed or entry, a property, a raw value, an error
// or a metadata document.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Data.Edm;

namespace Microsoft.Data.OData
{
    public sealed class ODataMessageReader : IDisposable
    {
        private readonly IODataResponseMessage message;
        private readonly ODataMessageReaderSettings settings;
        private readonly EdmModel model;
        private byte[] content;
        private XDocument document;

        public ODataMessageReader(IODataResponseMessage responseMessage, ODataMessageReaderSettings settings)
            : this(responseMessage, settings, null)
        {
        }

        /// <summary>
        /// This stub does not check responseMessage for null, unlike the library, which throws
        /// ArgumentNullException.
        /// </summary>
        public ODataMessageReader(IODataResponseMessage responseMessage, ODataMessageReaderSettings settings, IEdmModel model)
        {
            message = responseMessage;
            this.settings = settings ?? new ODataMessageReaderSettings();
            this.model = model as EdmModel;
        }

        /// <summary>The kinds the reply holds (none if it is none of them).</summary>
        public IEnumerable<ODataPayloadKindDetectionResult> DetectPayloadKind()
        {
            string contentType = (message.GetHeader("Content-Type") ?? "").ToLowerInvariant();
            if (contentType.StartsWith("text/plain"))
                return new[] { new ODataPayloadKindDetectionResult(ODataPayloadKind.Value, ODataFormat.RawValue) };
            if (contentType.Contains("xml"))
            {
                XElement root;
                try
                {
                    root = Document.Root;
                }
                catch (XmlException)
                {
                    return new ODataPayloadKindDetectionResult[0];
                }
                if (root.Name == AtomReader.Atom + "feed")
                    return new[] { new ODataPayloadKindDetectionResult(ODataPayloadKind.Feed, ODataFormat.Atom) };
                if (root.Name == AtomReader.Atom + "entry")
                    return new[] { new ODataPayloadKindDetectionResult(ODataPayloadKind.Entry, ODataFormat.Atom) };
                if (root.Name == AtomReader.M + "error")
                    return new[] { new ODataPayloadKindDetectionResult(ODataPayloadKind.Error, ODataFormat.Atom) };
                if (root.Name.LocalName == "Edmx")
                    return new[] { new ODataPayloadKindDetectionResult(ODataPayloadKind.MetadataDocument, ODataFormat.Metadata) };
                if (root.Name.Namespace == AtomReader.D)
                    return new[] { new ODataPayloadKindDetectionResult(ODataPayloadKind.Property, ODataFormat.Atom) };
                return new ODataPayloadKindDetectionResult[0];
            }
            // Any content type other than text/plain that does not contain "xml" comes out as
            // BinaryValue here, JSON included, while the library would detect a JSON feed or
            // entry.
            if (contentType.Length > 0)
                return new[] { new ODataPayloadKindDetectionResult(ODataPayloadKind.BinaryValue, ODataFormat.RawValue) };
            return new ODataPayloadKindDetectionResult[0];
        }

        public ODataReader CreateODataFeedReader()
        {
            return new AtomReader(Document.Root, model, true);
        }

        public ODataReader CreateODataEntryReader()
        {
            return new AtomReader(Document.Root, model, false);
        }

        /// <summary>A property reply: &lt;d:Name m:type="..."&gt;value&lt;/d:Name&gt;.</summary>
        public ODataProperty ReadProperty()
        {
            XElement root = Document.Root;
            return new ODataProperty { Name = root.Name.LocalName, Value = AtomReader.ReadValue(root, null) };
        }

        /// <summary>A raw value ($value, $count): its text, or its value as the type given.</summary>
        public object ReadValue(IEdmTypeReference expectedTypeReference)
        {
            // This stub decodes the reply as UTF-8 whatever charset the Content-Type names, and
            // gives text for a binary reply, where the library honours the charset and gives a
            // byte[].
            string text = Encoding.UTF8.GetString(Content);
            if (expectedTypeReference == null)
                return text;
            return AtomReader.ParsePrimitive(text, expectedTypeReference.FullName);
        }

        public ODataError ReadError()
        {
            XElement root = Document.Root;
            return new ODataError
            {
                ErrorCode = (string)root.Element(AtomReader.M + "code"),
                Message = (string)root.Element(AtomReader.M + "message")
            };
        }

        public IEdmModel ReadMetadataDocument()
        {
            return EdmModel.Read(Document);
        }

        /// <summary>
        /// This stub does nothing here, while the library disposes the message stream.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>The reply's bytes, read once; a reply over the quota or of a higher version is refused.</summary>
        private byte[] Content
        {
            get
            {
                if (content != null)
                    return content;
                string version = message.GetHeader("DataServiceVersion");
                if (!string.IsNullOrEmpty(version))
                {
                    string number = version.Split(';')[0].Trim();
                    double v;
                    if (double.TryParse(number, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v)
                        && v > (int)settings.MaxProtocolVersion + 1)
                        throw new ODataException("The reply's DataServiceVersion " + number + " is higher than the highest version read, "
                            + ODataUtils.ODataVersionToString(settings.MaxProtocolVersion) + ".");
                }
                MemoryStream buffer = new MemoryStream();
                using (Stream stream = message.GetStream())
                {
                    byte[] block = new byte[8192];
                    int read;
                    while ((read = stream.Read(block, 0, block.Length)) > 0)
                    {
                        buffer.Write(block, 0, read);
                        if (buffer.Length > settings.MessageQuotas.MaxReceivedMessageSize)
                            throw new ODataException("The reply is larger than " + settings.MessageQuotas.MaxReceivedMessageSize + " bytes.");
                    }
                }
                return content = buffer.ToArray();
            }
        }

        private XDocument Document
        {
            get
            {
                if (document == null)
                {
                    XmlReaderSettings xs = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                    using (XmlReader xr = XmlReader.Create(new MemoryStream(Content), xs))
                        document = XDocument.Load(xr, LoadOptions.SetBaseUri);
                }
                return document;
            }
        }
    }
}
