/*
 * Holds an XML string as a value object whose equality and hash depend only on that string. A null
 * string equals another null and hashes to 0.
 */
using System;

namespace net.obteren.document.element.drawing
{
    [Serializable]
    public class BodyProperties : java.lang.Object
    {
        string xml;

        public BodyProperties()
        {
        }

        internal BodyProperties( BodyProperties src )
        {
            this.xml = src.xml;
        }

        public override bool equals( Object obj )
        {
            if( this == obj )
                return true;
            // This is an "is" test rather than an exact type check, so a subclass instance with
            // the same string compares equal.
            if( !( obj is BodyProperties ) )
                return false;
            BodyProperties that = (BodyProperties)obj;
            if( !object.Equals( this.xml, that.xml ) )
                return false;
            return true;
        }

        public override int hashCode()
        {
            return ( this.xml == null ) ? 0 : xml.GetHashCode();
        }

        public virtual String getXml()
        {
            return this.xml;
        }

        public virtual void setXml( String xml )
        {
            this.xml = xml;
        }
    }
}
