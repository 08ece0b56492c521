/*
 * Holds one string of XML for a connector's non-visual properties, with a getter, a setter and an
 * internal copy constructor that copies the string reference.
 */
namespace net.obteren.document.element.drawing
{
    public class NVConnectorProperties : global::java.lang.Object
    {
        private string xml;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 172, 104, 108 })]
        internal NVConnectorProperties(global::net.obteren.document.element.drawing.NVConnectorProperties cp) : base()
        {
            // Strings cannot be changed, so sharing the reference is enough for a copy; passing a
            // null cp throws NullReferenceException.
            xml = cp.xml;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 163, 136 })]
        public NVConnectorProperties() : base()
        {
        }

        public virtual string getXml()
        {
            return xml;
        }

        /// <summary>
        /// Stores any value, null included, without checking or parsing it.
        /// </summary>
        public virtual void setXml(string xml)
        {
            this.xml = xml;
        }
    }
}
