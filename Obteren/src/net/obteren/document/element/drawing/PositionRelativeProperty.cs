/*
 * Abstract base for a one-byte position mode, with constants for inline, margin, page and cell
 * placement. Subclasses set the byte through a protected constructor or copy it from another
 * instance, and no setter exists to change it afterward. equals compares both the runtime class
 * and the byte, so two different subclasses holding the same byte are unequal. hashCode returns
 * the byte sign-extended. Serialization goes through IKVM's helper in GetObjectData and in the
 * protected serialization constructor.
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
	[Implements(new string[]
	{
		"java.io.Serializable"
	})]
	[Serializable]
	public abstract class PositionRelativeProperty : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		public virtual byte getValue()
		{
			return this.value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			19,
			102,
			147,
			135,
			146
		})]
		public override bool equals(global::System.Object o)
		{
			// The same reference returns true at once. Otherwise null or another runtime class is
			// unequal, so two different subclasses that both hold POSITION_PAGE (2) do not match.
			return this == o || (o != null && this.GetType() == o.GetType() && this.value == ((global::net.obteren.document.element.drawing.PositionRelativeProperty)o).value);
		}

		public override int hashCode()
		{
			// The sbyte cast sign-extends: a value of 200 hashes to -56. Objects that are equal
			// still hash alike, because equality requires equal bytes.
			return (sbyte)this.value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			179,
			104,
			103
		})]
		protected internal PositionRelativeProperty()
		{
			// The parameterless constructor starts at POSITION_INLINE (0).
			this.value = 0;
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			131,
			104,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal PositionRelativeProperty(byte position)
		{
			// Widening to int and narrowing back leaves the byte unchanged; for example, 51 stays
			// 51.
			int i = position;
			this.value = (byte)i;
		}

		[LineNumberTable(new byte[]
		{
			5,
			104,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal PositionRelativeProperty(global::net.obteren.document.element.drawing.PositionRelativeProperty src)
		{
			this.value = src.value;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(global::net.obteren.document.element.drawing.PositionRelativeProperty value)
		{
			global::java.io.Serializable result;
			result.__n419d09ce27d40ccf8a2fb2a7 = value;
			return result;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			this.GetObjectData(p0, p1);
		}

		[HideFromJava]
		protected PositionRelativeProperty(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}

		public const byte POSITION_INLINE = 0;

		public const byte POSITION_MARGIN = 1;

		public const byte POSITION_PAGE = 2;

		public const byte POSITION_CELL = 51;

		[Modifiers(Modifiers.Protected | Modifiers.Final)]
		private byte value;
	}
}
