/*
 * Transformer factory that checks the configuration for the XSLT streaming licence feature and
 * marks every stylesheet it compiles for forced streaming. setConfiguration runs the licence check
 * before delegating, and the one-argument constructor installs its configuration through it. Both
 * newTemplates overloads compile through the base factory, then set forced streaming on the
 * resulting TemplatesImpl. newTransformerHandler accepts only Saxon templates and gets its SAX
 * handler from a streaming transformer.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using javax.xml.transform;
using javax.xml.transform.sax;
using net.sf.saxon;
using net.sf.saxon.jaxp;
using net.sf.saxon.trans;

namespace com.weldelia.config
{
    public class StreamingTransformerFactory : EnterpriseTransformerFactory
    {
        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
        {
            0, 109, 105
        })]
        public override void setConfiguration(Configuration config)
        {
            // The base factory receives the configuration only after this check returns.
            config.checkLicensedFeature(2, "XSLT streaming", -1);
            base.setConfiguration(config);
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
        {
            159, 174, 200
        })]
        public StreamingTransformerFactory()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
        {
            159, 186, 104, 105
        })]
        public StreamingTransformerFactory(EnterpriseConfiguration config)
        {
            setConfiguration(config);
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized), Throws(new string[]
        {
            "javax.xml.transform.TransformerConfigurationException"
        }), LineNumberTable(new byte[]
        {
            6, 104, 108
        })]
        public override Templates newTemplates(Source source)
        {
            // The result is cast to TemplatesImpl so its force-streaming flag can be set before
            // the templates are returned.
            Templates obj = base.newTemplates(source);
            ((TemplatesImpl) obj).setForceStreaming(true);
            return obj;
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized), LineNumberTable(new byte[]
        {
            13, 105, 108
        }), Throws(new string[]
        {
            "javax.xml.transform.TransformerConfigurationException"
        })]
        public override Templates newTemplates(Source source, CompilerInfo info)
        {
            // Same steps as the one-argument overload, with the caller's CompilerInfo passed
            // through to compilation.
            Templates obj = base.newTemplates(source, info);
            ((TemplatesImpl) obj).setForceStreaming(true);
            return obj;
        }

        [LineNumberTable(new byte[]
        {
            30, 104, 144, 140,
            124, 97
        }), MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]
        {
            "javax.xml.transform.TransformerConfigurationException"
        })]
        public override TransformerHandler newTransformerHandler(Templates templates)
        {
            // Templates from any other implementation are rejected with a
            // TransformerConfigurationException before any cast is tried.
            if (!(templates is TemplatesImpl))
            {
                string text = "Templates object was not created by Saxon";
                throw new TransformerConfigurationException(text);
            }

            // The transformer from these templates is cast to StreamingTransformerImpl, which
            // builds the handler; an XPathException from that step is rethrown as the exception
            // type this method declares.
            StreamingTransformerImpl obj = (StreamingTransformerImpl) templates.newTransformer();
            try
            {
                return obj.newTransformerHandler();
            }
            catch (XPathException ex)
            {
                throw new TransformerConfigurationException(ex);
            }
        }
    }
}
