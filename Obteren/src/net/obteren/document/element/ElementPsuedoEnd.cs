/*
 * Abstract element that marks where a span ends and must return the element that opened it; it
 * adds no state, and each constructor hands creation straight to Element.
 */
using System;

namespace net.obteren.document.element
{
	[Serializable]
	public abstract class ElementPsuedoEnd : Element
	{
		/// <summary>
		/// Each concrete end marker must return the element that opened its span.
		/// </summary>
		public abstract net.obteren.document.element.Element getStartElement();

		protected internal ElementPsuedoEnd()
		{
		}

		/// <summary>
		/// The copy source may be any Element, not only another end marker.
		/// </summary>
		protected internal ElementPsuedoEnd(net.obteren.document.element.Element src) : 
			base(src)
		{
		}

		protected internal ElementPsuedoEnd(net.obteren.document.atweb.ElementPsuedoEndFields fields) :
			base(fields)
		{
		}

		[IKVM.Attributes.HideFromJava]
		protected ElementPsuedoEnd(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
			base(info, context)
		{
		}
	}
}
