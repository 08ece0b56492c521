/*
 * A bare element type with code 51 that adds no state to Element. ElementFootnotesDocEnd points
 * back to an instance of it as its start, and duplicate copies it through the base copy
 * constructor.
 */
using System;
using IKVM.Attributes;

namespace net.obteren.document.element.word
{
  [Serializable]
  public class ElementFootnotesDoc : Element
  {
    [LineNumberTable(new byte[] {159, 165, 104})]
    public ElementFootnotesDoc()
    {
    }

    [LineNumberTable(new byte[] {159, 174, 105})]
    public ElementFootnotesDoc(ElementFootnotesDoc src)
      : base((Element) src)
    {
    }

    [LineNumberTable((ushort) 44)]
    public virtual ElementFootnotesDoc duplicate(int copyProps, int copyBody)
    {
      return  new ElementFootnotesDoc(this);
    }

    public override int getType()
    {
      return  51;
    }
  }
}
