/*
 * Marks the end of a field in the element list and keeps a link back to the field that opened it,
 * so either end can be reached from the other.
 */
using System;
using net.obteren.util;


namespace net.obteren.document.element.field
{
	[Serializable]
	public partial class ElementFieldEnd : ElementPsuedoEnd
	{
		public ElementFieldEnd(ElementField field)
		{
			this.field = field;
		}

		/// <summary>
		/// The copy refers to the same field object as src.
		/// </summary>
		public ElementFieldEnd(ElementFieldEnd src) : base(src)
		{
			this.field = src.field;
		}

        /// <summary> Duplicate an element.
        /// </summary>
		public virtual ElementFieldEnd duplicate(int copyProps, int copyBody)
		{
			return new ElementFieldEnd(this);
		}

		/// <summary>
		/// Any ElementFieldEnd counts as equal, whichever field it closes.
		/// </summary>
		public override bool equals(object obj)
		{
			return obj is ElementFieldEnd;
		}

		public virtual ElementField getField()
		{
			return field;
		}

        public override Element getStartElement()
        {
            return field;
        }

		public override int getType()
		{
			return 25;
		}

		public override string toString()
		{
			return "ElementFieldEnd";
		}
	}
}
