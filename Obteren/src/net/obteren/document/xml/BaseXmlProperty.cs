/*
 * Turns XML text or streams into property objects and back, and copies those objects by writing
 * them out and reading them in again. Parsing runs through one shared SAX factory. It is not
 * namespace-aware, so it reports elements by their prefixed name. A filter strips the prefix from
 * each element name before passing the event on to the unmarshaller's content handler. Context
 * objects for each mapped class are kept in a static cache that every instance shares. An instance
 * counts as set only once the unmarshalling callback has run on it.
 */
using System;
using System.Threading;

namespace net.obteren.document.xml
{

	using IOUtils = org.apache.commons.io.IOUtils;

	using ObterenRuntimeException = net.obteren.env.ObterenRuntimeException;
	using XmlUtils = net.obteren.util.XmlUtils;

	using XMLReader = org.xml.sax.XMLReader;
	using InputSource = org.xml.sax.InputSource;
	using Attributes = org.xml.sax.Attributes;
	using XMLFilterImpl = org.xml.sax.helpers.XMLFilterImpl;

	using ConcurrentHashMap = java.util.concurrent.ConcurrentHashMap;
	using SAXParserFactory = javax.xml.parsers.SAXParserFactory;
	using UnmarshallerHandler = javax.xml.bind.UnmarshallerHandler;
	using JAXBContext = javax.xml.bind.JAXBContext;
	using JAXBException = javax.xml.bind.JAXBException;
	using StringWriter = java.io.StringWriter;

    public abstract class BaseXmlProperty : java.lang.Object
    {
        /// <summary>
        /// Shared across all threads, keyed by the mapped class. It holds one context per class so
        /// the costly context build runs once per class in the common case.
        /// </summary>
        private static ConcurrentHashMap jaxbContextCache = new ConcurrentHashMap(100, 0.75F, 1024);
        /// <summary>
        /// Created lazily under the class lock in getSaxFactory. Read it only through that method.
        /// </summary>
        private static SAXParserFactory saxFactory;
        /// <summary>
        /// False for objects built with the constructor; only afterUnmarshal turns it true.
        /// </summary>
        private bool wasSet;

        public virtual bool isSet()
        {
            return this.wasSet;
        }

        /// <summary>
        /// Any failure, including a failed newInstance, comes back wrapped in
        /// ObterenRuntimeException.
        /// </summary>
        public static BaseXmlProperty createFromXml(string input, java.lang.Class xmlClass)
        {
            try
            {
                // A null input yields a fresh, empty instance on which isSet() is false, because
                // no unmarshalling runs.
                if (input == null) return (BaseXmlProperty)xmlClass.newInstance();
                return createFromXml(IOUtils.toInputStream(input, "UTF-8"), xmlClass);
            }
            catch (java.lang.Exception e)
            {
                throw new ObterenRuntimeException("Failed to unmarshall XML element", e);
            }
        }

        /// <summary>
        /// The caller still owns the stream. It is parsed completely here but this method never
        /// closes it.
        /// </summary>
        public static BaseXmlProperty createFromXml(java.io.InputStream input, java.lang.Class xmlClass)
        {
            try
            {
                UnmarshallerHandler h = getUnmarshaller(xmlClass).getUnmarshallerHandler();
                XMLReader parser = getSaxFactory().newSAXParser().getXMLReader();
                // The filter sits between the raw reader and the unmarshaller handler, so every
                // element event is rewritten before binding sees it.
                XmlPrefixStripper ns = new XmlPrefixStripper(parser);
                ns.setContentHandler(h);
                InputSource isrc = new InputSource(input);
                ns.parse(isrc);
                // The cast assumes the root element binds to a subclass of this type. A different
                // result type fails here and is wrapped like any other error.
                return (BaseXmlProperty)h.getResult();
            }
            catch (java.lang.Exception e)
            {
                throw new ObterenRuntimeException("Failed to unmarshall XML element", e);
            }
        }

