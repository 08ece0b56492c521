/*
 * Models a link tag of type BaseTag.LINK. The constructor moves a url attribute into the select
 * attribute and rejects a self-contained tag unless errors are ignored. isBookmark classifies the
 * link by its type attribute, and the other members render or copy the tag.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using java.util;
using IKVM.Attributes;

namespace net.obteren.tags
{
  [Serializable]
  public class LinkTag : BaseTag
  {
    /// <summary>The type of a link to a bookmark of the report (the type attribute, any case).</summary>
    public const string LINK_BOOKMARK = "bookmark";

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {85, 107, 42})]
    public virtual bool isBookmark()
    {
      // The type is lowercased before the comparison, so "Bookmark" and "BOOKMARK" both count as
      // bookmarks.
      return LinkTag.LINK_BOOKMARK.Equals((object) this.getAttribute(LinkTag.PROP_TYPE).ToLower());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] { "net.obteren.tags.TagException" })]
    [LineNumberTable(new byte[] {159, 128, 133, 172, 109, 124, 177, 102, 110})]
    public LinkTag(Map map, bool selfContained, int nestLevel, bool ignoreErrors)
      : base(map, BaseTag.LINK, nestLevel)
    {
      if (this.containsAttribute("url"))
      {
        // The url value is copied as it is, with no "!" prefix added, and the url attribute is
        // removed so that only select remains.
        this.attributes.put(PROP_SELECT, this.getAttribute("url"));
        this.attributes.remove("url");
      }
      // Only a self-contained tag whose errors are not ignored throws, with
      // TagException.SELF_CONTAINED.
      if (!selfContained || ignoreErrors)
        return;
      throw new TagException(TagException.SELF_CONTAINED, this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 187, 105})]
    internal LinkTag(LinkTag src)
      : base(src)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 79)]
    public virtual LinkTag duplicate(int copyProps, int copyBody)
    {
      return new LinkTag(this);
    }

    public override string tagNodeName()
    {
      return "Link";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] { "net.obteren.tags.TagException" })]
    [LineNumberTable((ushort) 98)]
    protected internal override string toText(bool obfuscatePasswords)
    {
      // Renders with the "<wr:link" prefix and the same LINK type that getXmlType reports.
      return this.toTagText("<wr:link", BaseTag.LINK, false, obfuscatePasswords);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 108)]
    public override string toDisplay(int type)
    {
      return this.toDisplay(type, "[link:");
    }

    public override int getXmlType()
    {
      return BaseTag.LINK;
    }

    public override string toString()
    {
      return "<wr:link >";
    }

    [HideFromJava]
    protected LinkTag(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
  }
}
