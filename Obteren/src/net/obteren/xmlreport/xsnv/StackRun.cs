/*
 * Holds the mutable state shared by one walk over report nodes: a stack of TagState entries, the
 * most recent paragraph and character elements, buffers for paragraph and cell text, and the
 * current link state. Tag states are pushed and popped in last-in, first-out order, and the top
 * entry is read through getTopTagState. Cell text is gathered from formatted values and can also
 * set the color of the last character element. Callers must check hasTagState before reading or
 * popping the top entry.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.xmlreport.xsnv
{
	public class StackRun : java.lang.Object
	{
		/// <summary>
		/// Last paragraph element set by the caller; it stays null until setPrevPara is called.
		/// </summary>
		private net.obteren.document.element.ElementPara prevPara;

		public virtual void setPrevPara(net.obteren.document.element.ElementPara prevPara)
		{
			this.prevPara = prevPara;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getParaText()
																									{
			return paraText.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void clearParaText()
																									{
            paraText.delete(0, paraText.length());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void appendParaText(string text)
																									{
			paraText.append(text);
		}

		/// <summary>
		/// Last character element; appendCellText uses it as the target for a value's color.
		/// </summary>
		private net.obteren.document.element.ElementChar prevChar;

		private java.lang.StringBuilder paraText;

		private java.lang.StringBuilder cellText;

		private XmlSubNodeVisitor.LinkType linkState;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/ArrayList<Lnet/obteren/xmlreport/xsnv/TagState;>;")]
		private java.util.ArrayList stack;

		[Signature("()Ljava/util/ArrayList<Lnet/obteren/xmlreport/xsnv/TagState;>;")]
		public virtual java.util.ArrayList getTagStack()
																																			{
			return stack;
		}

		public virtual void setPrevChar(net.obteren.document.element.ElementChar prevChar)
		{
			this.prevChar = prevChar;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void clearCellText()
																									{
            // Empties the buffer but keeps the same StringBuilder object, so a reference returned
            // earlier by getCellText stays in use and is cleared too.
            cellText.delete(0, cellText.length());
		}

		public virtual net.obteren.document.element.ElementPara getPrevPara()
																									{
			return prevPara;
		}

		/// <summary>
		/// Returns the live buffer, not a copy, so later appends and clears show through it.
		/// </summary>
		public virtual java.lang.StringBuilder getCellText()
																									{
			return cellText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void appendCellText(net.obteren.util.DataFormatter.Display result)
																									{
            cellText.append(result.getText());
            // The text is always appended, but the color is applied only when both a previous
            // character and a color exist; with no color, the character keeps its current
            // foreground.
            if (prevChar != null && result.getColor() != null)
                prevChar.setForeColor(new net.obteren.document.ColorProperty(result.getColor()));
		}

		public virtual net.obteren.document.element.ElementChar getPrevChar()
																									{
			return prevChar;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getStackSize()
																									{
			return stack.size();
		}

		public virtual XmlSubNodeVisitor.LinkType getLinkState()
																									{
			return linkState;
		}

		public virtual void setLinkState(XmlSubNodeVisitor.LinkType linkState)
		{
			this.linkState = linkState;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasTagState()
																									{
			return stack.size() > 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TagState getTopTagState()
																									{
			// Precondition: the stack is not empty. On an empty list the index is -1 and
			// ArrayList.get throws.
			return (TagState)stack.get(stack.size() - 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StackRun() : base()
																									{
			prevPara = null;
			prevChar = null;
			paraText = new java.lang.StringBuilder();
			cellText = new java.lang.StringBuilder();
			// A new run starts with no active link.
			linkState = XmlSubNodeVisitor.LinkType.LINK_NONE;
			stack = new java.util.ArrayList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void pushTagState(TagState tag)
																									{
			stack.add(tag);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void popTagState()
																									{
            // Removes the most recent push; like getTopTagState, it throws when the stack is
            // empty.
            this.stack.remove(stack.size() - 1);
		}
	}
}
