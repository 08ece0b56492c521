/*
 * Models an import tag that always sits at nesting level 0 with XML type 9. The constructor
 * rewrites the attributes written by the author into internal ones in a fixed order. It expands
 * break shorthands, moves url into the select attribute, maps file types to template or bitmap
 * types and replaces the fill image size. Finally it merges credentials and source into one
 * connection string. It throws when the tag is not self-contained unless errors are ignored; the
 * nested StripMode enum is the result type of getInlineMode.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.tags
{
  [Serializable]
  public class ImportTag : BaseTag
  {
    /// <summary>
    /// Lowercase extensions of document types; a type attribute that matches one in any case, such
    /// as "DOCX", becomes TYPE_TEMPLATE.
    /// </summary>
    internal static readonly string[] extDocs = new string[6]
    {
      "docx",
      "htm",
      "html",
      "rtf",
      "xlsx",
      "xml"
    };

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {161, 24, 108, 109, 134})]
    public virtual ImportTag.StripMode getInlineMode()
    {
      // Only the exact value "true" gives FULL and anything else gives NOTHING, so this method
      // never returns SINGLE_LEADING_PARA.
      string attribute = (string) this.getAttribute("inline");
      if ("true".Equals((object) attribute))
        return ImportTag.StripMode.FULL;
      return ImportTag.StripMode.NOTHING;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] { "net.obteren.tags.TagException" })]
    [LineNumberTable(new byte[] {159, 91, 164, 140, 114, 127, 2, 120, 127, 2, 214, 112, 119, 159, 24, 124, 209, 109, 113, 109, 112, 118, 226, 61, 232, 72, 109, 113, 104, 109, 214, 109, 108, 109, 214, 103, 112, 119, 108, 127, 13, 114, 127, 13, 109, 145, 112, 109, 110, 114, 127, 10, 114, 110, 114, 110, 111, 110, 111, 110, 143, 127, 11, 145, 110, 101, 141, 110, 173, 106, 152, 102, 110})]
    public ImportTag(java.util.Map map, bool selfContained, bool ignoreErrors)
      : base(map, 9, 0)
    {
      int num1 = selfContained ? 1 : 0;
      int num2 = ignoreErrors ? 1 : 0;
      if (this.attributes.containsKey((object) ImportTag.PROP_BREAK))
      {
        // The shorthands expand to two semicolon-separated values, so "both-page" becomes
        // "before-page;after-page"; other values stay as written.
        if (((string) this.attributes.get((object) ImportTag.PROP_BREAK)).Equals((object) "both-page"))
          this.attributes.put((object) ImportTag.PROP_BREAK, (object) "before-page;after-page");
        else if (((string) this.attributes.get((object) ImportTag.PROP_BREAK)).Equals((object) "both-inline"))
          this.attributes.put((object) ImportTag.PROP_BREAK, (object) "before-inline;after-inline");
      }
      if (this.containsAttribute("url"))
      {
        // The select value gets a leading "!" only if it lacks one, so url="a.docx" and
        // url="!a.docx" both give "!a.docx"; url is then removed.
        if (!this.getAttribute("url").StartsWith("!", StringComparison.Ordinal))
          this.attributes.put((object) ImportTag.PROP_SELECT, (object) new java.lang.StringBuilder().append("!").append(this.getAttribute("url")).toString());
        else
          this.attributes.put((object) ImportTag.PROP_SELECT, (object) this.getAttribute("url"));
        this.attributes.remove((object) "url");
      }
      if (this.containsAttribute(ImportTag.PROP_TYPE))
      {
        string toLowerCase = this.getAttribute(ImportTag.PROP_TYPE).ToLower();
        // Stops at the first match; a type not in the list stays as written.
        for (int index = 0; index < ImportTag.extDocs.Length; ++index)
        {
          if (toLowerCase.Equals((object) ImportTag.extDocs[index]))
          {
            this.attributes.put((object) ImportTag.PROP_TYPE, (object) ImportTag.TYPE_TEMPLATE);
            break;
          }
        }
      }
      if (this.containsAttribute(ImportTag.PROP_TYPE))
      {
        // Runs after the document check, so it sees the possibly replaced type; image types that
        // ImageHandler accepts become TYPE_BITMAP, except pdf, which keeps its own type.
        string toLowerCase = this.getAttribute(ImportTag.PROP_TYPE).ToLower();
        if (net.obteren.env.image.ImageHandler.CanHandle(toLowerCase) && !"pdf".Equals((object) toLowerCase))
          this.attributes.put((object) ImportTag.PROP_TYPE, (object) ImportTag.TYPE_BITMAP);
      }
      if (this.containsAttribute(ImportTag.PROP_IMAGE_SIZE))
      {
        string attribute = this.getAttribute(ImportTag.PROP_IMAGE_SIZE);
        // Only the fill size is rewritten, to the container size; other sizes stay as they are.
        if (ImportTag.IMAGE_SIZE_FILL.Equals((object) attribute))
          this.attributes.put((object) ImportTag.PROP_IMAGE_SIZE, (object) ImportTag.IMAGE_SIZE_CONTAINER);
      }
      // Collects Key=value; pairs for the connection string, first from credentials and then from
      // source.
      java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
      bool hasCredentials = this.containsAttribute("credentials");
      if (hasCredentials)
      {
        // Splits at the first colon only, so "bob:pa:ss" gives Username=bob; and Password=pa:ss;,
        // while an empty part adds no pair; Basic access is added whenever credentials exist.
        string[] strArray = ((string) this.getAttribute("credentials")).Split(new char[] { ':' }, 2);
        if (strArray[0].Length > 0)
          stringBuilder.append(new java.lang.StringBuilder().append("Username=").append(strArray[0]).append(';').toString());
        if (strArray.Length > 1 && strArray[1].Length > 0)
          stringBuilder.append(new java.lang.StringBuilder().append("Password=").append(strArray[1]).append(';').toString());
        stringBuilder.append("AccessProvider=Basic;");
        // The attribute is removed here; the source check below reads hasCredentials, so URL or
        // REST with credentials adds no Anonymous provider.
        this.attributes.remove((object) "credentials");
      }
      if (this.containsAttribute("source"))
      {
        string attribute = (string) this.getAttribute("source");
        // Matching is case-sensitive. With credentials, URL and REST fall through to the final
        // branch, so credentials "u:p" with source REST build
        // "Username=u;Password=p;AccessProvider=Basic;Resource=REST;CommunicationProtocol=rest;".
        if (attribute.Equals((object) "FILE"))
          stringBuilder.append("AccessProvider=FileSystem;");
        else if ((attribute.Equals((object) "URL") || attribute.Equals((object) "REST")) && !hasCredentials)
          stringBuilder.append("AccessProvider=Anonymous;");
        else if (attribute.Equals((object) "APP-CLASS"))
          stringBuilder.append("AccessProvider=AllHttp;Resource=app-class;");
        else if (attribute.Equals((object) "ASSEMBLY"))
          stringBuilder.append("AccessProvider=AllHttp;Resource=assembly;");
        else if (attribute.Equals((object) "SYSTEM-CLASS"))
          stringBuilder.append("AccessProvider=AllHttp;Resource=system-class;");
        else if (attribute.Equals((object) "THREAD"))
          stringBuilder.append("AccessProvider=AllHttp;Resource=thread;");
        else
          stringBuilder.append(new java.lang.StringBuilder().append("Resource=").append(attribute).append(";").toString());
        this.attributes.remove((object) "source");
        // SHAREPOINT has already taken the final branch above, so its string holds
        // "Resource=SHAREPOINT;" followed by the SharePoint provider.
        if (attribute.Equals((object) "SHAREPOINT"))
        {
          net.obteren.env.TRAP.trap();
          stringBuilder.append("AccessProvider=SharePoint;");
        }
        if (attribute.Equals((object) "REST"))
          stringBuilder.append("CommunicationProtocol=rest;");
      }
      // Every credentials or source branch appends something, so this attribute is written exactly
      // when at least one of them was given.
      if (stringBuilder.length() > 0)
        this.attributes.put((object) ImportTag.PROP_CONNECTION_STRING, (object) ((object) stringBuilder).ToString());
      // This check is the reverse of the one in the forEach, if and link tags: a tag that is not
      // self-contained throws TagException code 12 unless errors are ignored.
      if (num1 != 0 || num2 != 0)
        return;
      throw new TagException(12, (BaseTag) this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {160, 80, 105})]
    internal ImportTag(ImportTag src)
      : base((BaseTag) src)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {160, 244, 104})]
    public override void reduceToObjectAttributes()
    {
      this.removeBitmapObjectAttributes();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 303)]
    public virtual ImportTag duplicate(int copyProps, int copyBody)
    {
      return new ImportTag(this);
    }

    public override string tagNodeName()
    {
      return "Import";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] { "net.obteren.tags.TagException" })]
    [LineNumberTable((ushort) 324)]
    protected internal override string toText(bool obfuscatePasswords)
    {
      int num = obfuscatePasswords ? 1 : 0;
      return this.toTagText("<wr:import", 9, true, num != 0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable((ushort) 334)]
    public override string toDisplay(int type)
    {
      return this.toDisplay(type, "[import]");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {160, 232, 103, 102, 101})]
    public override string textTagInObject()
    {
      // Works on a new tag built from this one, reduces that tag's attributes and returns its full
      // tag text.
      ImportTag importTag = new ImportTag(this);
      importTag.reduceToObjectAttributes();
      net.obteren.env.TRAP.trap();
      return importTag.getFullTag();
    }

    public override bool isControl()
    {
      return false;
    }

    public override int getXmlType()
    {
      return 9;
    }

    public override string toString()
    {
      return "<wr:import ... />";
    }

    [HideFromJava]
    protected ImportTag(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Java-style enum with three fixed instances, ordinals 0 to 2, created once in the static
    /// constructor and exposed through read-only properties.
    /// </summary>
    [Serializable]
    [InnerClass(null, Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
    [Signature("Ljava/lang/Enum<Lnet/obteren/tags/ImportTag$StripMode;>;")]
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    public sealed class StripMode : java.lang.Enum
    {
      private static readonly ImportTag.StripMode nothingValue;
      private static readonly ImportTag.StripMode singleLeadingParaValue;
      private static readonly ImportTag.StripMode fullValue;
      private static readonly ImportTag.StripMode[] allValues;

      [MethodImpl(MethodImplOptions.NoInlining)]
      [Signature("()V")]
      [LineNumberTable((ushort) 121)]
      private StripMode(string name, int ordinal)
        : base(name, ordinal)
      {
        GC.KeepAlive((object) this);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable((ushort) 121)]
      public static ImportTag.StripMode[] values()
      {
        // Returns a clone so that callers cannot change the shared allValues array; the elements
        // are the same singleton instances.
        return (ImportTag.StripMode[]) ImportTag.StripMode.allValues.Clone();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable((ushort) 121)]
      public static ImportTag.StripMode valueOf(string name)
      {
        // Looks up an instance by its exact name, such as "FULL"; java.lang.Enum.valueOf throws
        // IllegalArgumentException for an unknown name.
        return (ImportTag.StripMode) java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<ImportTag.StripMode>.Value, name);
      }

      [LineNumberTable(new byte[] {72, 63, 17})]
      static StripMode()
      {
        ImportTag.StripMode.nothingValue = new ImportTag.StripMode("NOTHING", 0);
        ImportTag.StripMode.singleLeadingParaValue = new ImportTag.StripMode("SINGLE_LEADING_PARA", 1);
        ImportTag.StripMode.fullValue = new ImportTag.StripMode("FULL", 2);
        // The array order matches the ordinals passed above, so values()[i].ordinal() is i.
        ImportTag.StripMode.allValues = new ImportTag.StripMode[3]
        {
          ImportTag.StripMode.nothingValue,
          ImportTag.StripMode.singleLeadingParaValue,
          ImportTag.StripMode.fullValue
        };
      }

      [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
      public static ImportTag.StripMode NOTHING
      {
        [HideFromJava] get
        {
          return ImportTag.StripMode.nothingValue;
        }
      }

      [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
      public static ImportTag.StripMode SINGLE_LEADING_PARA
      {
        [HideFromJava] get
        {
          return ImportTag.StripMode.singleLeadingParaValue;
        }
      }

      [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
      public static ImportTag.StripMode FULL
      {
        [HideFromJava] get
        {
          return ImportTag.StripMode.fullValue;
        }
      }
    }
  }
}
