/*
 * Start of a permission range with type code 53. Besides the location kept by ElementPerm, it
 * holds colFirst, colLast, ed and edGrp as property objects. The getters return these objects
 * directly, so callers work on the element's own instances.
 */
using System;
using IKVM.Attributes;

namespace net.obteren.document.element.word
{
  [Serializable]
  public partial class ElementPermStart : ElementPerm
  {
    [LineNumberTable(new byte[] {159, 175, 105, 113, 113, 113, 113})]
    public ElementPermStart(ElementPermStart src)
      : base((ElementPerm) src)
    {
      // Each property gets a new object built from the source's, so a copy never shares property
      // objects with the original.
      this.colFirst = new IntProperty(src.colFirst);
      this.colLast = new IntProperty(src.colLast);
      this.ed = new StringProperty(src.ed);
      this.edGrp = new StringProperty(src.edGrp);
    }

    [LineNumberTable((ushort) 49)]
    public virtual ElementPermStart duplicate(int copyProps, int copyBody)
    {
      return  new ElementPermStart(this);
    }

    [LineNumberTable(new byte[] {159, 163, 105, 107, 107, 107, 107})]
    public ElementPermStart(int location)
      : base(location)
    {
      // Every property starts as a new, empty object, so the getters have an object to return from
      // construction onward.
      this.colFirst = new IntProperty();
      this.colLast = new IntProperty();
      this.ed = new StringProperty();
      this.edGrp = new StringProperty();
    }

    public override int getType()
    {
      return  53;
    }

    public virtual IntProperty getColFirst()
    {
      return  this.colFirst;
    }

    public virtual IntProperty getColLast()
    {
      return  this.colLast;
    }

    public virtual StringProperty getEd()
    {
      return  this.ed;
    }

    public virtual StringProperty getEdGrp()
    {
      return  this.edGrp;
    }
  }
}
