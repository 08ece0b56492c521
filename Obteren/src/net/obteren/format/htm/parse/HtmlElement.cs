/*
 * Abstract base for every node in the parsed HTML tree. It holds a link to the enclosing open tag,
 * which starts null, and a new-line rendering flag, which starts false. Both are plain fields
 * changed only through setters. Serialization in both directions goes through the IKVM runtime
 * serialization helper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.format.htm.parse
{
	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	[SourceFile("HtmlTokenizer.java")]
	internal abstract class HtmlElement : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		// The enclosing open tag; it stays null until setParentTag is called, and the setter does
		// no consistency check against that tag's children.
		private HtmlOpenTag parentTag;

		// Whether this element should be rendered starting on a new line; false unless
		// setIsRenderOnNewLine changes it.
		private bool renderOnNewLine;

		[LineNumberTable(new byte[] { 161, 88, 232, 72 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal HtmlElement()
		{
			renderOnNewLine = false;
		}

		public virtual HtmlOpenTag getParentTag()
		{
			return parentTag;
		}

		public virtual void setParentTag(HtmlOpenTag opentag)
		{
			parentTag = opentag;
		}

		public virtual bool isRenderOnNewLine()
		{
			return renderOnNewLine;
		}

		public virtual void setIsRenderOnNewLine(bool c)
		{
			renderOnNewLine = c;
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		// The explicit interface implementation forwards to the protected virtual method, so
		// subclasses can override serialization in one place.
		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			GetObjectData(p0, p1);
		}

		[HideFromJava]
		protected HtmlElement(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
