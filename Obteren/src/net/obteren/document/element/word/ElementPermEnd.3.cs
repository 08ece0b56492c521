/*
 * End of a permission range with type code 54. It carries only the location that ElementPerm
 * stores and, unlike ElementPermStart, adds no fields of its own.
 */
using System;
using IKVM.Attributes;

namespace net.obteren.document.element.word
{
  [Serializable]
  public class ElementPermEnd : ElementPerm
  {
    [LineNumberTable(new byte[] {159, 163, 105})]
    public ElementPermEnd(ElementPermEnd src)
      : base((ElementPerm) src)
    {
    }

    [LineNumberTable((ushort) 33)]
    public virtual ElementPermEnd duplicate(int copyProps, int copyBody)
    {
      return  new ElementPermEnd(this);
    }

    [LineNumberTable(new byte[] {159, 155, 105})]
    public ElementPermEnd(int location)
      : base(location)
    {
    }

    public override int getType()
    {
      return  54;
    }
  }
}
