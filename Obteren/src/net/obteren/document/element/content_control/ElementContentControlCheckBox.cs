#pragma warning disable
namespace net.obteren.document.element.content_control
{
	[System.Serializable]
	[IKVM.Attributes.Implements(new string[] { "net.obteren.document.element.IElementFormCheckBox" })]
	public partial class ElementContentControlCheckBox : net.obteren.document.element.content_control.ElementContentControlForm, net.obteren.document.element.IElementFormCheckBox
	{
		internal bool @checked;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 172, 173, 150, 123, 102, 123, 102, 113, 107, 98, 108, 255, 40, 70, 226, 61, 129, 133 })]
		public ElementContentControlCheckBox(int mode, string sdtPr, string sdtEndPr, net.obteren.document.ListBody body) : base(mode, sdtPr, sdtEndPr, body)
		{
			try
			{
				net.obteren.env.xml.TinyDocument doc = net.obteren.env.xml.TinyDocument.load((java.io.InputStream) new java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(sdtPr, "UTF8")));
				net.obteren.env.xml.TinyElement node = (net.obteren.env.xml.TinyElement) doc.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "//w:sdtPr");
				if (node != null)
				{
					// This path starts with "//", so it searches the whole document and not only
					// below node.
					node = (net.obteren.env.xml.TinyElement) node.selectSingleNode("w14", "http://schemas.microsoft.com/office/word/2010/wordml", "//w14:checkbox/w14:checked");
					if (node != null)
					{
						string val = node.getAttribute("w14:val", "http://schemas.microsoft.com/office/word/2010/wordml");
						// An empty or missing value returns early and leaves checked false. The
						// accepted true values are "1", "on" and "true", compared after trimming
						// and ignoring case.
						if (val == null || java.lang.String.instancehelper_length(val) == 0)
							return ;
						val = java.lang.String.instancehelper_toLowerCase(java.lang.String.instancehelper_trim(val));
						this.@checked = java.lang.String.instancehelper_equals(val, "1") || java.lang.String.instancehelper_equals(val, "on") || java.lang.String.instancehelper_equals(val, "true");
					}
				}
			}
			catch (System.Exception ex)
			{
				net.obteren.env.TRAP.trap();
				// ignore error - leave checked as false
			}
		}
		
		/// <summary>
		/// Copy constructor - used by duplicate().
		/// </summary>
		/// <param name="src">the property we are copying.</param>
		/// <param name="copyBody">if 0, the body is left out; if 1, a new inner list of the body is created but each Element in the body is the same object;
		/// if 3, each Element is duplicated as well.</param>
		/// <exception cref="XmlReportException"> on any error.</exception>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 3, 106, 108 })]
		public ElementContentControlCheckBox(net.obteren.document.element.content_control.ElementContentControlCheckBox src, int copyBody) : base(src, copyBody)
		{
			@checked = src.@checked;
		}
		
		/// <summary>
		/// Create a duplicate of this element.
		/// </summary>
		/// <param name="copyProps">what elements within this one to copy as well.</param>
		/// <param name="copyBody">same as copyProps for duplicating the body.</param>
		/// <returns> the duplicate element.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(66)]
		public virtual net.obteren.document.element.content_control.ElementContentControlCheckBox duplicate(int copyProps, int copyBody)
		{
			return new net.obteren.document.element.content_control.ElementContentControlCheckBox(this, copyBody);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 28, 104, 99, 162, 121, 103, 104, 103, 107, 152, 130, 194, 110, 108, 194, 111, 113, 111 })]
		public override RectangleInt getExtent(net.obteren.document.element.ElementLine line)
		{
			// The base extent is computed first. A null base extent, meaning no text or paragraph
			// in the body, gives no extent for the checkbox.
			RectangleInt r = base.getExtent(line);
			if (r == null)
				return null;
			// checkbox is full width...
			net.obteren.document.DocIterator iter = new net.obteren.document.DocIterator(body);
			while (iter.hasNext())
			{
				net.obteren.document.element.Element el = iter.next();
				if (el is net.obteren.document.element.ElementChar)
				{
					net.obteren.document.element.ElementChar ec = (net.obteren.document.element.ElementChar) el;
					// The first ElementChar decides the size: a square of font size * 10 on each
					// side, with no regard to the base extent's size. For example, a font size of
					// 24 gives 240 by 240.
					int sz = ec.getCalculatedFontSize() * 10;
					r.height = r.width = sz;
					return r;
				}
			}
			if (r.width < r.height)
			{
				r.width = r.height;
				return r;
			}
			// else square the selection around the checkbox...
			int w = r.width - r.height;
			r.y -= w / 2;
			r.height += w;
			return r;
		}
		
		
		/// <summary>
		/// Tests if this is checked. This ignores any display value in the field, so it may have changed due to an update!
		/// </summary>
		/// <returns> true if it is checked; false otherwise. </returns>
		public virtual bool isChecked()
		{
			return @checked;
		}
		
		/// <summary>
		/// Sets the value to be isChecked.
		/// </summary>
		/// <param name="isChecked"> true if it is checked; false otherwise.  </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 112, 162, 231, 70, 123, 123, 123, 99, 101, 145, 124, 100, 101, 180, 115, 113, 159, 2, 173, 99, 113, 153, 110, 105, 98, 110, 107, 119, 111, 112, 99, 130, 100, 101, 255, 9, 69, 2, 97, 133 })]
		public virtual void  setChecked(bool isChecked)
		{
			int c = isChecked?1:0;
			// The flag is set before the XML update, so it stays set even if rewriting sdtPr
			// fails.
			@checked = c != 0;
			try
			{
				net.obteren.env.xml.TinyDocument doc = net.obteren.env.xml.TinyDocument.load((java.io.InputStream) new java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(sdtPr, "UTF8")));
				// A missing root makes sdtPrNode null, and the exception this throws is swallowed
				// by the catch below, so sdtPr and the body are left unchanged.
				net.obteren.env.xml.TinyElement sdtPrNode = (net.obteren.env.xml.TinyElement) doc.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "/w:sdtPr");
				// there, for sure, or it wouldn't have parsed as a checkbox 
				net.obteren.env.xml.TinyElement node = (net.obteren.env.xml.TinyElement) sdtPrNode.selectSingleNode("w14", "http://schemas.microsoft.com/office/word/2010/wordml", "w14:checkbox");
				if (node == null)
				{
					net.obteren.env.TRAP.trap();
					node = sdtPrNode.addElement("http://schemas.microsoft.com/office/word/2010/wordml", "w14:checkbox");
				}
				// add / replace checked
				net.obteren.env.xml.TinyElement node1 = (net.obteren.env.xml.TinyElement) node.selectSingleNode("w14", "http://schemas.microsoft.com/office/word/2010/wordml", "w14:checked");
				if (node1 == null)
				{
					net.obteren.env.TRAP.trap();
					node1 = node.addElement("http://schemas.microsoft.com/office/word/2010/wordml", "w14:checked");
				}
				else if (node1.containsAttribute("w14:val", "http://schemas.microsoft.com/office/word/2010/wordml"))
					node1.removeAttribute("w14:val", "http://schemas.microsoft.com/office/word/2010/wordml");
				// Any existing value is removed first so that only one w14:val remains. It is
				// written as "0" or "1", both of which the constructor reads back.
				node1.addAttribute("w14:val", "http://schemas.microsoft.com/office/word/2010/wordml", (c == 0)?"0":"1");
				// save changes
				sdtPr = doc.buildString(false);
				int foundTextNode = 0;
				// The ballot-box symbols track the flag: an empty box when unchecked and a box
				// with an X when checked.
				string newValue = (c == 0)?"☐":"☒";
				java.util.ListIterator iter = body.listIterator();
				while (iter.hasNext())
				{
					net.obteren.document.element.Element node2 = (net.obteren.document.element.Element) iter.next();
					if (!(node2 is net.obteren.document.element.ElementText))
						continue;
					net.obteren.document.element.ElementText cel = (net.obteren.document.element.ElementText) node2;
					// else set the display to the proper symbol
					cel.setText(newValue);
					// strip off any body elements
					int index = iter.nextIndex() + 1;
					net.obteren.env.TRAP.trap(body.size() >= index);
					while (index < body.size())
						body.remove(index);
					foundTextNode = 1;
					break;
				}
				if (foundTextNode == 0)
				{
					net.obteren.env.TRAP.trap();
					// With no text element in the body, a new one holding the symbol is added, so
					// the display always ends up matching the flag unless an exception occurs.
					body.add(new net.obteren.document.element.ElementText(newValue));
				}
			}
			catch (System.Exception ex)
			{
				net.obteren.env.TRAP.trap();
				// ignore error
			}
		}
		
		/// <summary>
		/// Gets the symbol that is being used for the checkbox when displayed.
		/// </summary>
		/// <returns> 
		/// the checkbox symbol we found; null if we did not find one.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 160, 67, 115, 114, 136, 147, 174, 136, 147, 238, 51, 233, 81 })]
		public virtual string getCheckboxSymbol()
		{
			for (int j = 0; j < getElementBody().size(); j++)
			{
				net.obteren.document.element.Element el = (net.obteren.document.element.Element) getElementBody().get(j);
				// The first body element whose text is exactly one character is taken as the
				// symbol. A paragraph with longer text is skipped rather than searched.
				if (el is net.obteren.document.element.ElementText && java.lang.String.instancehelper_length(((net.obteren.document.element.ElementText) el).getText()) == 1)
				{
					return ((net.obteren.document.element.ElementText) el).getText();
				}
				else if (el is net.obteren.document.element.ElementPara && java.lang.String.instancehelper_length(((net.obteren.document.element.ElementPara) el).getAllText()) == 1)
				{
					return ((net.obteren.document.element.ElementPara) el).getAllText();
				}
			}
			return null;
		}
		
		/// <summary>
		/// Tests if the inner text is a simple string or actually has paragraphs etc.
		/// </summary>
		/// <returns> as described. </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 160, 91, 127, 1, 104, 98, 130 })]
		public virtual bool containsPara()
		{
			java.util.Iterator iter = getElementBody().iterator();
			while (iter.hasNext())
			{
				net.obteren.document.element.Element el = (net.obteren.document.element.Element) iter.next();
				if (el is net.obteren.document.element.ElementPara)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Returns the contained ElementPara if we contain para() - otherwise we return NULL. 
		/// </summary>
		/// <returns> the ElementParent if we contain a para(); NULL otherwise.  </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 160, 103, 127, 1, 104, 103, 98 })]
		public virtual net.obteren.document.element.ElementPara getElementPara()
		{
			java.util.Iterator iter = getElementBody().iterator();
			while (iter.hasNext())
			{
				net.obteren.document.element.Element el = (net.obteren.document.element.Element) iter.next();
				if (el is net.obteren.document.element.ElementPara)
				{
					return (net.obteren.document.element.ElementPara) el;
				}
			}
			return null;
		}
		
		public virtual int getSize()
		{
			return 0;
		}
		
		public virtual bool isSizeAuto()
		{
			return true;
		}
		
		[IKVM.Attributes.HideFromJava]
		protected ElementContentControlCheckBox(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) : base(a, b)
		{
		}
	}
}
