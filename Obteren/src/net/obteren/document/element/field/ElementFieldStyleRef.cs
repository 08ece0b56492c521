/*
 * Shows text taken from the document near an element whose style matches the style named in the
 * STYLEREF instruction. The constructor keeps the option after the field keyword as styleName.
 * setResult walks the document with a DocIterator. A matching paragraph stores that paragraph's
 * body in the inherited body field and ends the walk. A matching character run records the text
 * element right after it. Only recorded text becomes the field's result.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.element.field
{
	[Serializable]
	public partial class ElementFieldStyleRef : ElementField
	{
		// The style (id or name) whose nearest text the field shows.
		private string styleName;

		/// <summary>
		/// Creates the field from its instruction: STYLEREF "style name" followed by switches.
		/// </summary>
		public ElementFieldStyleRef(bool isSimple, ElementChar charField, string instrText, ListBody body) : base(isSimple, charField, instrText, body)
		{
			string[] opts = parseOptions(instrText);
			// With nothing after the keyword, styleName stays null.
			styleName = opts.Length > 1 ? opts[1] : null;
		}

		public ElementFieldStyleRef(ElementFieldStyleRef src, int copyMode) : base(src, copyMode)
		{
			styleName = null;
			styleName = src.styleName;
		}

		[LineNumberTable(new byte[] {40, 103, 98, 98, 107, 103, 106, 130, 
			107, 114, 148, 117, 106, 110, 113, 147, 117, 197, 109, 165, 104, 109, 111, 109, 
			113, 100, 162, 99, 162, 133, 99, 105})]
		public override void setResult(ElementField.FieldData fd, ElementChar elem, Document document, Element endElement)
		{
			DocIterator next_element = new DocIterator(document);
			string text = null;
			// Set to 1 once endElement has been passed or, when there is no end element, once a
			// text has been found.
			int saw_end = 0;
			while (next_element.hasNext())
			{
				Element test_element = next_element.next();
				// Uses Java equals, so an element that compares equal to endElement also counts as
				// the end.
				if (java.lang.Object.instancehelper_equals(test_element, endElement))
				{
					saw_end = 1;
				}

				if (test_element is ElementPara)
				{
					string style = ((ElementPara) test_element).getProps().getStyle();
					ElementPara.__clinit();
					// The numbers 1 and 3 are copy modes passed to the ElementPara constructor.
					ElementPara para = new ElementPara((ElementPara) test_element, 1, 3);
					if (style != null && stylesMatch(style, fd))
					{

						if (para.containsElementOfType(5))
						{
							ElementPara matchpara = (ElementPara) getParentOfType(6);
							if (matchpara != null)
							{
								// Same paragraph or same text as the field's enclosing paragraph:
								// the type-5 element is removed and the walk moves on instead of
								// taking this paragraph.
								if (para.equals(matchpara) || java.util.Objects.equals(para.getAllText(), matchpara.getAllText()))
								{
									para.getElementBody().remove(para.getElementOfType(5));
									continue;
								}
							}
						}
						// Setting body leaves text unchanged, so only a character run that matched
						// earlier gives a result.
						body = para.getElementBody();
						break;
					}
				}

				if (test_element is ElementChar)
				{
					string style = ((ElementChar) test_element).getStyle();
					if (style != null && stylesMatch(style, fd))
					{
						if (test_element.getNext() is ElementText)
						{
							// Only a text element directly after the styled run counts; a later
							// match replaces an earlier one.
							text = ((ElementText) test_element.getNext()).getText();
							if (endElement == null)
							{
								saw_end = 1;
							}
						}

						// Until the end is seen, the walk goes on, so later matches can still
						// replace text.
						if (saw_end != 0)
						{
							break;
						}
					}
				}
			}

			// With no match, the existing result is left unchanged.
			if (text != null)
			{
				setResultText(text);
			}
		}

		[LineNumberTable(87)]
		private bool stylesMatch(string style, ElementField.FieldData fd)
		{
			ParaStyle pStyle = fd.getDocHdr().getStyle(style);
			// True when styleName equals either the style's id or its name.
			return (!java.lang.String.instancehelper_equals(styleName, pStyle.getId()) && !java.lang.String.instancehelper_equals(styleName, pStyle.getName()) ? 0 : 1) != 0;
		}

		[LineNumberTable(65)]
		public virtual ElementFieldStyleRef duplicate(int copyProps, int copyBody)
		{
			return new ElementFieldStyleRef(this, copyBody);
		}

		[LineNumberTable(new byte[] {27, 108})]
		public override void setResult(ElementField.FieldData fd, ElementChar elem, Document document)
		{
			// With a null end element, the first matching run that is followed by text ends the
			// walk.
			setResult(fd, elem, document, null);
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementFieldStyleRef(global::System.Runtime.Serialization.SerializationInfo a0, global::System.Runtime.Serialization.StreamingContext a1)
			: base(a0, a1)
		{
		}
	}
}
