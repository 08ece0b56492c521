/*
 * Models an if tag of XML type 8. Its constructor only rejects a self-contained tag when errors
 * are not ignored. isDeleteRow reads the delete-row attribute as a yes/no flag, and the other
 * members render or copy the tag.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.tags
{
  [Serializable]
  public class IfTag : BaseTag
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {93, 108})]
    public virtual bool isDeleteRow()
    {
      string attribute = (string) this.getAttribute(BaseTag.PROP_DELETE_ROW);
      // The match is case-sensitive: an empty value, "true", "1", "on" or "yes" give true, so
      // "TRUE" or "no" give false.
      if (!"".Equals((object) attribute) && !"true".Equals((object) attribute) && (!"1".Equals((object) attribute) && !"on".Equals((object) attribute)))
        return "yes".Equals((object) attribute);
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] { "net.obteren.tags.TagException" })]
    [LineNumberTable(new byte[] {159, 123, 69, 107, 102, 110})]
    public IfTag(java.util.Map map, bool selfContained, int nestLevel, bool ignoreErrors)
      : base(map, 8, nestLevel)
    {
      int num1 = selfContained ? 1 : 0;
      int num2 = ignoreErrors ? 1 : 0;
      // Throws TagException code 11 only for a self-contained tag when errors are not ignored.
      if (num1 == 0 || num2 != 0)
        return;
      throw new TagException(11, (BaseTag) this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {12, 105})]
    internal IfTag(IfTag src)
      : base((BaseTag) src)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 90)]
    public virtual IfTag duplicate(int copyProps, int copyBody)
    {
      // Builds the copy through the copy constructor, whose body is empty, so all copying happens
      // in BaseTag.
      return new IfTag(this);
    }

    public override string tagNodeName()
    {
      return "If";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] { "net.obteren.tags.TagException" })]
    [LineNumberTable((ushort) 110)]
    protected internal override string toText(bool obfuscatePasswords)
    {
      int num = obfuscatePasswords ? 1 : 0;
      return this.toTagText("<wr:if", 8, false, num != 0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 120)]
    public override string toDisplay(int type)
    {
      return this.toDisplay(type, "[if:");
    }

    public override int getXmlType()
    {
      return 8;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 139)]
    public override string toString()
    {
      // With level 1 the text is "<wr:if[1]>".
      return new java.lang.StringBuilder().append("<wr:if[").append(this.level).append("]>").toString();
    }

    [HideFromJava]
    protected IfTag(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
  }
}
