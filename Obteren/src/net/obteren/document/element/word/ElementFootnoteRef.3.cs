/*
 * Shows a reference to a footnote by its numeric id. Only the id is stored, and the visible text
 * is looked up each time from the footnote the document header returns for that id.
 */
using System;
using IKVM.Attributes;

namespace net.obteren.document.element.word
{
  [Serializable]
  public partial class ElementFootnoteRef : ElementDisplay
  {
    public virtual void setId(int id)
    {
      this.id = id;
    }

    [LineNumberTable(new byte[] {159, 178, 105, 108})]
    public ElementFootnoteRef(ElementFootnoteRef src)
      : base((ElementDisplay) src)
    {
      this.id = src.id;
    }

    [LineNumberTable((ushort) 49)]
    public virtual ElementFootnoteRef duplicate(int copyProps, int copyBody)
    {
      return  new ElementFootnoteRef(this);
    }

    [LineNumberTable(new byte[] {159, 168, 104, 103})]
    public ElementFootnoteRef(int id)
    {
      this.id = id;
    }

    public virtual int getId()
    {
      return  this.id;
    }

    [LineNumberTable(new byte[] {23, 114})]
    public override string getText()
    {
      // The text is not kept here. It is the marker of the footnote that
      // findDocHeader().getFootnote returns for the current id, so calling setId or changing that
      // footnote's marker changes what getText yields.
      ElementFootnote elementFootnote = this.findDocHeader().getFootnote(this.id);
      return elementFootnote.getMarker();
    }

    public override string queryableName()
    {
      return  "footnoteref";
    }

    public override int getType()
    {
      return  49;
    }
  }
}
