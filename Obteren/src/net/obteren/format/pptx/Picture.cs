using System;

using net.obteren.env.xml;
using net.obteren.document;
using net.obteren.document.element;
using System.Runtime.Serialization;


namespace net.obteren.format.pptx
{

/// <summary>
/// A picture shape in a slide.
/// </summary>
[Serializable]
public class Picture : ShapeNonTable
{
	/// <summary>
	/// the p:nvPicPr node, if non-null. </summary>
	private TinyElement nvPicPr;
	/// <summary>
	/// the r:id of this image (if it is local to this part). </summary>
	/// <seealso cref= #getRid </seealso>
	/// <seealso cref= #setRid </seealso>
	private string rId;
	/// <summary>
	/// the picture element of the document that shows this shape. </summary>
	private ElementPict containerPict;
	
	/// <summary>
	/// Copy constructor. </summary>
	/// <param name="src"> the class to return a copy of. </param>
	public Picture(Picture src) : base(src)
	{
		// The node and the content document are deep-copied so edits to the copy never reach the
		// source; rId is a string and is shared.
		this.nvPicPr = src.nvPicPr != null?src.nvPicPr.duplicate():null;
		TinyDocument fragment = src.getContentDoc();
		if (fragment != null)
			setContentDoc(TinyDocument.load(fragment));
		
		this.rId = src.rId;
	}
	
	/// <returns> the p:nvPicPr node, which contains the name and description (if non-null). </returns>
	public virtual TinyElement getPicPr()
	{
		// When a content fragment exists, its p:nvPicPr takes precedence over the stored node.
		TinyDocument fragment = getContentDoc();
		if (fragment != null)
			return (TinyElement) fragment.getRootElement().selectSingleNode(PptxControl.pptxNamespaces, ".//p:nvPicPr");
		return nvPicPr;
	}
	
	public Picture(ElementPict container) : base()
	{
        this.containerPict = container;
	}
	
	public override ShapeBase duplicate()
	{
		return new Picture(this);
	}
	
	protected internal override string getPresentationMLTag()
	{
		return "p:pic";
	}
	
	public virtual void  setRid(string rId)
	{
		this.rId = rId;
	}
	
	public virtual string getRid()
	{
		return this.rId;
	}
	
	public virtual ElementPict getContainerPict()
	{
		return this.containerPict;
	}

    [IKVM.Attributes.HideFromJava]
	protected Picture(SerializationInfo a, StreamingContext b) : base(a, b)
	{
	}
}
}
