/*
 * Holds an embedded OLE object as a picture element, along with the identifiers it needs: type,
 * progID, shape id, object id, OLE relationship id and embed index. getXmlObject reparses the
 * stored XML fragment and writes those current identifiers into it, choosing a WordprocessingML or
 * SpreadsheetML layout by templateType. It then caches the rebuilt string back into xmlObject.
 * createUniqueID makes new ids that do not clash with the keys of a given map. The static
 * constructor fills the two namespace-prefix maps that the XPath lookups depend on.
 */
namespace net.obteren.document.element {
	using java.lang;
	using java.io;
	using java.util;
	using net.obteren.env;
	using net.obteren.env.xml;
	using net.obteren.util;
	
	[System.Serializable]
	public partial class ElementObject : net.obteren.document.element.ElementPict {
		
		/// <summary>
		/// The body is empty, but calling it still forces this class's static constructor to run
		/// first, so the namespace maps are ready.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void __clinit() {
		}
		
		/// <summary>
		/// Copies all eight OLE fields, including the raw xmlObject, so the copy rewrites its own
		/// fragment the next time getXmlObject is called.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
		22, 106, 108, 108, 108, 108, 108, 108, 108, 108
		})]
		public ElementObject(net.obteren.document.element.ElementObject src) : base(src, false) {
			embedIndex = @src.embedIndex;
			xmlObject = @src.xmlObject;
			templateType = @src.templateType;
			typeObject = @src.typeObject;
			progID = @src.progID;
			shapeId = @src.shapeId;
			objectID = @src.objectID;
			oleId = @src.oleId;
		}
		
		public virtual string getTypeObject() {
			return typeObject;
		}
		
		public virtual string getProgID() {
			return progID;
		}
		
		public virtual string getShapeId() {
			return shapeId;
		}
		
		public virtual string getObjectID() {
			return objectID;
		}
		
		public virtual string getOleId() {
			return oleId;
		}
		
		/// <summary>
		/// The copy flags are ignored, and the result is always a full field copy.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)92)]
		public virtual net.obteren.document.element.ElementObject duplicate(int copyProps, int copyBody) {
			return new net.obteren.document.element.ElementObject(this);
		}
		
		/// <summary>
		/// templateType later picks the getXmlObject branch; embedIndex starts at -1 until
		/// setEmbedIndex stores a real index.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
		11, 104, 103, 103
		})]
		public ElementObject(int templateType) : base() {
			this.templateType = templateType;
			embedIndex = -1;
		}
		
		public override int getType() {
			return 45;
		}
		
		public virtual int getTemplateType() {
			return templateType;
		}
		
		/// <summary>
		/// These are ordinal, case-sensitive prefix tests, so a progID that differs only in case
		/// does not match; each check throws if progID is null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)116)]
		public virtual bool isExcelObject() {
			return progID.StartsWith("Worksheet", System.StringComparison.Ordinal) || progID.StartsWith("Excel.Sheet.", System.StringComparison.Ordinal) || progID.StartsWith("Excel.SheetMacroEnabled.", System.StringComparison.Ordinal);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
		73, 125, 127, 5, 114, 235, 61
		})]
		public virtual bool isPowerPointObject() {
			return progID.StartsWith("Presentation", System.StringComparison.Ordinal) || progID.StartsWith("PowerPoint.Slide.", System.StringComparison.Ordinal) || progID.StartsWith("PowerPoint.Show.", System.StringComparison.Ordinal) || progID.StartsWith("PowerPoint.SlideMacroEnabled.", System.StringComparison.Ordinal) || progID.StartsWith("PowerPoint.ShowMacroEnabled.", System.StringComparison.Ordinal);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)133)]
		public virtual bool isWordObject() {
			return progID.StartsWith("Document", System.StringComparison.Ordinal) || progID.StartsWith("Word.Document.", System.StringComparison.Ordinal) || progID.StartsWith("Word.DocumentMacroEnabled.", System.StringComparison.Ordinal);
		}
		
		public virtual void setOleId(string rIdObject) {
			oleId = rIdObject;
		}
		
		public virtual void setTypeObject(string typeObject) {
			this.typeObject = typeObject;
		}
		
		public virtual void setProgID(string progID) {
			this.progID = progID;
		}
		
		public virtual void setShapeId(string shapeId) {
			this.shapeId = shapeId;
		}
		
		public virtual void setObjectID(string objectID) {
			this.objectID = objectID;
		}
		
		public virtual int getEmbedIndex() {
			return embedIndex;
		}
		
		public virtual void setEmbedIndex(int embedIndex) {
			this.embedIndex = embedIndex;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
		160, 116, 223, 11, 182, 118, 109, 114, 109, 114, 
		109, 114, 109, 114, 183, 118, 99, 109, 178, 118, 
		99, 109, 215, 214, 101, 231, 69, 183, 152, 120, 
		147, 152, 184, 152, 120, 179, 183, 101
		})]
		[global::IKVM.Attributes.Throws(new string[] {
			"net.obteren.env.xml.TinyException"
		})]
		public virtual string getXmlObject() {
			// Every branch treats xmlObject as UTF-8 text. Branches 8 and 12 expect a w:object
			// root, and branches 9 and 11 expect an mc:AlternateContent root.
			switch (templateType) {
			case 8: 
			case 12: {
					// An o:OLEObject node is required, because r:id is added to it without a null
					// check. The optional attributes are written only when their values are
					// non-empty.
					net.obteren.env.xml.TinyDocument tinySrcOle = net.obteren.env.xml.TinyDocument.load(new java.io.ByteArrayInputStream(net.obteren.util.StringUtils.getUTF8Bytes(xmlObject)));
					net.obteren.env.xml.TinyElement eleObject = (net.obteren.env.xml.TinyElement)tinySrcOle.selectSingleNode(docxNamespaces, "/w:object/o:OLEObject");
					if (!net.obteren.util.StringUtils.isNullOrEmpty(getTypeObject())) {
						eleObject.addAttribute("Type", getTypeObject());
					}
					if (!net.obteren.util.StringUtils.isNullOrEmpty(getProgID())) {
						eleObject.addAttribute("ProgID", getProgID());
					}
					if (!net.obteren.util.StringUtils.isNullOrEmpty(getShapeId())) {
						eleObject.addAttribute("ShapeID", getShapeId());
					}
					if (!net.obteren.util.StringUtils.isNullOrEmpty(getObjectID())) {
						eleObject.addAttribute("ObjectID", getObjectID());
					}
					eleObject.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", getOleId());
					// The v:shape node is optional. When it is present, its id mirrors ShapeID,
					// and its image data points at this element's own id from getId.
					net.obteren.env.xml.TinyElement eleShape = (net.obteren.env.xml.TinyElement)tinySrcOle.selectSingleNode(docxNamespaces, "/w:object/v:shape");
					if (eleShape != null) {
						if (!net.obteren.util.StringUtils.isNullOrEmpty(getShapeId())) {
							eleShape.addAttribute("id", getShapeId());
						}
						net.obteren.env.xml.TinyElement eleImageData = (net.obteren.env.xml.TinyElement)tinySrcOle.selectSingleNode(docxNamespaces, "/w:object/v:shape/v:imagedata");
						if (eleImageData != null && !net.obteren.util.StringUtils.isNullOrEmpty(getId())) {
							eleImageData.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", getId());
						}
					}
					// The rebuilt string replaces xmlObject, so later calls parse the already
					// rewritten fragment.
					return xmlObject = tinySrcOle.buildString(true);
				}
			// Cases 10 and 13, like every unknown template, call TRAP.trap and return the fragment
			// unchanged.
			case 10: 
			case 13: TRAP.trap();
				return xmlObject;
			case 9: 
			// All three nodes are required: the oleObject in both Choice and Fallback receives the
			// same r:id and shapeId, and only the Choice objectPr receives getId.
			case 11: {
					net.obteren.env.xml.TinyDocument tinySrcOle = net.obteren.env.xml.TinyDocument.load(new java.io.ByteArrayInputStream(net.obteren.util.StringUtils.getUTF8Bytes(xmlObject)));
					net.obteren.env.xml.TinyElement eleObject = (net.obteren.env.xml.TinyElement)tinySrcOle.selectSingleNode(xlsxNamespaces, "/mc:AlternateContent/mc:Choice/def:oleObject");
					eleObject.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", getOleId());
					eleObject.addAttribute("shapeId", getShapeId());
					net.obteren.env.xml.TinyElement eleObjectPr = (net.obteren.env.xml.TinyElement)tinySrcOle.selectSingleNode(xlsxNamespaces, "/mc:AlternateContent/mc:Choice/def:oleObject/def:objectPr");
					eleObjectPr.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", getId());
					eleObject = (net.obteren.env.xml.TinyElement)tinySrcOle.selectSingleNode(xlsxNamespaces, "/mc:AlternateContent/mc:Fallback/def:oleObject");
					eleObject.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", getOleId());
					eleObject.addAttribute("shapeId", getShapeId());
					return xmlObject = tinySrcOle.buildString(true);
				}
			default: TRAP.trap();
				return xmlObject;
			}
		}
		
		/// <summary>
		/// Stores the fragment as is; nothing is parsed until getXmlObject runs.
		/// </summary>
		public virtual void setXmlObject(string xmlObject) {
			this.xmlObject = xmlObject;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;Ljava/lang/String;)Ljava/la" +
			"ng/String;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
		160, 201, 102, 105, 100, 110, 98, 239, 61, 230, 
		69, 104, 105, 143, 140, 119, 105, 98, 101
		})]
		public static string createUniqueID(java.util.Map mapIds, string id) {
			// Collects the run of trailing digits, then tries successive numbers on the remaining
			// prefix until a candidate is absent from mapIds. For example, "rId7" with "rId8"
			// taken gives "rId9", "img" gives "img2", "a01" gives "a2", and "" gives "2". The map
			// is not updated here, so callers must add the returned id themselves. A digit run too
			// long for a long makes parseLong throw.
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			int i;
			for (i = id.Length - 1; i >= 0; i--) {
				if (!global::java.lang.Character.isDigit(id[i])) {
					break;
				}
				sb.insert(0, id[i]);
			}
			// With no trailing digits the number counts as 1, so numbering starts at 2.
			if (sb.length() == 0) {
				sb.append('1');
			}
			long n = global::java.lang.Long.parseLong(sb.toString()) + 1;
			// Keeps everything up to the last non-digit; i is -1 when the whole id is digits,
			// which leaves an empty prefix.
			id = id.Substring(0, i + 1);
			for (; ; ) {
				string newid = id + n;
				if (!mapIds.containsKey(newid)) {
					return newid;
				}
				n++;
			}
		}
		
		/// <summary>
		/// Forwards to duplicate so callers holding only an Element still get an ElementObject
		/// copy.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable((ushort)22)]
		public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2) {
			return duplicate(i1, i2);
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
		159, 131, 101, 106, 117, 117, 149, 106, 117, 117, 
		117, 117
		})]
		static ElementObject() {
			// Runs the parent's static setup first, then defines the prefixes used in the XPath
			// lookups. The spreadsheet main namespace is bound to "def" because an XPath path can
			// only name namespaced elements through a prefix.
			net.obteren.document.element.ElementPict.__clinit();
			xlsxNamespaces = new java.util.HashMap();
			xlsxNamespaces.put("def", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
			xlsxNamespaces.put("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
			xlsxNamespaces.put("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			docxNamespaces = new java.util.HashMap();
			docxNamespaces.put("o", "urn:schemas-microsoft-com:office:office");
			docxNamespaces.put("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			docxNamespaces.put("v", "urn:schemas-microsoft-com:vml");
			docxNamespaces.put("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		}
		
		[global::IKVM.Attributes.HideFromJava]
		protected ElementObject(System.Runtime.Serialization.SerializationInfo gINFO, System.Runtime.Serialization.StreamingContext gCONTEXT) : base(gINFO, gCONTEXT) {
		}
	}
}
