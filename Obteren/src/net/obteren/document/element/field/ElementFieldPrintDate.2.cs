/*
 * Implements a print-date field whose date is taken from the field data's getNow rather than from
 * stored state, so it reports itself as dynamic. Duplication, whether through duplicate or the
 * Element-typed bridge method, goes through the copy constructor, which keeps the source's format.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.text;
using java.util;

namespace net.obteren.document.element.field
{
	[Serializable]
	public partial class ElementFieldPrintDate : ElementFieldDateBase
	{
		public ElementFieldPrintDate(ElementFieldPrintDate src, int copyMode) : base((ElementFieldDateBase) src, copyMode)
		{
			this.format = null;
			this.format = src.format;
		}

		[LineNumberTable(60)]
		public virtual ElementFieldPrintDate duplicate(int copyProps, int copyBody)
		{
			// Only copyBody is forwarded as the copy mode; copyProps has no effect here.
			return new ElementFieldPrintDate(this, copyBody);
		}

		public override bool isDynamic()
		{
			return true;
		}

		[LineNumberTable(75)]
		protected internal override Date getDate(ElementField.FieldData fd)
		{
			return fd.getNow();
		}

		[LineNumberTable(85)]
		public override string toString()
		{
			return new StringBuilder().append("field-printdate{").append(base.toString()).append("}").toString();
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Lets callers holding an Element reach this class's duplicate.
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementFieldPrintDate(global::System.Runtime.Serialization.SerializationInfo a0, global::System.Runtime.Serialization.StreamingContext a1)
			: base(a0, a1)
		{
		}
	}
}
