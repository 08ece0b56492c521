/*
 * Marks the end of a section in a document element tree and keeps a reference back to the
 * ElementSection that started it. getSection and getStartElement both return that reference, and
 * copies made by duplicate or the copy constructor point to the same section object.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.document.element
{
	[Serializable]
	public class ElementSectionEnd : ElementPsuedoEnd
	{
		internal ElementSection section;

		[LineNumberTable(new byte[] { 159, 173, 104, 103 })]
		public ElementSectionEnd(ElementSection section)
		{
			this.section = section;
		}

		[LineNumberTable(new byte[] { 159, 183, 105, 108 })]
		public ElementSectionEnd(ElementSectionEnd src)
			: base(src)
		{
			section = src.section;
		}

		[LineNumberTable(86)]
		public virtual ElementSectionEnd duplicate(int copyProps, int copyBody)
		{
			return new ElementSectionEnd(this);
		}

		public virtual ElementSection getSection()
		{
			return section;
		}

		public override Element getStartElement()
		{
			return section;
		}

		[LineNumberTable(74)]
		public override bool equals(object obj)
		{
			// Equality checks only the runtime type, so the ends of two different sections compare
			// equal.
			return obj is ElementSectionEnd;
		}

		public override int getType()
		{
			return TYPE_SECTION_END;
		}

		[LineNumberTable(104)]
		public override string toString()
		{
			return new java.lang.StringBuilder().append("ElementSectionEnd:").append(section.getReferenceId()).toString();
		}

		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(22)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Forwards to duplicate, so calls made through the Element-typed signature also get an
			// ElementSectionEnd.
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementSectionEnd(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
