/*
 * Defines an abstract, serializable alignment setting held as a single char, with special codes
 * for not specified, default and absolute alignment. Subclasses build it from a char or copy
 * another instance, and equality compares both the char and the exact runtime class. Both
 * Java-style and .NET serialization go through the IKVM serialization helpers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;

namespace net.obteren.document
{
    [Serializable]
    [Implements(new[]
    {
        "java.io.Serializable"
    })]
    public abstract class AlignProperty : java.lang.Object, java.io.Serializable.__Interface, ISerializable
    {
        [Modifiers(Modifiers.Protected | Modifiers.Final)]
        protected internal char value;

        public const char ALIGN_NOT_SPECIFIED = '!';

        public const char ALIGN_DEFAULT = '*';

        public const char ALIGN_ABSOLUTE = 'a';

        [LineNumberTable(new byte[]
        {
            159, 131, 66, 104, 103
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal AlignProperty(char value)
        {
            this.value = value;
        }

        // Copy constructor that takes only the char from src, which must not be null.
        [LineNumberTable(new byte[]
        {
            3, 104, 108
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal AlignProperty(AlignProperty src)
        {
            var alignProperty = this;
            value = src.value;
        }

        public virtual char getValue()
        {
            return value;
        }

        [LineNumberTable(new byte[]
        {
            16, 102, 147, 135, 144
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool equals(object o)
        {
            var alignProperty = this;
            if (this == o)
            {
                return true;
            }

            // The exact runtime types must match, so two different subclasses holding the same
            // char are not equal.
            if (o == null || alignProperty.GetType() != o.GetType())
            {
                return false;
            }

            var other = (AlignProperty) o;
            if (value != other.value)
            {
                return false;
            }

            return true;
        }

        public override int hashCode()
        {
            // The char code is the hash, for example '*' gives 42 and 'a' gives 97, so equal
            // objects share a hash.
            return value;
        }

        [LineNumberTable(83)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            // For ALIGN_DEFAULT this yields AlignProperty{value=*}.
            return new java.lang.StringBuilder().append("AlignProperty{value=").append(value).append('}').toString();
        }

        [SecurityCritical]
        [HideFromJava]
        protected virtual void GetObjectData(SerializationInfo a, StreamingContext b)
        {
            ikvm.@internal.Serialization.writeObject(this, a);
        }

        // The explicit interface member forwards to the virtual method, so subclasses can override
        // how the object is written.
        void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
        {
            GetObjectData(p0, p1);
        }

        [HideFromJava]
        protected AlignProperty(SerializationInfo a, StreamingContext b)
        {
            ikvm.@internal.Serialization.readObject(this, a);
        }
    }
}
