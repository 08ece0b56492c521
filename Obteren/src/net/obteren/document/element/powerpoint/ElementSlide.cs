using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.document.element.powerpoint;

[Serializable]
public class ElementSlide : ElementSection
{
	/// <summary>
	/// A slide with the page setup of the section src (its headers copied when copyHeaders).
	/// </summary>
	public ElementSlide(ElementSection src, bool copyHeaders)
		: base(src, copyHeaders)
	{
	}

	/// <summary>
	/// Deserialization constructor; a slide is restored the same way as its section base.
	/// </summary>
	[HideFromJava]
	protected ElementSlide(SerializationInfo a, StreamingContext b)
		: base(a, b)
	{
	}
}
