/*
 * Maps the bodyPr XML element, holding its rot attribute as a string that starts at "0" and can
 * only be replaced through a setter that accepts integer text.
 */
namespace net.obteren.format.drawingml.text {
    /// <summary>
    /// Field access means JAXB reads and writes the rotation field directly, so values unmarshalled
    /// from XML bypass the integer check in setRotation.
    /// </summary>
    [global::javax.xml.bind.annotation.XmlRootElementAttribute(
            name = "bodyPr"
    )]
    [global::javax.xml.bind.annotation.XmlAccessorTypeAttribute(
            value = global::javax.xml.bind.annotation.XmlAccessType.FIELD
    )]
    public  class BodyProperties : net.obteren.document.xml.BaseXmlProperty {
        
        [global::javax.xml.bind.annotation.XmlAttributeAttribute(
                name = "rot"
        )]
        private string rotation;
        
        public virtual string getRotation() {
            return this.rotation;
        }
        
        [global::IKVM.Attributes.LineNumberTable(
            new byte[] {
                159, 158, 104, 107
            })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BodyProperties() : base() {
            // Starts at "0", so a new instance reports zero rotation instead of null.
            this.rotation = "0";
        }
        
        [global::IKVM.Attributes.LineNumberTable(
            new byte[] {
                159, 168, 103, 178, 2, 97, 
                144
            })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setRotation(string rote) {
            try {
                // The parsed value is discarded; parsing only validates. For example, "5400000"
                // passes, while "90.5", null or "3000000000" (beyond int range) throw.
                global::java.lang.Integer.parseInt(rote);
                // The assignment follows the parse, so invalid input leaves the previous rotation
                // unchanged.
                this.rotation = rote;
            }
            catch (global::java.lang.NumberFormatException){
                throw new global::java.lang.IllegalArgumentException("Rotation must be an integer");
            }
        }
    }
}
#pragma warning restore 1591
