/*
 * Represents a number field whose result is the current page number within its section. It passes
 * a null field character to its numeric base. setResult reads the section page from the supplied
 * field data, formats it with the base formatNumber and stores it as the result text. toString
 * wraps the base text in field-page braces.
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
	public class ElementFieldPage : ElementFieldNumber
	{
		/// <summary>
		/// Creates the field from its instruction (a number style or pattern switch may follow the
		/// field name).
		/// </summary>
		public ElementFieldPage(bool isSimple, string instrText, ListBody body)
			: base(isSimple, null, instrText, body)
		{
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(25)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 188, 106 })]
		public ElementFieldPage(ElementFieldNumber src, int copyMode)
			: base(src, copyMode)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(58)]
		public virtual ElementFieldPage duplicate(int copyProps, int copyBody)
		{
			// copyProps is not used; copyBody is passed on as the copy mode.
			return new ElementFieldPage(this, copyBody);
		}

		[LineNumberTable(new byte[] { 20, 116 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setResult(ElementField.FieldData fd, ElementChar chr, Document document)
		{
			// Only fd is read; chr and document are ignored. The page number within the section,
			// not an absolute page, is what gets formatted.
			setResultText(formatNumber(fd.getSectionPageOn()));
		}

		[LineNumberTable(80)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			string text = base.toString();
			return new global::java.lang.StringBuilder().append("field-page{").append(text).append("}").toString();
		}

		[HideFromJava]
		protected ElementFieldPage(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
