/*
 * Represents a list index that is either a numbered index, the NONE marker (index -1, not off) or
 * an OFF marker (index -1, off). The OFF marker can be built only through the boolean constructor.
 * Instances compare by index and off flag. Serialization goes through the IKVM Serialization
 * helper on both write and read.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using java.lang;
using ikvm.@internal;

namespace net.obteren.document
{
	[Implements(new string[]
	{
		"java.io.Serializable"
	})]
	[Serializable]
	public class ListIndexProperty : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		/// <summary>Class initialisation (the IKVM static-init hook callers trigger).</summary>
		public static void __clinit()
		{
		}

		public static readonly global::net.obteren.document.ListIndexProperty NONE;

		private int index;

		private bool off;

		public virtual int getIndex()
		{
			return index;
		}

		public ListIndexProperty(int index)
		{
			this.index = index;
		}

		public virtual bool isOff()
		{
			return off;
		}

		public override bool equals(object o)
		{
			if (this == o)
			{
				return true;
			}
			// Requires the exact same runtime type, so a subclass instance never equals a base
			// instance even when the fields match.
			if (o == null || GetType() != o.GetType())
			{
				return false;
			}
			global::net.obteren.document.ListIndexProperty listIndexProperty = (global::net.obteren.document.ListIndexProperty)o;
			if (index != listIndexProperty.index)
			{
				return false;
			}
			if (off != listIndexProperty.off)
			{
				return false;
			}
			return true;
		}

		public override int hashCode()
		{
			// Example: NONE hashes to -1*31+0 = -31 and the OFF marker to -31+1 = -30, so the two
			// differ even though both hold index -1.
			int value = index * 31 + (off ? 1 : 0);
			return value;
		}

		static ListIndexProperty()
		{
			// NONE is just index -1 with off false, so new ListIndexProperty(-1) equals it and
			// also reports isNone.
			NONE = new global::net.obteren.document.ListIndexProperty(-1);
		}

		public ListIndexProperty(bool off)
		{
			// Passing false throws IllegalArgumentException, so off can only become true here and
			// always together with index -1.
			if (!off)
			{
				string message = "Only use this constructor with a parameter of true";
				throw new IllegalArgumentException(message);
			}
			index = -1;
			this.off = off;
		}

		public ListIndexProperty(global::net.obteren.document.ListIndexProperty src)
		{
			// src must not be null, since both fields are read from it directly.
			index = src.index;
			off = src.off;
		}

		public virtual bool isNone()
		{
			return index == -1 && !off;
		}

		public override string toString()
		{
			return "ListIndexProperty{" + ((!this.off) ? ("index=" + index) : "OFF") + '}';
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			this.GetObjectData(p0, p1);
		}

		[HideFromJava]
		protected ListIndexProperty(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
