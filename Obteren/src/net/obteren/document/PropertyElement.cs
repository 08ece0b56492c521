/*
 * Abstract base for elements that produce an object from an IPropParent through getElement;
 * subclasses supply that lookup.
 */
using System;

namespace net.obteren.document
{
	public abstract class PropertyElement : global::java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			159, 160, 136
		})]
		protected internal PropertyElement()
		{
		}

		public abstract object getElement(global::net.obteren.document.IPropParent ipp);

		/// <summary>
		/// Returns false unless a subclass overrides it.
		/// </summary>
		public virtual bool isListIndex()
		{
			return false;
		}
	}
}
