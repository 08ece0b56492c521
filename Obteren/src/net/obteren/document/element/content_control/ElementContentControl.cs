#pragma warning disable
namespace net.obteren.document.element.content_control
{
	[System.Serializable]
	[IKVM.Attributes.Implements(new string[] { "net.obteren.document.IElementBody", "net.obteren.document.element.IElementPageBreak" })]
	public partial class ElementContentControl : net.obteren.document.element.content_control.ElementContentControlBase, net.obteren.document.IElementBody, net.obteren.document.element.IElementPageBreak
	{
		internal global::net.obteren.document.ListBody body;
		internal bool enabled;
		internal string name;
		internal string udtGuid;
		// This control's piece on the page before and after when it is split across pages.
		internal net.obteren.document.element.content_control.ElementContentControl previousPage;
		internal net.obteren.document.element.content_control.ElementContentControl nextPage;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 183, 235, 46, 231, 83, 104, 140, 103, 134, 150, 123, 99, 182, 123, 127, 7, 116, 123, 127, 2, 113, 114, 148, 252, 70, 226, 60, 129, 101, 167 })]
		public ElementContentControl(int mode, string sdtPr, string sdtEndPr, net.obteren.document.ListBody body) : base(mode, sdtPr, sdtEndPr)
		{
			enabled = true;
			this.body = body;
			this.body.setParent(this);
			udtGuid = null;
			// Only the alias and, for a Quick Parts building block, the UDT tag are read from
			// sdtPr. Any parse or lookup failure is swallowed and leaves udtGuid null, so the
			// control is then never treated as a UDT frame.
			if (sdtPr != null)
			{
				try
				{
					net.obteren.env.xml.TinyDocument doc = net.obteren.env.xml.TinyDocument.load((java.io.InputStream) new java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(sdtPr, "UTF8")));
					net.obteren.env.xml.TinyElement node = (net.obteren.env.xml.TinyElement) doc.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "//w:sdtPr/w:alias");
					if (node != null)
					{
						name = node.getAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main"); 
					}
					// if quickpart (building block)
					node = (net.obteren.env.xml.TinyElement) doc.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "//w:sdtPr/w:docPartList/w:docPartGallery");
					// The gallery value must be exactly "Quick Parts"; any other gallery, or none,
					// skips the tag lookup and leaves udtGuid null.
					if (node != null && node.containsAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main") && java.lang.String.instancehelper_equals(node.getAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main"), "Quick Parts"))
					{
						node = (net.obteren.env.xml.TinyElement) doc.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "//w:sdtPr/w:tag");
						// if udt, will be "UDT:98482-39474-98678-98983"
						udtGuid = (node == null || !node.containsAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main")) ? "" : node.getAttribute("w:val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
						if (java.lang.String.instancehelper_startsWith(udtGuid, "UDT:"))
						{
							// Drops the four-character "UDT:" prefix, so a tag of
							// "UDT:98482-39474-98678-98983" stores "98482-39474-98678-98983".
							udtGuid = java.lang.String.instancehelper_substring(udtGuid, 4);
						}
						else
						{
							udtGuid = null;
						}
					}
				}
				catch (System.Exception ex)
				{
					net.obteren.env.TRAP.trap();
					// ignore
					udtGuid = null;
				}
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
		[IKVM.Attributes.LineNumberTable(new byte[] { 74, 233, 159, 155, 231, 160, 102, 108, 108, 108, 152, 108, 130, 119, 130, 101, 114, 174 })]
		protected internal ElementContentControl(net.obteren.document.element.content_control.ElementContentControl src, int copyBody) : base(src)
		{
			enabled = true;
			// The copy keeps the source's UDT state and name. The page-break neighbours are not
			// copied.
			udtGuid = src.udtGuid;
			enabled = src.enabled;
			this.name = src.name;
			// A copyBody value other than 0, 1 or 3 matches no case and leaves body unassigned.
			switch (copyBody)
			{
				
				case 0:  body = new net.obteren.document.ListBody(this); break;
				
				
				// The new list holds the same Element objects as the source, so changing one of
				// those elements changes it in both copies.
				case 1:  body = new net.obteren.document.ListBody(src.body, this); break;
				
				
				case 3:  
					net.obteren.env.TRAP.trap();
					// Here each element is duplicated, and the new body is parented to this copy.
					body = src.body.duplicate(this);
					body.setParent(this);
					break;
				}
		}
		
		/// <summary>
		/// Create a duplicate of this element.
		/// </summary>
		/// <param name="copyProps">what elements within this one to copy as well.</param>
		/// <param name="copyBody">same as copyProps for duplicating the body.</param>
		/// <returns> the duplicate element.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(152)]
		public virtual net.obteren.document.element.content_control.ElementContentControl duplicate(int copyProps, int copyBody)
		{
			// copyProps is not used; only copyBody controls how much is copied.
			return new net.obteren.document.element.content_control.ElementContentControl(this, copyBody);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}
		
		/// <summary>
		/// This returns the next page break element in this document. We need this method as all header/footers used together should
		/// the same next page break. This element will always break a page - either just a simple page break or a new section.
		/// </summary>
		/// <returns> the next page break or null if there is not one.</returns>
		public virtual net.obteren.document.element.content_control.ElementContentControl getNextPage()
		{
			return nextPage;
		}
		
		/// <summary>
		/// This returns the previous page break element in this document. We need this method as all header/footers used together should
		/// the same previous page break. This element will always break a page - either just a simple page break or a new section.
		/// </summary>
		/// <returns> the previous page break or null if there is not one.</returns>
		public virtual net.obteren.document.element.content_control.ElementContentControl getPreviousPage()
		{
			return previousPage;
		}
		
		/// <summary>
		/// Create an ElementContentControl - or the subclass matching the type of control set in sdtPr.
		/// </summary>
		/// <param name="mode">
		///          Mode of control.
		///          0 - block, 'move around (if inline), manipulate'
		///          1 - block, 'move around (if inline)'
		///          2 - block, 'limit editing to manipulating content'
		///          3 - block, 'do not allow any editing'
		///          4 - inline, 'move around (if inline), manipulate'
		///          5 - inline, 'move around (if inline)'
		///          7 - inline, 'do not allow any editing'		/// </param>
		/// <returns> the element corresponding to this.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 121, 162, 118, 123, 102, 123, 99, 113, 123, 99, 113, 123, 99, 113, 123, 99, 113, 123, 99, 113, 123, 99, 114, 123, 99, 207, 159, 28, 97, 133 })]
		public static net.obteren.document.element.content_control.ElementContentControl factory(int mode, bool multiLine, string sdtPr, string sdtEndPr, net.obteren.document.ListBody body)
		{
			// Only text and rich-text controls take the multi-line flag.
			int multiLineFlag = multiLine ? 1 : 0;
			try
			{
				net.obteren.env.xml.TinyDocument doc = net.obteren.env.xml.TinyDocument.load((java.io.InputStream) new java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(sdtPr, "UTF8")));
				net.obteren.env.xml.TinyElement node = (net.obteren.env.xml.TinyElement) doc.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "//w:sdtPr");
				if (node != null)
				{
					// The checks run in a fixed order and the first match decides the class.
					// Checkbox is tested first, and it is the only one in the w14 (Word 2010)
					// namespace.
					net.obteren.env.xml.TinyElement sdtType = (net.obteren.env.xml.TinyElement) node.selectSingleNode("w14", "http://schemas.microsoft.com/office/word/2010/wordml", "w14:checkbox");
					if (sdtType != null)
					{
						return new net.obteren.document.element.content_control.ElementContentControlCheckBox(mode, sdtPr, sdtEndPr, body);
					}
					sdtType = (net.obteren.env.xml.TinyElement) node.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:comboBox");
					if (sdtType != null)
					{
						return new net.obteren.document.element.content_control.ElementContentControlComboBox(mode, sdtPr, sdtEndPr, body);
					}
					sdtType = (net.obteren.env.xml.TinyElement) node.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:date");
					if (sdtType != null)
					{
						// Date and picture controls have no subclass of their own and are built as
						// the plain base type.
						return new net.obteren.document.element.content_control.ElementContentControl(mode, sdtPr, sdtEndPr, body);
					}
					sdtType = (net.obteren.env.xml.TinyElement) node.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:dropDownList");
					if (sdtType != null)
					{
						return new net.obteren.document.element.content_control.ElementContentControlDropDownList(mode, sdtPr, sdtEndPr, body);
					}
					sdtType = (net.obteren.env.xml.TinyElement) node.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:picture");
					if (sdtType != null)
					{
						return new net.obteren.document.element.content_control.ElementContentControl(mode, sdtPr, sdtEndPr, body);
					}
					sdtType = (net.obteren.env.xml.TinyElement) node.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:text");
					if (sdtType != null)
					{
						return new net.obteren.document.element.content_control.ElementContentControlPlainText(mode, multiLineFlag != 0, sdtPr, sdtEndPr, body);
					}
					sdtType = (net.obteren.env.xml.TinyElement) node.selectSingleNode("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w:richText");
					if (sdtType != null)
					{
						return new net.obteren.document.element.content_control.ElementContentControlRichText(mode, multiLineFlag != 0, sdtPr, sdtEndPr, body);
					}
				}
				// Reached when there is no sdtPr root or no known type element. A parse failure,
				// including a null sdtPr, also falls back to the plain type through the catch
				// below.
				return new net.obteren.document.element.content_control.ElementContentControl(mode, sdtPr, sdtEndPr, body);
			}
			catch (System.Exception ex)
			{
				net.obteren.env.TRAP.trap();
				// fall thru
			}
			return new net.obteren.document.element.content_control.ElementContentControl(mode, sdtPr, sdtEndPr, body);
		}
		
		/// <summary>
		/// Sets the previous page break element. This element will always break a page - either just a simple page break or a new section.
		/// </summary>
		/// <param name="previous"> the previous page break.</param>
		[IKVM.Attributes.LineNumberTable(new byte[] { 122, 108 })]
		public virtual void  setPreviousPage(net.obteren.document.element.Element previous)
		{
			// The cast throws if previous is not an ElementContentControl, even though the
			// parameter type is Element.
			this.previousPage = (net.obteren.document.element.content_control.ElementContentControl) previous;
		}
		
		/// <summary>
		/// Sets the next page break element. This element will always break a page - either just a simple page break or a new section.
		/// </summary>
		/// <param name="next"> the next page break.</param>
		[IKVM.Attributes.LineNumberTable(new byte[] { 160, 78, 108 })]
		public virtual void  setNextPage(net.obteren.document.element.Element next)
		{
			this.nextPage = (net.obteren.document.element.content_control.ElementContentControl) next;
		}
		
		/// <summary>
		/// Creates the element that marks the end of this content control.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(201)]
		public virtual net.obteren.document.element.Element createElementEnd()
		{
			return new net.obteren.document.element.content_control.ElementContentControlEnd(this);
		}
		
		/// <summary>
		/// Returns the body of this. NOTE: This must return NULL if there is no body.
		/// </summary>
		/// <returns> the body.
		/// @throws XmlReportException Any error processing the request. </returns>
		public virtual net.obteren.document.ListBody getElementBody()
		{
			return this.body;
		}
		
		public virtual bool isEnabled()
		{
			return enabled;
		}
		
		public virtual string getName()
		{
			return name;
		}
		
		public virtual void  setName(string name)
		{
			this.name = name;
		}
		
		public override int getType()
		{
			return TYPE_CONTENT_CONTROL;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(250)]
		public override string toString()
		{
			return "ElementContentControl refId:" + getReferenceId() + " body size=" + body.size();
		}
		
		/// <summary>
		/// true if this sdtContent represents whats known in Word as a User Defined Content.
		/// </summary>
		/// <returns> as described. </returns>
		public virtual bool isUdtFrame()
		{
			// A UDT tag with nothing after "UDT:" still counts as a UDT frame, because only null
			// means "not UDT".
			return (udtGuid != null ? 1 : 0) != 0;
		}
		
		/// <summary>
		/// Gets the GUID used for isUdtFrame(). It is only valid if isUdtFrame returns true.
		/// </summary>
		public virtual string getUdtGuid()
		{
			return udtGuid;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 160, 165, 98, 124, 103, 104, 103, 99, 137, 109, 162, 107, 232, 70, 107, 104, 208, 107, 118, 202, 99, 118, 170, 103, 172, 131, 223, 4, 111, 159, 1, 120, 101, 184, 101 })]
		public virtual RectangleInt getExtent(net.obteren.document.element.ElementLine line)
		{
			// Stays null when the body holds no paragraph or text, so callers must allow a null
			// extent.
			RectangleInt r = null;
			// get bounds of items within contentcontrol...
			net.obteren.document.DocIterator iter = new net.obteren.document.DocIterator(body);
			while (iter.hasNext())
			{
				net.obteren.document.element.Element el = iter.next();
				if (el is net.obteren.document.element.ElementPara)
				{
					net.obteren.document.element.ElementPara tr = (net.obteren.document.element.ElementPara) el;
					if (r == null)
						r = tr.getRect();
					else
						r = r.union(tr.getRect());
				}
				else if (el is net.obteren.document.element.ElementText)
				{
					net.obteren.document.element.ElementText ect = (net.obteren.document.element.ElementText) el;
					// build the char surrounding it
					int hh;
					int yy;
					// Dropdown boxes run from the baseline up one text height. The checkbox branch
					// gives the same result as the generic ElementLine branch.
					if (line is net.obteren.document.element.ElementLine && this is net.obteren.document.element.content_control.ElementContentControlDropDownList)
					{
						hh = line.getTextHeight();
						yy = line.getBaseline() - hh;
					}
					else if (line is net.obteren.document.element.ElementLine && this is net.obteren.document.element.content_control.ElementContentControlCheckBox)
					{
						yy = line.getBaseline() - line.getLineAscent() + line.getDescent(); // is yPos the baseline from the bottom?
						hh = line.getTextHeight();
					}
					else if (line is net.obteren.document.element.ElementLine)
					{
						yy = line.getBaseline() - line.getLineAscent() + line.getDescent(); // is yPos the baseline from the bottom?
						hh = line.getTextHeight();
					}
					else
					{
						// With no line, a height of 12 * 20 (240, consistent with 12pt in
						// twentieths of a point) is used above the text's y position.
						hh = 12 * 20;
						yy = ect.getYPos() - hh;
					}
					if (r == null)
						r = new RectangleInt(ect.getXPos(), yy, ect.getWidth() + 9 * 20, hh);
					else if (ect.getXPos() >= r.x)
						r = r.union(new RectangleInt(ect.getXPos(), yy, ect.getWidth(), hh));
					else
					{
						// The part of a run that starts left of the current box is clipped at r.x.
						// For example, a run at x=100 with width 50 and r.x=120 adds width 30, and
						// a run that ends before r.x adds nothing.
						int w = ect.getWidth() - (r.x - ect.getXPos());
						if (w > 0)
							r = r.union(new RectangleInt(r.x, yy, w, hh));
					}
				}
			}
			return r;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 160, 224, 102, 115, 139, 135, 112, 122, 149 })]
		public override bool equals(object o)
		{
			if (this == o)
				return true;
			if (o == null || this.GetType() != o.GetType())
				return false;
			if (!base.equals(o))
				return false;
			
			net.obteren.document.element.content_control.ElementContentControl that = (net.obteren.document.element.content_control.ElementContentControl) o;
			
			if (enabled != that.enabled)
				return false;
			// Only body sizes are compared, not the body contents, and udtGuid is ignored.
			// hashCode uses the same fields, so the two stay consistent.
			if (body.size() != that.body.size())
				return false;
			if (name != null ? !java.lang.String.instancehelper_equals(name, that.name) : that.name != null)
				return false;
			
			return true;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 160, 238, 103, 113, 114, 113 })]
		public override int hashCode()
		{
			int result = base.hashCode();
			result = 31 * result + body.size();
			result = 31 * result + (enabled?1:0);
			result = 31 * result + (name != null?java.lang.String.instancehelper_hashCode(name):0);
			return result;
		}
		
		public override string queryableName()
		{
			return "contentcontrol";
		}
		
		// These explicit implementations expose the typed page-break getters through the
		// Element-typed interface.
		net.obteren.document.element.Element net.obteren.document.element.IElementPageBreak.getPreviousPage()
		{
			return this.getPreviousPage();
		}
		
		net.obteren.document.element.Element net.obteren.document.element.IElementPageBreak.getNextPage()
		{
			return this.getNextPage();
		}
		
		[IKVM.Attributes.HideFromJava]
		protected ElementContentControl(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) : base(a, b)
		{
		}
	}
}
