/*
 * Describes an outline by an optional line width and an optional cap. A null field means unset,
 * and the getters substitute defaults when they read it. Both fields are set only in the
 * constructor. NIL, built with both fields null, reports the defaults for everything.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using net.obteren.document.element.drawing;
using IKVM.Attributes;
using ikvm.@internal;

namespace net.obteren.document
{
	[Implements(new string[]
	{
		"java.io.Serializable"
	})]
	[Serializable]
	public class OutlineStyle : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const int DEFAULT_LINE_WIDTH = 0;

		public static readonly LineElements.Cap DEFAULT_CAP;

		public static readonly global::net.obteren.document.OutlineStyle NIL;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private global::java.lang.Integer width;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private LineElements.Cap cap;

		public virtual int getLineWidth()
		{
			// A null width reads as 0, the same value as DEFAULT_LINE_WIDTH, so NIL has line width
			// 0.
			if (width != null)
			{
				return width.intValue();
			}
			return 0;
		}

		public virtual LineElements.Cap getCap()
		{
			if (cap != null)
			{
				return cap;
			}
			// The fallback happens at read time, so NIL returns DEFAULT_CAP without ever storing
			// it.
			return DEFAULT_CAP;
		}

		public OutlineStyle(global::java.lang.Integer width, LineElements.Cap cap)
		{
			this.width = width;
			this.cap = cap;
		}

		static OutlineStyle()
		{
			DEFAULT_CAP = LineElements.Cap.bass;
			NIL = new global::net.obteren.document.OutlineStyle(null, null);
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
		protected OutlineStyle(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
