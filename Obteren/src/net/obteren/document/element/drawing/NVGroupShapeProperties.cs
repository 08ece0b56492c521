/*
 * Holds one XML string for a group shape's non-visual properties and is marked serializable.
 * Equality and hash code both depend only on that string, so two instances with the same XML are
 * equal and hash the same. An internal copy constructor copies the string reference.
 */
namespace net.obteren.document.element.drawing
{
    [global::System.Serializable]
    [global::IKVM.Attributes.Implements(new string[] { "java.io.Serializable" })]
    public class NVGroupShapeProperties : global::java.lang.Object, global::java.io.Serializable.__Interface
    {
        private string xml;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 169, 104, 108 })]
        internal NVGroupShapeProperties(global::net.obteren.document.element.drawing.NVGroupShapeProperties nvxsp) : base()
        {
            // A null source throws NullReferenceException; otherwise the copy shares the immutable
            // string.
            xml = nvxsp.xml;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 165, 136 })]
        public NVGroupShapeProperties() : base()
        {
        }

        public virtual string getXml()
        {
            return xml;
        }

        // No check is made, so xml may become null; equals and hashCode accept null.
        public virtual void setXml(string xml)
        {
            this.xml = xml;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 5, 104, 130, 100, 130, 135, 113, 101, 7 })]
        public override bool equals(object obj)
        {
            // A null obj fails this test and returns false. Subclass instances pass and are
            // compared by xml alone.
            if (!(obj is global::net.obteren.document.element.drawing.NVGroupShapeProperties))
            {
                return false;
            }
            // Same reference means equal without looking at xml.
            if (obj == this)
            {
                return true;
            }
            global::net.obteren.document.element.drawing.NVGroupShapeProperties rhs = (global::net.obteren.document.element.drawing.NVGroupShapeProperties)obj;
            // EqualsBuilder compares the two strings with null handling, so two null xml values
            // count as equal.
            return new global::org.apache.commons.lang3.builder.EqualsBuilder().append(xml, rhs.xml).isEquals();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 20, 110, 101, 7 })]
        public override int hashCode()
        {
            // Starts at 7 and multiplies by 11, then adds the string's hash: a null xml gives 77,
            // and any other value gives 77 plus xml's hash code.
            return new global::org.apache.commons.lang3.builder.HashCodeBuilder(7, 11).append(xml).toHashCode();
        }
    }
}
