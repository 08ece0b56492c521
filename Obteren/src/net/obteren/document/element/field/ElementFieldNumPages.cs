/*
 * Represents a number field whose result is the document's total page count. It passes a null
 * field character to its numeric base. When setResult runs, it reads the page count from the
 * document header of the supplied field data, formats it with the base formatNumber, and stores
 * the string as the result text. toString wraps the base text in field-numpages braces.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using net.obteren.env;
using net.obteren.format;
using net.obteren.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document.element.field
{
	[Serializable]
	public class ElementFieldNumPages : ElementFieldNumber
	{
		/// <summary>
		/// Creates the field from its instruction (a number style or pattern switch may follow the
		/// field name).
		/// </summary>
		public ElementFieldNumPages(bool isSimple, string instrText, ListBody body)
			: base(isSimple, null, instrText, body)
		{
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[LineNumberTable(new byte[] { 159, 187, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFieldNumPages(ElementFieldNumber src, int copyMode)
			: base(src, copyMode)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(57)]
		public virtual ElementFieldNumPages duplicate(int copyProps, int copyBody)
		{
			// copyProps is not used; copyBody is passed on as the copy mode.
			return new ElementFieldNumPages(this, copyBody);
		}

		[LineNumberTable(new byte[] { 21, 153 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setResult(ElementField.FieldData fd, ElementChar chr, Document document)
		{
			// Only fd is read; chr and document are ignored, so the result depends solely on the
			// header's page count and the number format.
			setResultText(formatNumber(fd.getDocHdr().getNumPages()));
		}

		[LineNumberTable(82)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			string text = base.toString();
			return new global::java.lang.StringBuilder().append("field-numpages{").append(text).append("}").toString();
		}

		[HideFromJava]
		protected ElementFieldNumPages(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
