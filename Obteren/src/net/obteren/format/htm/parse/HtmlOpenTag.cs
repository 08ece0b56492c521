/*
 * Base for parsed opening tags. Each one owns an ordered list of child elements and links each
 * child back to itself, which forms a tree that can be searched upward from any tag.
 */
using System;
using System.Runtime.Serialization;
using net.obteren.document.element;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[IKVM.Attributes.SourceFile("HtmlTokenizer.java")]
	internal abstract class HtmlOpenTag : ParseModelHtmlTag
	{
		private readonly java.util.List ht_childElements;
		
		/// <summary>
		/// Starts with this tag and walks up through its parents, returning the first tag whose
		/// name is in tagNames and which has the attribute. It returns null once it passes the
		/// topmost tag.
		/// </summary>
		public virtual HtmlOpenTag getParentTagWithAttr(java.util.ArrayList tagNames, string attribute)
		{
			if (tagNames.contains(this.getTagName()) && this.hasAttribute(attribute))
			{
				return this;
			}
			HtmlOpenTag htmlOpenTag = this.getParentTag();
			if (htmlOpenTag == null)
			{
				return null;
			}
			return this.getParentTag().getParentTagWithAttr(tagNames, attribute);
		}
		
		protected internal HtmlOpenTag(string tagName, string attributeStr) : base(tagName, attributeStr)
		{
			this.ht_childElements = new java.util.ArrayList();
		}
		
		public virtual void addElement(HtmlElement element)
		{
			this.ht_childElements.add(element);
			// Setting the parent here is what lets a child later walk back up the tree through its
			// parent tag.
			element.setParentTag(this);
		}
		
		public virtual void removeElement(int index)
		{
			this.ht_childElements.remove(index);
		}
		
		public virtual int getNumChildren()
		{
			return this.ht_childElements.size();
		}
		
		public virtual HtmlElement getChild(int index)
		{
			return (HtmlElement)this.ht_childElements.get(index);
		}
		
		// Class initialisation (the IKVM static-init hook callers trigger).
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Protected | IKVM.Attributes.Modifiers.Static)]
		protected internal static void __clinit()
		{
		}

		protected HtmlOpenTag(SerializationInfo _param1, StreamingContext _param2) : base(_param1, _param2)
		{
		}
	}
}
