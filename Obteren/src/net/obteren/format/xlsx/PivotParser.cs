/*
 * Captures the raw XML of a pivotCacheDefinition element and stores it as UTF-8 bytes in the
 * PivotCache given to the constructor. The XML reader calls startDocument first, which keeps the
 * document handler. The opening definition element starts fragment capture, and its closing
 * element completes the fragment and passes the bytes to the cache. All other callbacks do
 * nothing. An IOException in either step is logged as a warning and not rethrown, so the read goes
 * on.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.runtime;
using java.io;
using java.lang;
using net.obteren.document.element.excel;
using net.obteren.env;
using net.obteren.env.xml;

namespace net.obteren.format.xlsx {
    public class PivotParser : Object, TinyReadHandler {
        /// <summary>
        /// This is set by startDocument and used by both element callbacks, so they must not run
        /// before it.
        /// </summary>
        private TinyReadDocument xmlHandler;

        /// <summary>
        /// Content is only ever written here through setContent. The parser reads nothing back from
        /// the cache.
        /// </summary>
        private PivotCache pivotCache;

        private static Logger log;

        [LineNumberTable(new byte[] { 159, 163, 104, 103 }), MethodImpl(MethodImplOptions.NoInlining)]
        public PivotParser(PivotCache pc) {
            this.pivotCache = pc;
        }

        [Throws(new string[] { "net.windward.env.xml.TinyException" })]
        public virtual void startDocument(TinyReadDocument handler) {
            this.xmlHandler = handler;
        }

        [Throws(new string[] { "net.windward.env.xml.TinyException" })]
        public virtual void endDocument() {
        }

        [Throws(new string[] { "net.windward.env.xml.TinyException" })]
        public virtual void startPrefixMapping(string prefix, string uri) {
        }

        [Throws(new string[] { "net.windward.env.xml.TinyException" })]
        public virtual void endPrefixMapping(string prefix) {
        }

        [LineNumberTable(new byte[] {
            19, 144, 189, 2, 97, 191, 48
        }), Throws(new string[] { "net.windward.env.xml.TinyException" }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void startElement(string uri, string localName, string qName, TinyReadAttributes attributes) {
            // The match uses the local name only, so any namespace prefix is accepted and uri is
            // not checked. Child elements are captured inside the fragment rather than handled
            // here.
            if (String.instancehelper_equals(localName, "pivotCacheDefinition")) {
                try {
                    this.xmlHandler.startFragment();
                } catch (IOException value) {
                    PivotParser.log.warn(new StringBuilder().append("startElement (").append(uri).append(", ").append(localName).append(", ").append(qName).append(", attributes)").toString(), value);
                }
            }
        }

        [Throws(new string[] { "net.windward.env.xml.TinyException" }), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] {
            36, 144, 191, 19, 2, 97, 191, 48
        })]
        public virtual void endElement(string uri, string localName, string qName) {
            if (String.instancehelper_equals(localName, "pivotCacheDefinition")) {
                try {
                    // The completed fragment text is encoded with the UTF8 charset name before
                    // being handed to the cache.
                    this.pivotCache.setContent(String.instancehelper_getBytes(this.xmlHandler.completeFragment(), "UTF8"));
                } catch (IOException value) {
                    PivotParser.log.warn(new StringBuilder().append("endElement (").append(uri).append(", ").append(localName).append(", ").append(qName).append(")").toString(), value);
                }
            }
        }

        [Throws(new string[] { "net.windward.env.xml.TinyException" })]
        public virtual void characters(char[] ch, int start, int length) {
        }

        [LineNumberTable(19)]
        static PivotParser() {
            // One logger is shared by every instance and is used only for the warnings in the
            // element callbacks.
            PivotParser.log = Logger.getLogger(ClassLiteral<PivotParser>.Value);
        }
    }
}
