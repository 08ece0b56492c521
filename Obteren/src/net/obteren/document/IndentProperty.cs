/*
 * Holds a set of indent values, left, right, firstLine and hanging, each a nullable Integer where
 * null means not specified. calculateFirst chooses the first-line offset, and getLineIndentWidth
 * adds the right indent to it or to left. Instances are never changed after construction;
 * dupWithOverrides and scale return new instances instead. equals, hashCode and toString cover all
 * four fields. DEFAULT_INDENT, built in the static constructor, has zero left and right and no
 * first-line or hanging value.
 */
#pragma warning disable 109, 1591


namespace net.obteren.document
{
    [System.Serializable(), IKVM.Attributes.Implements(new string[] { "java.io.Serializable" })]
    public sealed class IndentProperty : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
    {
        // Null means unset. getLineIndentWidth and calculateFirst call intValue on left, and
        // getLineIndentWidth also on right, so these must be non-null before either method is
        // used.
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private java.lang.Integer left;

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private java.lang.Integer right;

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private java.lang.Integer firstLine;

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private java.lang.Integer hanging;

        public java.lang.Integer getLeft() 
        {
            return left;
        }

        public java.lang.Integer getRight() 
        {
            return right;
        }

        public java.lang.Integer getFirstLine() 
        {
            return firstLine;
        }

        public java.lang.Integer getHanging() 
        {
            return hanging;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 106, 162, 99, 115 })]
        public int getLineIndentWidth(bool firstLine) 
        {
            if (firstLine)
            {
                return right.intValue() + calculateFirst();
            }
            return right.intValue() + left.intValue();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 30, 104, 120, 104, 152 })]
        public int calculateFirst() 
        {
            // firstLine wins over hanging when both are set. A hanging value is subtracted, so
            // left 720 with hanging 360 gives 360, and with neither set the result is left alone.
            if (firstLine != null)
            {
                return left.intValue() + firstLine.intValue();
            }
            if (hanging != null)
            {
                return left.intValue() - hanging.intValue();
            }
            return left.intValue();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 104, 102, 147, 135, 127, 8, 127, 8, 127, 8, 159, 8 })]
        public override bool equals(object o) 
        {
            if (this == o)
            {
                return true;
            }
            if (o == null || GetType() != o.GetType())
            {
                return false;
            }
            IndentProperty other = (IndentProperty) o;
            // Each field is compared null-safely: null equals only null, and a present value never
            // equals null.
            if (left != null ? !left.equals(other.left) : other.left != null)
            {
                return false;
            }
            if (right != null ? !right.equals(other.right) : other.right != null)
            {
                return false;
            }
            if (firstLine != null ? !firstLine.equals(other.firstLine) : other.firstLine != null)
            {
                return false;
            }
            if (hanging != null ? !hanging.equals(other.hanging) : other.hanging != null)
            {
                return false;
            }
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 1, 104, 103, 103, 103, 104 })]
        public IndentProperty(java.lang.Integer left, java.lang.Integer right, java.lang.Integer firstLine, java.lang.Integer hanging) 
            
        {
            this.left = left;
            this.right = right;
            this.firstLine = firstLine;
            this.hanging = hanging;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(68)]
        public net.obteren.document.IndentProperty dupWithOverrides(java.lang.Integer left, java.lang.Integer right, java.lang.Integer firstLine, java.lang.Integer hanging) 
        {
            // Each null argument keeps the current value, so this can add or replace fields but
            // never clear one back to null.
            return new IndentProperty(left ?? this.left, right ?? this.right, firstLine ?? this.firstLine, hanging ?? this.hanging);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 160, 73, 113, 127, 3, 127, 3, 127, 3, 248, 60 })]
        public net.obteren.document.IndentProperty scale(double pct) 
        {
            // Only non-null fields go through Element.scaleWidth, all with the same pct; unset
            // fields stay null in the copy.
            return new IndentProperty(
                left != null ? java.lang.Integer.valueOf(net.obteren.document.element.Element.scaleWidth(left.intValue(), pct)) : null,
                right != null ? java.lang.Integer.valueOf(net.obteren.document.element.Element.scaleWidth(right.intValue(), pct)) : null,
                firstLine != null ? java.lang.Integer.valueOf(net.obteren.document.element.Element.scaleWidth(firstLine.intValue(), pct)) : null,
                hanging != null ? java.lang.Integer.valueOf(net.obteren.document.element.Element.scaleWidth(hanging.intValue(), pct)) : null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(178)]
        public override string toString() 
        {
            // Produces text such as Indent{left=720, right=0, firstLine=null, hanging=null}, with
            // null printed for unset fields.
            return new java.lang.StringBuilder().append("Indent{left=").append(left).append(", right=").append(right).append(", firstLine=").append(firstLine).append(", hanging=").append(hanging).append('}').toString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 119, 119, 124, 124, 124 })]
        public override int hashCode() 
        {
            // Order-dependent hash with multiplier 31 over the same four fields that equals
            // compares, with null counting as 0.
            int result = left == null ? 0 : left.hashCode();
            result = 31 * result + (right == null ? 0 : right.hashCode());
            result = 31 * result + (firstLine == null ? 0 : firstLine.hashCode());
            result = 31 * result + (hanging == null ? 0 : hanging.hashCode());
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 179, 104, 108, 108, 108, 108 })]
        private IndentProperty(net.obteren.document.IndentProperty crap) 
            
        {
            // Copies the four references; Integer values are immutable, so sharing them with the
            // source is harmless.
            left = crap.left;
            right = crap.right;
            firstLine = crap.firstLine;
            hanging = crap.hanging;
        }
        
        public bool isSet() 
        {
            // True if any field is present, even when its value is 0, so DEFAULT_INDENT counts as
            // set.
            return left != null || right != null || firstLine != null || hanging != null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 86, 127, 46, 43 })]
        public bool isZero() 
        {
            // True when no present field is non-zero: an all-null indent and DEFAULT_INDENT are
            // both zero, while left 0 with hanging 5 is not.
            return !((left != null && left.intValue() != 0)
                || (right != null && right.intValue() != 0)
                || (firstLine != null && firstLine.intValue() != 0)
                || (hanging != null && hanging.intValue() != 0));
        }

        [IKVM.Attributes.LineNumberTable(23)]
        static IndentProperty()
        {
            // Because left and right are present, getLineIndentWidth on the default returns 0 for
            // both first and other lines.
            DEFAULT_INDENT = new net.obteren.document.IndentProperty(java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(0), null, null);
        }
        
        [IKVM.Attributes.HideFromJava()]
        protected IndentProperty(System.Runtime.Serialization.SerializationInfo param0, System.Runtime.Serialization.StreamingContext param1)
        {
            ikvm.@internal.Serialization.readObject(this, param0);
        }
        
        [IKVM.Attributes.HideFromJava()]
        [System.Security.SecurityCritical]
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo param0, System.Runtime.Serialization.StreamingContext param1)
        {
            ikvm.@internal.Serialization.writeObject(this, param0);
        }
        
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static net.obteren.document.IndentProperty DEFAULT_INDENT { [IKVM.Attributes.HideFromJava()] get; }
    }
}
