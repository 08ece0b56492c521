using System;
using System.Runtime.Serialization;
using net.obteren.document.atweb;
namespace net.obteren.document.element
{
	[Serializable]
public partial class ElementSectionEnd:ElementPsuedoEnd
	{
		/// <summary>
		/// Returns the section this end marker closes, set by the constructor. Can be null if the
		/// constructor was given null.
		/// </summary>
		public virtual ElementSection getSection()
		{
			return section;
		}
		/// <returns> the original Element that was split to build this
		/// Element.
		/// </returns>
		public override Element getStartElement()
		{
			return section;
		}

		/// <summary>
		/// Both arguments are ignored, and the result is always a full copy made by the copy
		/// constructor.
		/// </summary>
		public virtual ElementSectionEnd duplicate(int copyProps, int copyBody)
		{
			return new ElementSectionEnd(this);
		}
		/// <returns> true if object is an ElementSectionEnd.
		/// </returns>
		public override bool equals(object obj)
		{
			// Any two section ends compare equal, whatever section each one closes.
			if (obj is ElementSectionEnd)
				return true;
			return false;
		}

		/// <returns> the Element type (used by Element.getType()).
		/// </returns>
		public override int getType()
		{
			return 63;
		}

		/// <returns> a string representation of the object.
		/// </returns>
		public override string toString()
		{
			// Throws if section is null.
			return "ElementSectionEnd:" + section.getReferenceId();
		}
		
		public ElementSectionEnd(ElementSection section)
		{
			this.section = section;

		}
		
		/// <summary>
		/// The copy points to the same section object as src. The section itself is not duplicated.
		/// </summary>
		public ElementSectionEnd(ElementSectionEnd src) : base(src)
		{
			
			this.section = src.section;
		}
		
		public virtual net.obteren.document.element.Element duplicateElement(int i1, int i2)
		{
			return duplicate(i1, i2);
		}
		
        protected ElementSectionEnd(SerializationInfo a, StreamingContext b) : base(a, b)
        {
        }
	}
}
