/*
 * End marker for an ElementFootnotesDoc. It keeps the doc it was created for and returns it from
 * getStartElement, so code that reaches this end can get back to its start. The copy constructor
 * and duplicate keep pointing at the same doc object.
 */
using System;
using IKVM.Attributes;

namespace net.obteren.document.element.word
{
  [Serializable]
  public partial class ElementFootnotesDocEnd : ElementPsuedoEnd
  {
    [LineNumberTable(new byte[] {159, 165, 104, 103})]
    public ElementFootnotesDocEnd(ElementFootnotesDoc doc)
    {
      this.doc = doc;
    }

    [LineNumberTable(new byte[] {159, 175, 105, 108})]
    public ElementFootnotesDocEnd(ElementFootnotesDocEnd src)
      : base((Element) src)
    {
      this.doc = src.doc;
    }

    [LineNumberTable((ushort) 46)]
    public virtual ElementFootnotesDocEnd duplicate(int copyProps, int copyBody)
    {
      return  new ElementFootnotesDocEnd(this);
    }

    public override Element getStartElement()
    {
      return  (Element) this.doc;
    }

    public override int getType()
    {
      return  52;
    }
  }
}
