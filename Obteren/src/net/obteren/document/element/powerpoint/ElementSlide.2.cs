/*
 * Declares a slide as a kind of section, with only a serialization constructor that passes its
 * data to ElementSection.
 */
using IKVM.Attributes;
using java.lang;
using net.obteren.env;

namespace net.obteren.document.element.powerpoint
{
	[global::System.Serializable]
	public class ElementSlide : ElementSection
	{
		[HideFromJava]
		protected ElementSlide(global::System.Runtime.Serialization.SerializationInfo a, global::System.Runtime.Serialization.StreamingContext b)
			: base(a, b)
		{
		}
	}
}
