/*
 * Marks the end of a footnote and points back to the ElementFootnote it closes, which
 * getStartElement returns as the matching start. Copies made by duplicate or the copy constructor
 * refer to the same footnote object. equals treats any two ElementFootnoteEnd instances as equal,
 * whatever footnote each closes.
 */
using System;
using IKVM.Attributes;

namespace net.obteren.document.element.word
{
  [Serializable]
  public partial class ElementFootnoteEnd : ElementPsuedoEnd
  {
    [LineNumberTable(new byte[] {159, 173, 104, 103})]
    public ElementFootnoteEnd(ElementFootnote footnote)
    {
      this.footnote = footnote;
    }

    [LineNumberTable(new byte[] {159, 183, 105, 108})]
    public ElementFootnoteEnd(ElementFootnoteEnd src)
      : base((Element) src)
    {
      this.footnote = src.footnote;
    }

    [LineNumberTable((ushort) 54)]
    public virtual ElementFootnoteEnd duplicate(int copyProps, int copyBody)
    {
      return  new ElementFootnoteEnd(this);
    }

    [LineNumberTable((ushort) 68)]
    public override bool equals(object obj)
    {
      return  obj is ElementFootnoteEnd;
    }

    public virtual ElementFootnote getFootnote()
    {
      return  this.footnote;
    }

    public override Element getStartElement()
    {
      return  (Element) this.footnote;
    }

    public override int getType()
    {
      // Fixed type code 50, which differs from the codes returned by the other element classes
      // shown here.
      return  50;
    }

    public override string toString()
    {
      return  "footnoteEnd";
    }
  }
}
