/*
 * Copies and exposes a page-reference field: the name of its target, whether it is a hyperlink,
 * and the paragraph that holds the target. setPara stores that paragraph, and setPageNum writes
 * the page number as plain decimal result text. The field reports itself dynamic and is queried
 * under the name fieldpageref.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using net.obteren.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document.element.field
{
	[Serializable]
	public class ElementFieldPageRef : ElementField
	{
		[LineNumberTable(new byte[]
		{
		23, 234, 19, 231, 110, 108, 108, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFieldPageRef(ElementFieldPageRef src, int copyMode)
			: base(src, copyMode)
		{
			// hyperlink is reset and then taken from the source, so the copy ends with the
			// source's value. para is shared by reference, not duplicated.
			hyperlink = false;
			name = src.name;
			hyperlink = src.hyperlink;
			para = src.para;
		}

		[LineNumberTable(88)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementFieldPageRef duplicate(int copyProps, int copyBody)
		{
			// copyProps is not used; copyBody is passed on as the copy mode.
			return new ElementFieldPageRef(this, copyBody);
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual bool isHyperlink()
		{
			return hyperlink;
		}

		[LineNumberTable(new byte[] { 63, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setPageNum(int pageNum)
		{
			// Integer.toString gives plain decimal digits with no number formatting; for example,
			// 12 becomes "12" and a negative value keeps its minus sign.
			setResultText(global::java.lang.Integer.toString(pageNum));
		}

		public virtual ElementPara getPara()
		{
			return para;
		}

		public virtual void setPara(ElementPara para)
		{
			this.para = para;
		}

		public override bool isDynamic()
		{
			// Always true for this field.
			return true;
		}

		public override string queryableName()
		{
			return "fieldpageref";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(151)]
		public override string toString()
		{
			string text = base.toString();
			return new global::java.lang.StringBuilder().append("field-pageref{").append(text).append(",name:").append(name).append("}").toString();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(25)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementFieldPageRef(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
