/*
 * Models an opening ol tag. It keeps only children that are not text elements and holds a list
 * index that is set from outside.
 */
using System;
using System.Runtime.Serialization;
using net.obteren.document.element;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[IKVM.Attributes.SourceFile("HtmlTokenizer.java")]
	internal class HtmlOrderedListOpenTag : HtmlOpenTag
	{
		private int listIndex;
		
		public HtmlOrderedListOpenTag(string attributeStr) : base("ol", attributeStr)
		{
			// A value of -1 means no index has been set yet; only setListIndex changes it.
			this.listIndex = -1;
		}
		
		public override void addElement(HtmlElement element)
		{
			// Text elements are dropped without any signal, so they never appear among this tag's
			// children.
			if (element is HtmlTextElement)
			{
				return;
			}
			base.addElement(element);
		}
		
		public virtual void setListIndex(int listIndex)
		{
			this.listIndex = listIndex;
		}
		
		public virtual int getListIndex()
		{
			return this.listIndex;
		}
		
		protected HtmlOrderedListOpenTag(SerializationInfo _param1, StreamingContext _param2) : base(_param1, _param2)
		{
		}
	}
}
