/*
 * A serializable fill style with no fields of its own, made usable from both Java and .NET
 * serialization. Both directions go through IKVM's Java serialization bridge: GetObjectData writes
 * with writeObject, and the protected constructor reads back with readObject.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

namespace net.obteren.document
{
  [Implements(new string[] {"java.io.Serializable"})]
  [Serializable]
  public class FillStyle : java.lang.Object, java.io.Serializable.__Interface, ISerializable
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 19)]
    public FillStyle()
      : base()
    {
    }

    [SecurityCritical]
    [HideFromJava]
    protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // The bridge fills info from the object's Java-serializable state. The deserializing
      // constructor below must read it back with the matching readObject call.
      ikvm.@internal.Serialization.writeObject(this, info);
    }

    // The explicit interface method forwards to the protected virtual one, so subclasses can
    // override what gets serialized.
    void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
    {
      this.GetObjectData(p0, p1);
    }

    [HideFromJava]
    protected FillStyle(SerializationInfo info, StreamingContext context)
      : base()
    {
      // This reads the data that GetObjectData wrote.
      ikvm.@internal.Serialization.readObject(this, info);
    }
  }
}
