/*
 * Saxon JAXP transformer factory tied to a ProfessionalConfiguration. The no-argument constructor
 * creates that configuration, points it back at this factory and installs it, while the other
 * constructor hands a caller-supplied configuration to the base class. setAttribute intercepts the
 * configuration-file feature key and replaces the whole configuration with one read from the named
 * file, passing every other attribute on to the base factory.
 */
using System;
using System.Runtime.CompilerServices;
using com.weldelia.config.pe;
using IKVM.Attributes;
using java.io;
using java.lang;
using javax.xml.transform.stream;
using net.sf.saxon;
using net.sf.saxon.trans;

namespace com.weldelia.config
{
    public class ProfessionalTransformerFactory : TransformerFactoryImpl
    {
        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
        {
            159, 166, 104, 102,
            103, 105
        })]
        public ProfessionalTransformerFactory()
        {
            ProfessionalConfiguration professionalConfiguration = new ProfessionalConfiguration();
            // The configuration is told its processor is this factory before it is installed, so
            // each refers to the other.
            professionalConfiguration.setProcessor(this);
            setConfiguration(professionalConfiguration);
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
        {
            159, 179, 105
        })]
        public ProfessionalTransformerFactory(ProfessionalConfiguration config) : base(config)
        {
        }

        [LineNumberTable(new byte[]
        {
            4, 109, 134, 191,
            25, 2, 97, 140,
            98, 136
        }), MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]
        {
            "java.lang.IllegalArgumentException"
        })]
        public override void setAttribute(string name, object value)
        {
            // For this key the value is cast to string and used as a file path; a value that is
            // not a string fails the cast instead of being ignored.
            if (java.lang.String.instancehelper_equals(name, "http://saxon.sf.net/feature/configuration-file"))
            {
                ConfigurationReaderPE configurationReader = new ConfigurationReaderPE();
                try
                {
                    setConfiguration(configurationReader.makeConfiguration(new StreamSource(new File((string) value))));
                }
                catch (XPathException ex)
                {
                    // A read or parse failure from the file reaches callers as the
                    // IllegalArgumentException this method declares.
                    throw new IllegalArgumentException(ex);
                }
            }
            else
            {
                base.setAttribute(name, (object) value);
            }
        }
    }
}
