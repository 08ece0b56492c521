/*
 * Models a forEach tag whose settings live in its attribute map. The constructor folds a sort
 * attribute into the node text as an order-by clause. It then rejects a self-contained tag unless
 * errors are ignored. The query methods each read one attribute and turn it into a flag for
 * ordering, block mode, legacy mode, formula expansion or step size, and the output methods render
 * the tag with XML type 6.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.tags
{
  [Serializable]
  public class ForEachTag : BaseTag
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] { "net.obteren.tags.TagException" })]
    [LineNumberTable(new byte[]
    {
      159, 119, 69, 171, 109, 122, 127, 12, 177, 102,
      110
    })]
    public ForEachTag(java.util.Map map, bool selfContained, int nestLevel, bool ignoreErrors)
      : base(map, 6, nestLevel)
    {
      int num1 = selfContained ? 1 : 0;
      int num2 = ignoreErrors ? 1 : 0;
      // The sort value separates keys with semicolons, which become commas, so sort="a;b" appends
      // " order by a,b" to the node; the sort attribute is then dropped from the tag's attributes.
      if (map.containsKey((object) "sort"))
      {
        string str = ((string) map.get((object) "sort")).Replace(';', ',');
        this.setNode(new java.lang.StringBuilder().append(this.getNode()).append(" order by ").append(str).toString());
        this.attributes.remove((object) "sort");
      }
      // Returns normally unless the tag is self-contained and errors are not ignored; only that
      // combination throws TagException with code 11.
      if (num1 == 0 || num2 != 0)
        return;
      throw new TagException(11, (BaseTag) this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 173)]
    public virtual bool isColumnOrder()
    {
      return BaseTag.POS_COLUMN.Equals((object) this.getAttribute(PROP_ORDER));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 183)]
    public virtual bool isRowOrder()
    {
      // Exact complement of isColumnOrder, so any order value that does not match POS_COLUMN gives
      // row order.
      return !this.isColumnOrder();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 193)]
    public virtual bool isBlock()
    {
      return "true".Equals((object) this.getAttribute(PROP_BLOCK));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 203)]
    public virtual bool isLegacy()
    {
      // A missing order attribute counts as legacy; when the attribute is present, only the exact
      // value "legacy" does.
      if (this.containsAttribute(PROP_ORDER))
        return "legacy".Equals((object) this.getAttribute(PROP_ORDER));
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {28, 105})]
    public ForEachTag(ForEachTag src)
      : base((BaseTag) src)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 114)]
    public virtual ForEachTag duplicate(int copyProps, int copyBody)
    {
      return new ForEachTag(this);
    }

    public override string tagNodeName()
    {
      return "ForEach";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] { "net.obteren.tags.TagException" })]
    [LineNumberTable((ushort) 134)]
    protected internal override string toText(bool obfuscatePasswords)
    {
      int num = obfuscatePasswords ? 1 : 0;
      return this.toTagText("<wr:forEach", 6, false, num != 0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 144)]
    public override string toDisplay(int type)
    {
      return this.toDisplay(type, "[forEach:");
    }

    public override int getXmlType()
    {
      return 6;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 163)]
    public override string toString()
    {
      // With level 2 this gives "<wr:forEach[2]>".
      return new java.lang.StringBuilder().append("<wr:forEach[").append(this.level).append("]>").toString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 211)]
    public virtual bool isFormulaExpansionRow()
    {
      // Row expansion is the default: true when the attribute is absent, otherwise true only for
      // the value "row".
      if (this.containsAttribute(FORMULA_EXPANSION))
        return "row".Equals((object) this.getAttribute(FORMULA_EXPANSION));
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 219)]
    public virtual bool isFormulaExpansionBlock()
    {
      return BaseTag.PROP_BLOCK.Equals((object) this.getAttribute(FORMULA_EXPANSION));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 226)]
    public virtual bool containsIrregularStep()
    {
      // An empty step means no irregular step; otherwise the value is parsed as an int, so "2"
      // gives true and "1" false, and a non-numeric value makes parseInt throw
      // NumberFormatException.
      if (((string) this.getAttribute(BaseTag.PROP_STEP)).Length <= 0)
        return false;
      return java.lang.Integer.parseInt((string) this.getAttribute(BaseTag.PROP_STEP)) > 1;
    }

    [HideFromJava]
    protected ForEachTag(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
  }
}