        private static javax.xml.bind.Unmarshaller getUnmarshaller(java.lang.Class xmlClass)
        {
            javax.xml.bind.JAXBContext jaxbContext;
            jaxbContext = getJaxbContext(xmlClass);
            javax.xml.bind.Unmarshaller um = jaxbContext.createUnmarshaller();
            return um;
        }

        private static SAXParserFactory getSaxFactory()
        {
            java.lang.Class classLock;
            // Locks on the class object, so every caller of getSaxFactory serialises on that one
            // monitor while the factory is created.
            Monitor.Enter(classLock = ikvm.runtime.Util.getClassFromTypeHandle(typeof(BaseXmlProperty).TypeHandle));
            try
            {
                if (saxFactory == null)
                {
                    saxFactory = XmlUtils.createSAXParserFactory();
                    // With namespace awareness off, the element name lives in qName, which is why
                    // XmlPrefixStripper rewrites qName.
                    saxFactory.setNamespaceAware(false);
                }
            }
            finally
            {
                Monitor.Exit(classLock);
            }

            return saxFactory;
        }

        private static javax.xml.bind.Marshaller getMarshaller(java.lang.Class xmlClass)
        {
            javax.xml.bind.JAXBContext jaxbContext;
            jaxbContext = getJaxbContext(xmlClass);
            javax.xml.bind.Marshaller um = jaxbContext.createMarshaller();
            return um;
        }

        /// <summary>
        /// On a cache miss the context is built and then stored.
        /// </summary>
        private static javax.xml.bind.JAXBContext getJaxbContext(java.lang.Class xmlClass)
        {
            if (jaxbContextCache.get(xmlClass) != null)
                return (JAXBContext)jaxbContextCache.get(xmlClass);
            else
            {
                javax.xml.bind.JAXBContext ctx = javax.xml.bind.JAXBContext.newInstance(new java.lang.Class[] { xmlClass });
                jaxbContextCache.put(xmlClass, ctx);
                return ctx;
            }
        }

        /// <summary>
        /// A deep copy made by marshalling to a string and parsing it back. The copy reports
        /// isSet() as true because afterUnmarshal runs on it.
        /// </summary>
        public virtual BaseXmlProperty clone()
        {
            try
            {
                javax.xml.bind.Marshaller im = getMarshaller(this.getClass());
                StringWriter writer = new StringWriter();
                im.marshal(this, writer);
                return createFromXml(writer.toString(), this.getClass());
            }
            catch (JAXBException e)
            {
                throw new ObterenRuntimeException("Failed to clone XML element", e);
            }
        }

        protected internal BaseXmlProperty()
        {
            this.wasSet = false;
        }

        /// <summary>
        /// Unmarshalling calls this on each object it builds, which marks it as filled from XML.
        /// </summary>
        public virtual void afterUnmarshal(javax.xml.bind.Unmarshaller u, object parent)
        {
            this.wasSet = true;
        }

        /// <summary>
        /// Only element names are rewritten. Attribute names and the uri and localName arguments
        /// pass through unchanged.
        /// </summary>
        internal class XmlPrefixStripper : XMLFilterImpl
        {
            public XmlPrefixStripper(XMLReader r)
                : base(r)
            {
            }

            private string stripPrefix(string s)
            {
                // Cuts at the first colon, so "ns:item" becomes "item" and "a:b:c" becomes "b:c".
                // A name without a colon stays as it is.
                int i = s.IndexOf(':');
                if (i >= 0)
                    s = s.Substring(i + 1);
                return s;
            }

            public override void startElement(string uri, string localName, string qName, Attributes atts)
            {
                qName = this.stripPrefix(qName);
                base.startElement(uri, localName, qName, atts);
            }

            public override void endElement(string uri, string localName, string qName)
            {
                qName = this.stripPrefix(qName);
                base.endElement(uri, localName, qName);
            }
        }
    }
}
