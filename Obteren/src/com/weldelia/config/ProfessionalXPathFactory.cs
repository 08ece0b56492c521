/*
 * XPath factory that works over a ProfessionalConfiguration, either a new one made by the
 * no-argument constructor and pointed back at this factory, or one supplied by the caller.
 */
using System.Runtime.CompilerServices;
using net.sf.saxon.xpath;
using IKVM.Attributes;
using net.sf.saxon;

namespace com.weldelia.config
{
    public class ProfessionalXPathFactory : XPathFactoryImpl
    {
        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
        {
            159, 159, 104, 102,
            103, 105
        })]
        public ProfessionalXPathFactory()
        {
            ProfessionalConfiguration professionalConfiguration = new ProfessionalConfiguration();
            professionalConfiguration.setProcessor(this);
            setConfiguration(professionalConfiguration);
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
        {
            159, 173, 104, 105
        })]
        public ProfessionalXPathFactory(ProfessionalConfiguration config)
        {
            // Unlike the no-argument constructor, this one does not set the supplied
            // configuration's processor.
            setConfiguration(config);
        }
    }
}
