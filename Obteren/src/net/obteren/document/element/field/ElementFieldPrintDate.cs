using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using net.obteren.util.xml ;
using net.obteren.document.atweb;

using IKVM.Attributes;
using ikvm.@internal;
using IKVM.Runtime;

using net.obteren.document.element;
using net.obteren.document.element.field;
using net.obteren.util;
using System.Runtime.Serialization;
using Exception=System.Exception;
using String=System.String;

namespace net.obteren.document.element.field
{
	/// <summary>This contains an element field, a piece of text in the document that is extracted from the documents properties and is
	/// expanded dynamically in the output based the fields rules. This particular class contains the date the document is
	/// created (i.e. printed).
	/// </summary>
	[Serializable]
	public class ElementFieldPrintDate : ElementFieldDateBase 
	{
		/// <summary>
		/// Creates the field from its instruction (PRINTDATE with an optional date pattern switch).
		/// </summary>
		public ElementFieldPrintDate(bool isSimple, string instrText, ListBody body)
			: base(isSimple, null, instrText, body)
		{
		}

		/// <summary>
		/// Copies the date format from the source; everything else is copied by
		/// ElementFieldDateBase.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 189, 234, 43, 231, 86, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldPrintDate(ElementFieldPrintDate src, int copyMode)
			: base(src, copyMode)
		{
			format = null;
			format = src.format;
		}
		/// <summary>
		/// Duplicates this object, with the new one having the same state.
		/// "Not"Element.CopyAll|For a full explanation see Element.duplicate.
		///
		/// @param copyProps "Not"Element.CopyAll|if only the properties, not the element body, should be return.
		/// @param copyBody "Not"Element.CopyAll|if only the element body, not the peroperties, should be return.
		/// </summary>
		[LineNumberTable((ushort)60)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ElementFieldPrintDate duplicate(int copyProps, int copyBody)
		{
			return new ElementFieldPrintDate(this, copyBody);
		}

		/// <summary>
		/// Returns if this field's value may differ each time the document is run with new data. A bit field can return
		/// false; a page numbe returns true.
		/// </summary>
		public override bool isDynamic()
		{
			return true;
		}

		/// <summary>
		/// The print date is the current time supplied by the field data, not a value stored in the
		/// document. Every run can therefore print a different date, which is why isDynamic returns
		/// true.
		/// </summary>
		[LineNumberTable((ushort)75)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override global::java.util.Date getDate(FieldData fd)
		{
			return fd.getNow();
		}

		[LineNumberTable((ushort)85)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
		{
			return new global::java.lang.StringBuilder().append("field-printdate{").append(base.toString()).append("}").toString();
		}

		/// <summary>
		/// The format is taken only when the stored settings supply one; otherwise it stays null.
		/// </summary>
		[LineNumberTable(new byte[] { 39, 233, 1, 231, 160, 64, 116 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldPrintDate(ElementFieldPrintDateFields fields) : base(fields)
		{
			format = null;
			if (fields.format != null)
			{
				format = fields.format;
			}
		}
		/// <summary>
		/// Returns the copy typed as Element for callers that only hold the base type.
		/// </summary>
		[LineNumberTable(24)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}
		[HideFromJava]
        protected ElementFieldPrintDate(SerializationInfo _param1, StreamingContext _param2)
            : base(_param1, _param2)
        {
        }
    }
}
