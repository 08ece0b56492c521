/*
 * Base for feeds that accept items but never node events. Every node-event callback overridden
 * here calls notAllowed, which throws IllegalStateException. That covers document, element,
 * namespace, attribute, content, text, comment, processing-instruction and unparsed-entity events.
 * Subclasses therefore deal only with items passed to append. The two constructors only hand the
 * downstream feed, the context and an optional expression to ItemFeed.
 */
using IKVM.Attributes;
using ikvm.extensions;
using net.sf.saxon.expr;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.type;
using com.weldelia.ee.stream.watch;

namespace com.weldelia.ee.stream.feed
{
    public abstract class AtomicItemFeed : ItemFeed
    {
        [LineNumberTable(29)]
        private void notAllowed()
        {
            throw new java.lang.IllegalStateException("Nodes cannot be passed to an instance of " + this.getClass().getName());
        }

        /// <summary>
        /// Variant without an expression; the base receives only the downstream feed and the
        /// context.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159,
            163,
            106
        })]
        public AtomicItemFeed(ItemFeed result, XPathContext context)
            : base(result, context)
        {
        }

        [LineNumberTable(new byte[]
        {
            159,
            167,
            107
        })]
        public AtomicItemFeed(Expression exp, ItemFeed result, XPathContext context)
            : base(exp, result, context)
        {
        }

        /// <summary>
        /// Starting a document is rejected at once, before any of its content can arrive.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159,
            176,
            104
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override void startDocument(int properties)
        {
            this.notAllowed();
        }

        [LineNumberTable(new byte[]
        {
            159,
            181,
            104
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override void endDocument()
        {
            this.notAllowed();
        }

        /// <summary>
        /// Rejected like the other node events, even though an unparsed entity declaration carries
        /// no node content.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159,
            186,
            104
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override void setUnparsedEntity(string name, string systemID, string publicID)
        {
            this.notAllowed();
        }

        /// <summary>
        /// Both startElement overloads reject the call, so an element cannot enter through either
        /// signature.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159,
            191,
            104
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override void startElement(NodeName elemName, SchemaType typeCode, net.sf.saxon.s9api.Location location, int properties)
        {
            this.notAllowed();
        }

        [LineNumberTable(new byte[]
        {
            4,
            104
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override void @namespace(string prefix, string namespaceUri, int properties)
        {
            // Namespace events are rejected just like the element events that would carry them.
            this.notAllowed();
        }

        [LineNumberTable(new byte[]
        {
            9,
            104
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override void attribute(NodeName attName, SimpleType typeCode, java.lang.CharSequence value, net.sf.saxon.s9api.Location location, int properties)
        {
            // Attributes are refused too, so no part of an element's start tag gets through.
            this.notAllowed();
        }

        [LineNumberTable(new byte[]
        {
            14,
            104
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override void startContent()
        {
            this.notAllowed();
        }

        [LineNumberTable(new byte[]
        {
            19,
            104
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override void endElement()
        {
            this.notAllowed();
        }

        [LineNumberTable(new byte[]
        {
            24,
            104
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override void characters(java.lang.CharSequence chars, net.sf.saxon.s9api.Location location, int properties)
        {
            // Text is rejected as well, so even a single text node raises the exception.
            this.notAllowed();
        }

        [LineNumberTable(new byte[]
        {
            29,
            104
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override void processingInstruction(string name, java.lang.CharSequence data, net.sf.saxon.s9api.Location location, int properties)
        {
            // Processing instructions and comments are refused the same way.
            this.notAllowed();
        }

        [LineNumberTable(new byte[]
        {
            34,
            104
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override void comment(java.lang.CharSequence content, net.sf.saxon.s9api.Location location, int properties)
        {
            this.notAllowed();
        }

        [LineNumberTable(new byte[]
        {
            39,
            104
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, net.sf.saxon.s9api.Location location, int properties)
        {
            this.notAllowed();
        }
    }
}
