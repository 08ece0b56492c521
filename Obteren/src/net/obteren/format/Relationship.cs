using System;
using System.IO;
using javax.xml.bind.annotation;
using net.obteren.document.xml;
using net.obteren.env.xml;
using net.obteren.util.xml;
using Convert = System.Convert;
using Double = java.lang.Double;

namespace net.obteren.format
{
	/// <summary>
	/// A relationship in an Open XML package. </summary>
	[Serializable]
	[XmlAccessorType(XmlAccessType.__Enum.FIELD)]
	public class Relationship : BaseXmlProperty, java.io.Serializable.__Interface
	{

	  public const string TARGET_MODE_INTERNAL = "Internal";

	  public const string TARGET_MODE_EXTERNAL = "External";

	  /// <summary>
	  /// A null mode marks a relationship whose mode was not given, as when TargetMode is absent
	  /// from read XML.
	  /// </summary>
	  public static readonly string TARGET_MODE_UNDEFINED = null;

	  /// <summary>
	  /// The mode of a relationship made without one: internal, as the three-argument constructor gives.
	  /// </summary>
	  public const string DEFAULT_TARGET_MODE = TARGET_MODE_INTERNAL;

	  public const string TARGET_METADATA = "metadata";

	  public const string TYPE_CHART = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart";
	  public const string TYPE_CONNECTIONS = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/connections";
	  public const string TYPE_DRAWING = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/drawing";
	  public const string TYPE_EXTERNAL_LINK = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLink";
	  public const string TYPE_HYPERLINK = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink";
	  public const string TYPE_IMAGE = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image";
	  public const string TYPE_LAYOUT = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/slideLayout";
	  public const string TYPE_OLEOBJECT = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject";
	  public const string TYPE_PACKAGE = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/package";
	  public const string TYPE_PIVOT_CACHEDEFINITION = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheDefinition";
	  public const string TYPE_PIVOT_CACHERECORDS = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheRecords";
	  public const string TYPE_PIVOT_TABLE = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotTable";
	  public const string TYPE_PRESPROPS = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/presProps";
	  public const string TYPE_SLIDE = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/slide";
	  public const string TYPE_SLIDEMASTER = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/slideMaster";
	  public const string TYPE_STYLES = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles";
	  public const string TYPE_TABLESTYLES = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/tableStyles";
	  public const string TYPE_TAGS = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/tags";
	  public const string TYPE_THEME = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme";
	  public const string TYPE_VBA_PROJECT = "http://schemas.microsoft.com/office/2006/relationships/vbaProject";
	  public const string TYPE_VIEWPROPS = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/viewProps";
	  public const string TYPE_WORKSHEET = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet";
	  public const string TYPE_VMLDRAWING = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/vmlDrawing";
	  public const string TYPE_FONT = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/font";

	  /// <summary>
	  /// The attribute names match the Office Open XML relationship attributes so field-level XML
	  /// binding maps them directly.
	  /// </summary>
	  [XmlAttribute(name = "Id")]
	  private string id;
	  [XmlAttribute(name = "Type")]
	  private string type;
	  [XmlAttribute(name = "Target")]
	  private string target;
	  [XmlAttribute(name = "TargetMode")]
	  private string targetMode;

	  public virtual string getTarget()
	  {
	      return target;
	  }

	  public virtual void setTarget(string setTarget)
	  {
	      target = setTarget;
	  }

	  /// <summary>
	  /// Copy constructor. </summary>
	  public Relationship(Relationship src)
	  {
	    // Strings are immutable, so copying the four fields yields an independent relationship.
	    this.id = src.id;
	    this.type = src.type;
	    this.target = src.target;
	    this.targetMode = src.targetMode;
	  }

	  public virtual string getType()
	  {
	      return type;
	  }

	  public virtual string getId()
	  {
	      return id;
	  }

	  /// <summary>
	  /// Full constructor. </summary>
	  public Relationship(string id, string type, string target, string targetMode)
	  {
	    this.id = id;
	    this.type = type;
	    this.target = target;
	    this.targetMode = targetMode;
	  }

	  /// <summary>
	  /// Returns true if the target is an external target. </summary>
	  /// <returns> true if the target is an external target. </returns>
	  public virtual bool isExternal()
	  {
	    // The match ignores case, so "external" also counts; a null or any other value counts as
	    // internal.
	    return (string.Equals(TARGET_MODE_EXTERNAL, this.targetMode, StringComparison.OrdinalIgnoreCase));
	  }

	  /// <summary>
	  /// Creates an XML Open Document Relationship document that represents this object. </summary>
	  /// <returns> the TinyDocument object that holds the update Relationship document. </returns>
	  /// <exception cref="IOException">  If an error occured loading or writing the document. </exception>
	  public virtual TinyDocument generateOpenXML()
	  {
	    // The root element is built from a format string so it carries the relationships namespace
	    // declaration before the attributes are added.
	    TinyDocument doc = TinyDocument.loadFromUtf8String(java.lang.String.format("<Relationship %s=\"%s\"/>", new object[] { RelationshipsPart.NAMESPACE.getQualifiedName(), RelationshipsPart.NAMESPACE.getValue() }));
	    TinyElement root = doc.getRootElement();
	    root.addAttribute("Id", this.getId());
	    root.addAttribute("Type", this.getType());
	    // A null target throws at the EndsWith check below.
	    string target = this.getTarget();
	    // A target ending in ".jpg" is written with ".jpeg"; Replace changes every ".jpg" in the
	    // string, so "a.jpg/b.jpg" becomes "a.jpeg/b.jpeg". The stored target is left unchanged.
	    if (target.EndsWith(".jpg", StringComparison.Ordinal))
	      target = target.Replace(".jpg", ".jpeg");
	    root.addAttribute("Target", target);
	    // TargetMode is written only for external targets; an absent attribute reads as internal,
	    // so Internal and undefined modes both produce no attribute.
	    if (this.isExternal())
	      root.addAttribute("TargetMode", TARGET_MODE_EXTERNAL);

	    return doc;
	  }

	  /// <summary>
	  /// Creates this object from XML relationship data. </summary>
	  /// <param name="ndRelationship"> the XML node of the relationship. </param>
	  /// <returns> the newly created object. </returns>
	  public static Relationship fromOpenXML(net.obteren.util.xml.XmlElement ndRelationship)
	  {
	    string id = ndRelationship.getAttribute("Id").getValue();
	    string type = ndRelationship.getAttribute("Type").getValue();
	    string target = ndRelationship.getAttribute("Target").getValue();
	    // TargetMode is optional in the XML, so a missing attribute leaves the mode null; Id, Type
	    // and Target are read without a null check.
	    string targetMode = ndRelationship.getAttribute("TargetMode")?.getValue();

	    return new Relationship(id, type, target, targetMode);
	  }

      /// <summary>
      /// Constructor for internal relationship </summary>
      /// <param name="id">the relationship id (rId#) </param>
      /// <param name="type">the relationship type </param>
      /// <param name="target">the internal target </param>
      public Relationship(string id, string type, string target) : this(id, type, target, TARGET_MODE_INTERNAL)
      {
      }

	  /// <summary>
	  /// For serialization. </summary>
	  internal Relationship() // serializable
	  {
	  }

	  public virtual string getTargetMode()
	  {
	      return targetMode;
	  }

	  /// <summary>
	  /// Returns true if the target is an internal target. </summary>
	  /// <returns> true if the target is an internal target. </returns>
      public virtual bool isInternal()
	  {
	    // Anything that is not external is internal, including a null (undefined) mode.
	    return (!isExternal());
	  }


	}

}
