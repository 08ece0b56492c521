/*
 * A number field that shows how many pages the current section has. setResult asks fd for its
 * section, reads getNumPages from it, formats the count with the inherited formatNumber and stores
 * the text through setResultText. The static constructor runs ElementFieldNumber.__clinit first,
 * and this type's own __clinit is empty. duplicate ignores copyProps and passes copyBody to the
 * copy constructor as the copy mode.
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
	public class ElementFieldSectionNumPages : ElementFieldNumber
	{
		/// <summary>
		/// Creates the field from its instruction (a number style or pattern switch may follow the
		/// field name).
		/// </summary>
		public ElementFieldSectionNumPages(bool isSimple, string instrText, ListBody body)
			: base(isSimple, null, instrText, body)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void __clinit()
		{
		}

		public ElementFieldSectionNumPages(ElementFieldSectionNumPages src, int copyMode) : base(src, copyMode)
		{
		}

		[LineNumberTable(57)]
		public virtual ElementFieldSectionNumPages duplicate(int copyProps, int copyBody)
		{
			return new ElementFieldSectionNumPages(this, copyBody);
		}

		[LineNumberTable(new byte[] {20, 121})]
		public override void setResult(ElementField.FieldData fd, ElementChar chr, Document document)
		{
			// Only fd is read; chr and document play no part, so any two fields given the same
			// section show the same count.
			setResultText(formatNumber(fd.getSection().getNumPages()));
		}

		[LineNumberTable(80)]
		public override string toString()
		{
			// The label here matches the one ElementFieldSectionNum writes.
			return new StringBuilder().append("field-numpages{").append(base.toString()).append("}").toString();
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Calls through an Element reference land on the typed duplicate.
			return duplicate(i1, i2);
		}
		/// <summary>
		/// Runs ElementFieldNumber.__clinit() once when the type is first used, before any instance exists.
		/// </summary>
		[HideFromJava]
		static ElementFieldSectionNumPages()
		{
			ElementFieldNumber.__clinit();
		}

		[HideFromJava]
		protected ElementFieldSectionNumPages(global::System.Runtime.Serialization.SerializationInfo a0, global::System.Runtime.Serialization.StreamingContext a1)
			: base(a0, a1)
		{
		}

		/// <summary>
		/// Builds the field from a fields holder; the base constructors set all state.
		/// </summary>
		[LineNumberTable(new byte[] { 32, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementFieldSectionNumPages(ElementFieldSectionNumPagesFields fields) : base(fields)
		{
		}
	}
}
