/*
 * Resolves a style-reference field by scanning the document for the first paragraph or character
 * element whose style matches the field's stored styleName. A paragraph match takes that
 * paragraph's body as the result; a character match takes the text that follows it. The copy
 * constructor carries styleName across so duplicates resolve the same way. stylesMatch looks up
 * each candidate style through the field data's document header.
 */
using System;

namespace net.obteren.document.element.field
{
    [Serializable]
    public class ElementFieldStyleRef : net.obteren.document.element.field.ElementField
	{
		public ElementFieldStyleRef(net.obteren.document.element.field.ElementFieldStyleRef src, int copyMode) : base((net.obteren.document.element.field.ElementField)src, copyMode)
		{
			styleName = null;
			styleName = src.styleName;
		}
		
		/// <summary>
		/// True when styleName equals either the looked-up style's id or its name, so either
		/// spelling finds the same style.
		/// </summary>
		private bool stylesMatch(string styleId, net.obteren.document.element.field.ElementField.FieldData data)
		{
			net.obteren.document.ParaStyle ps = data.getDocHdr().getStyle(styleId);
			return styleName.Equals(ps.getId()) || styleName.Equals(ps.getName());
		}

		public virtual net.obteren.document.element.field.ElementFieldStyleRef duplicate(int copyProps, int copyBody)
		{
			return new net.obteren.document.element.field.ElementFieldStyleRef(this, copyBody);
		}
		
		/// <summary>
		/// Stops at the first matching paragraph or character element in iteration order; with no
		/// match, body and result text stay unchanged.
		/// </summary>
		public override void setResult(net.obteren.document.element.field.ElementField.FieldData fd, net.obteren.document.element.ElementChar elem, net.obteren.document.Document document)
		{
			net.obteren.document.DocIterator it = new net.obteren.document.DocIterator(document);
			while (it.hasNext())
			{
				net.obteren.document.element.Element ele = it.next();
				if (ele is net.obteren.document.element.ElementPara)
				{
					string s = ((net.obteren.document.element.ElementPara)ele).getProps().getStyle();
					if (s != null)
					{
						if (stylesMatch(s, fd))
						{
							body = ((net.obteren.document.element.ElementPara)ele).getElementBody();
							break;
						}
					}
				}
				
				if (ele is net.obteren.document.element.ElementChar)
				{
					string s = ((net.obteren.document.element.ElementChar)ele).getStyle();
					if (s != null)
					{
						if (stylesMatch(s, fd))
						{
							// A character match sets text only when the very next element is an
							// ElementText, yet the scan stops either way.
							if ((((net.obteren.document.element.ElementChar)ele).getNext() is net.obteren.document.element.ElementText))
							{
								setResultText(((net.obteren.document.element.ElementText)((net.obteren.document.element.ElementChar)ele).getNext()).getText());
							}
							break;
						}
					}
				}
			}
		}
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public virtual net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		protected ElementFieldStyleRef(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) : base(a, b)
		{
		}

	}

}
