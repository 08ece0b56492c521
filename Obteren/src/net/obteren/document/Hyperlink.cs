/*
 * Describes a link as a numeric kind, a target url, display text and a tooltip, all set in the
 * constructor and exposed only through getters. Equality and hashing use only the kind and url, so
 * two links that differ only in display text or tooltip compare equal. Both directions of .NET
 * serialization go through ikvm.internal.Serialization.
 */
#pragma warning disable 109, 1591


namespace net.obteren.document
{
    [System.Serializable(), IKVM.Attributes.Implements(new string[] { "java.io.Serializable" })]
    public class Hyperlink : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
    {
        public const int EXTERNAL = 1;

        public const int BOOKMARK = 2;

        public const int CELL = 3;

        // The constructor accepts any int here, not only the three constants above.
        private int type;

        private string url;

        private string display;

        private string tooltip;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 29, 102, 147, 135, 112, 159, 8 })]
        public override bool equals(object o) 
        {
            if (this == o)
            {
                return true;
            }
            // Exact runtime types are compared, so a subclass instance never equals a plain
            // Hyperlink, even with the same kind and url.
            if (o == null || GetType() != o.GetType())
            {
                return false;
            }
            Hyperlink other = (Hyperlink) o;
            if (type != other.type)
            {
                return false;
            }
            // The url check is null-safe: two null urls are equal. Display and tooltip are not
            // compared.
            return url != null ? url.Equals(other.url) : other.url == null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 41, 103, 124 })]
        public override int hashCode() 
        {
            int result = type;
            // Mixes the same two fields that equals uses, so equal links always hash alike; kind 1
            // with a null url hashes to 31.
            result = 31 * result + (url == null ? 0 : java.lang.String.instancehelper_hashCode(url));
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 181, 104, 103, 103, 103, 104 })]
        public Hyperlink(int type, string url, string display, string tooltip) 
            
        {
            this.type = type;
            this.url = url;
            this.display = display;
            this.tooltip = tooltip;
        }
        
        public virtual int getType() 
        {
            return type;
        }

        public virtual string getUrl() 
        {
            return url;
        }

        public virtual string getDisplay() 
        {
            return display;
        }

        public virtual string getTooltip() 
        {
            return tooltip;
        }

        [IKVM.Attributes.HideFromJava()]
        [System.Security.SecurityCritical]
        protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo param0, System.Runtime.Serialization.StreamingContext param1)
        {
            ikvm.@internal.Serialization.writeObject(this, param0);
        }
        
        [IKVM.Attributes.HideFromJava()]
        protected Hyperlink(System.Runtime.Serialization.SerializationInfo param0, System.Runtime.Serialization.StreamingContext param1)
        {
            ikvm.@internal.Serialization.readObject(this, param0);
        }
        
        // The explicit interface member forwards to the protected virtual method, so subclasses
        // can override how the object is written.
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo param0, System.Runtime.Serialization.StreamingContext param1)
        {
            GetObjectData(param0, param1);
        }
        
    }
}
