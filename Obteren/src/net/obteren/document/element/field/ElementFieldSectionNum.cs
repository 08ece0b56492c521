/*
 * A number field that shows the current section number. setResult reads fd.getSectionOn(), formats
 * it with the inherited formatNumber and stores the text through setResultText, so the result
 * depends only on fd and this field's number format. The static constructor runs
 * ElementFieldNumber.__clinit before this type is used, while this type's own __clinit does
 * nothing. Copies go through the copy constructor, with copyBody as the copy mode.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.text;
using java.util;
using net.obteren.document.atweb;

namespace net.obteren.document.element.field
{
	[Serializable]
	public class ElementFieldSectionNum : ElementFieldNumber
	{
		/// <summary>
		/// Creates the field from its instruction (a number style or pattern switch may follow the
		/// field name).
		/// </summary>
		public ElementFieldSectionNum(bool isSimple, string instrText, ListBody body)
			: base(isSimple, null, instrText, body)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void __clinit()
		{
		}

		public ElementFieldSectionNum(ElementFieldSectionNum src, int copyMode) : base(src, copyMode)
		{
		}

		[LineNumberTable(57)]
		public virtual ElementFieldSectionNum duplicate(int copyProps, int copyBody)
		{
			// copyProps is ignored; copyBody is passed on as the copy mode.
			return new ElementFieldSectionNum(this, copyBody);
		}

		[LineNumberTable(new byte[] {20, 116})]
		public override void setResult(ElementField.FieldData fd, ElementChar chr, Document document)
		{
			// chr and document are not used here; the section number is the only input.
			setResultText(formatNumber(fd.getSectionOn()));
		}

		[LineNumberTable(80)]
		public override string toString()
		{
			// The label is the same one that ElementFieldSectionNumPages writes.
			return new StringBuilder().append("field-numpages{").append(base.toString()).append("}").toString();
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Routes Element-typed duplicate calls to the typed duplicate above.
			return duplicate(i1, i2);
		}
		/// <summary>
		/// Runs ElementFieldNumber.__clinit() once when the type is first used, before any instance exists.
		/// </summary>
		[HideFromJava]
		static ElementFieldSectionNum()
		{
			ElementFieldNumber.__clinit();
		}

		[HideFromJava]
		protected ElementFieldSectionNum(global::System.Runtime.Serialization.SerializationInfo a0, global::System.Runtime.Serialization.StreamingContext a1)
			: base(a0, a1)
		{
		}

		/// <summary>
		/// Builds the field from a fields holder; all state is set by the base constructors.
		/// </summary>
		[LineNumberTable(new byte[] { 32, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldSectionNum(ElementFieldSectionNumFields fields) : base(fields)
		{
		}
	}
}
