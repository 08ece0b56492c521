/*
 * Holds one XML string and lets it pass through both Java and .NET serialization. The internal
 * copy constructor shares the prototype's string, and because strings are immutable the copy stays
 * independent of later setXml calls. The implicit operator wraps an instance in the
 * java.io.Serializable interface struct. Both GetObjectData and the serialization constructor hand
 * the work to IKVM's Serialization helper, so field state is written and read back along one path.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using ikvm.@internal;

#pragma warning disable 109

namespace net.obteren.document.element.drawing
{
	[Implements(new string[]
	{
		"java.io.Serializable"
	})]
	[Serializable]
	public class NVProperties : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		[LineNumberTable(new byte[]
		{
			159,
			174,
			104,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NVProperties(global::net.obteren.document.element.drawing.NVProperties prototype)
		{
			// Sharing the reference is enough because strings are immutable; a later setXml on
			// either object changes only that object's field.
			this.xml = prototype.xml;
		}

		[LineNumberTable(new byte[]
		{
			159,
			165,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NVProperties()
		{
		}

		public virtual string getXml()
		{
			// Null unless it was set by setXml, copied from a prototype, or restored by
			// deserialization.
			return this.xml;
		}

		public virtual void setXml(string xml)
		{
			this.xml = xml;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(global::net.obteren.document.element.drawing.NVProperties value)
		{
			global::java.io.Serializable result;
			// Stores this instance in the struct's field, so the object can be passed wherever
			// java.io.Serializable is expected.
			result.__n419d09ce27d40ccf8a2fb2a7 = value;
			return result;
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// IKVM's helper writes the fields into info, and the protected constructor taking
			// SerializationInfo reads them back through readObject.
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			// Routes the explicit interface call to the protected virtual method, so a subclass
			// override is the one that runs.
			this.GetObjectData(p0, p1);
		}

		[HideFromJava]
		protected NVProperties(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}

		private string xml;
	}
}
