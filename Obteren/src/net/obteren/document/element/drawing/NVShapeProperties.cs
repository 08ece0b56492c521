/*
 * Wraps one XML string and gives it value semantics: equals and hashCode both read only xml, so
 * they always agree with each other. The copy constructor shares the string reference from a
 * prototype, and setXml can replace it or clear it to null at any time. Instances can travel as
 * java.io.Serializable or through .NET ISerializable, and both routes hand the object to the IKVM
 * runtime serialization helpers.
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

namespace net.obteren.document.element.drawing
{
	/// <summary>
	/// Holds the XML for non-visual shape properties. Equality and hashing depend only on that
	/// string, so two instances with the same XML, or both with none, are equal.
	/// </summary>
	[Implements(new string[]
	{
		"java.io.Serializable"
	})]
	[Serializable]
	public class NVShapeProperties : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		[LineNumberTable(new byte[]
		{
			159,
			175,
			104,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NVShapeProperties(global::net.obteren.document.element.drawing.NVShapeProperties prototype)
		{
			// Only the reference is copied, which is enough because Java strings are immutable; a
			// null prototype throws NullReferenceException on this read.
			this.xml = prototype.xml;
		}

		[LineNumberTable(new byte[]
		{
			10,
			104,
			130,
			100,
			130,
			103,
			115,
			130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(global::System.Object obj)
		{
			bool result;
			// The type test runs first, so a null argument returns false without a cast;
			// subclasses also pass this test and are compared by xml alone.
			if (!(obj is global::net.obteren.document.element.drawing.NVShapeProperties))
			{
				result = false;
			}
			else if (this == obj)
			{
				result = true;
			}
			else
			{
				global::net.obteren.document.element.drawing.NVShapeProperties that = (global::net.obteren.document.element.drawing.NVShapeProperties)obj;
				// Objects.equals treats two null strings as equal.
				result = global::java.util.Objects.equals(this.xml, that.xml);
			}
			return result;
		}

		[LineNumberTable((ushort)75)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Null hashes to 0, which matches equals treating two null strings as equal; any other
			// value uses the Java String hash, so equal strings give equal hashes.
			return (this.xml != null) ? global::java.lang.String.instancehelper_hashCode(this.xml) : 0;
		}

		[LineNumberTable(new byte[]
		{
			159,
			166,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NVShapeProperties()
		{
		}

		public virtual string getXml()
		{
			return this.xml;
		}

		public virtual void setXml(string xml)
		{
			this.xml = xml;
		}

		// Allows implicit use as java.io.Serializable.
		[HideFromJava]
		public static implicit operator global::java.io.Serializable(global::net.obteren.document.element.drawing.NVShapeProperties value)
		{
			global::java.io.Serializable result;
			result.__n419d09ce27d40ccf8a2fb2a7 = value;
			return result;
		}

		// Serialization goes through the IKVM runtime in both directions.
		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			this.GetObjectData(p0, p1);
		}

		[HideFromJava]
		protected NVShapeProperties(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}

		// The only instance state: null after the parameterless constructor until setXml is
		// called.
		private string xml;
	}
}
