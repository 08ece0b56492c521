/*
 * Holds a footnote reference by id plus a customMarkFollow flag. Like ElementFootnoteRef, it takes
 * its display text from the referenced footnote's marker. Each copy gets its own BoolProperty
 * object for the flag, and equality and hashing both rest on the flag value and the id.
 */
using System;
using IKVM.Attributes;

namespace net.obteren.document.element.word
{
  [Serializable]
  public partial class ElementFootnoteReference : ElementDisplay
  {
    public virtual int getId()
    {
      return  this.id;
    }

    [LineNumberTable(new byte[] {159, 185, 233, 46, 235, 83, 115, 108})]
    public ElementFootnoteReference(ElementFootnoteReference src, int copyBody)
      : base((ElementDisplay) src)
    {
      // A fresh BoolProperty is made for the copy and then filled from the source's flag through
      // assign, so source and copy hold separate flag objects.
      this.customMarkFollow = new BoolProperty();
      this.customMarkFollow.assign(src.customMarkFollow, 47);
      this.id = src.id;
    }

    [LineNumberTable((ushort) 57)]
    public virtual ElementFootnoteReference duplicate(int copyProps, int copyBody)
    {
      return  new ElementFootnoteReference(this, copyBody);
    }

    [LineNumberTable(new byte[] {159, 175, 232, 56, 235, 73, 103})]
    public ElementFootnoteReference(int refId)
    {
      this.customMarkFollow = new BoolProperty();
      this.id = refId;
    }

    [LineNumberTable(new byte[] {15, 114})]
    public override string getText()
    {
      ElementFootnote elementFootnote = this.findDocHeader().getFootnote(this.id);
      return elementFootnote.getMarker();
    }

    public virtual BoolProperty getCustomMarkFollow()
    {
      return  this.customMarkFollow;
    }

    public virtual void setId(int id)
    {
      this.id = id;
    }

    public override string queryableName()
    {
      return  "footnotereference";
    }

    public override int getType()
    {
      return  47;
    }

    [LineNumberTable(new byte[] {62, 102, 147, 135, 122, 144})]
    public override bool equals(object o)
    {
      if ((object) this == o)
        return  true;
      // The exact runtime type must match, so an instance of a subclass never equals an
      // ElementFootnoteReference even when the id and flag match.
      if (o == null || this.GetType() != o.GetType())
        return  false;
      ElementFootnoteReference elementFootnoteReference1 = (ElementFootnoteReference) o;
      if (this.customMarkFollow.getValue() != elementFootnoteReference1.customMarkFollow.getValue())
        return  false;
      if (this.id != elementFootnoteReference1.id)
        return  false;
      return  true;
    }

    [LineNumberTable((ushort) 124)]
    public override int hashCode()
    {
      // Uses the same two fields as equals, so equal objects hash alike. For example, with id 5, a
      // set flag gives 31 + 5 = 36 and a clear flag gives 5.
      return  (!this.customMarkFollow.getValue() ? 0 : 31) + this.id;
    }
  }
}
