/*
 * Holds a cell style's name, id and built-in id, all fixed at construction and read through
 * getters. The class defines no equals or hashCode of its own, and IKVM's internal serializer
 * handles both writing and reading the object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

using IKVM.Attributes;
using IKVM.Runtime;

using java.io;

namespace net.obteren.document.element.excel
{
    [Implements(new string[] { "java.io.Serializable" })]
    [Serializable]
    public sealed class XlsCellStyle : java.lang.Object, Serializable.__Interface, ISerializable
    {
        // The three fields are marked final and are assigned only by the constructors, so an
        // instance never changes after it is built.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string name;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int id;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int builtInId;

        public int getId()
        {
            return this.id;
        }

        public string getName()
        {
            return this.name;
        }

        public int getBuiltInId()
        {
            return this.builtInId;
        }

        // Stores the arguments as given, without validation, so name may be null.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 162, 104, 103, 103, 103
        })]
        public XlsCellStyle(string name, int id, int builtInId)
        {
            this.name = name;
            this.id = id;
            this.builtInId = builtInId;
        }

        [HideFromJava]
        public static implicit operator Serializable(XlsCellStyle a)
        {
            Serializable result;
            result.__n419d09ce27d40ccf8a2fb2a7 = a;
            return result;
        }

        // Writes state through IKVM's serializer; the class is sealed, so there is no overridable
        // hook for this.
        [SecurityCritical]
        [HideFromJava]
        void ISerializable.GetObjectData(SerializationInfo _param1, StreamingContext _param2)
        {
            ikvm.@internal.Serialization.writeObject(this, _param1);
        }

        // This private constructor is invoked by .NET serialization, and it restores the three
        // fields through IKVM's readObject.
        [HideFromJava]
        private XlsCellStyle(SerializationInfo _param1, StreamingContext _param2)
        {
            ikvm.@internal.Serialization.readObject(this, _param1);
        }
    }
}
