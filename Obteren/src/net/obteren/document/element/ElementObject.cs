/*
 * Represents an embedded or linked OLE object. It extends the picture element with a program id,
 * shape and object ids, a relationship id, an embed index and a raw XML fragment. Setters fill
 * these fields; getXmlObject then parses the stored fragment, stamps the fields onto it as
 * attributes in the layout chosen by templateType, and keeps the result. isExcelObject,
 * isPowerPointObject and isWordObject classify the object by prefixes of progID. createUniqueID
 * makes a fresh id by raising the trailing number of an existing one until it is not a key of a
 * map.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.util;

namespace net.obteren.document.element
{
	[Serializable]
	public partial class ElementObject : ElementPict
	{
		/// <summary>
		/// Set to -1 by the templateType constructor until setEmbedIndex assigns a value; the copy
		/// constructor carries the current value over.
		/// </summary>
		internal int embedIndex;
		/// <summary>
		/// Chooses the XML layout in getXmlObject: 8 and 12 take the wordprocessing path, 9 and 11
		/// the spreadsheet path.
		/// </summary>
		internal int templateType;
		/// <summary>
		/// Raw fragment from setXmlObject; each getXmlObject call on a handled type overwrites it
		/// with the stamped output.
		/// </summary>
		internal string xmlObject;
		// The object's type (link or embed), its OLE program id, its shape and object ids and
		// the relationship id of its OLE part.
		internal string typeObject;
		internal string progID;
		internal string shapeId;
		internal string objectID;
		internal string oleId;

		[SpecialName]
		public static void __clinit()
		{
		}

		/// <summary>
		/// Copies every field declared in this class; the base call with false takes care of the
		/// inherited picture state.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			22,
			106,
			108,
			108,
			108,
			108,
			108,
			108,
			108,
			108
		})]
		public ElementObject(ElementObject src) : base(src, false)
		{
			this.embedIndex = src.embedIndex;
			this.xmlObject = src.xmlObject;
			this.templateType = src.templateType;
			this.typeObject = src.typeObject;
			this.progID = src.progID;
			this.shapeId = src.shapeId;
			this.objectID = src.objectID;
			this.oleId = src.oleId;
		}

		public virtual string getTypeObject()
		{
			return this.typeObject;
		}

		public virtual string getProgID()
		{
			return this.progID;
		}

		public virtual string getShapeId()
		{
			return this.shapeId;
		}

		public virtual string getObjectID()
		{
			return this.objectID;
		}

		public virtual string getOleId()
		{
			return this.oleId;
		}

		/// <summary>
		/// Returns a new object through the copy constructor, whatever the two flags say.
		/// </summary>
		[LineNumberTable(92)]
		public virtual ElementObject duplicate(int copyProps, int copyBody)
		{
			return new ElementObject(this);
		}

		[LineNumberTable(new byte[]
		{
			11,
			104,
			103,
			103
		})]
		public ElementObject(int templateType)
		{
			this.templateType = templateType;
			this.embedIndex = -1;
		}

		public override int getType()
		{
			return TYPE_OBJECT;
		}

		public virtual int getTemplateType()
		{
			return this.templateType;
		}

		/// <summary>
		/// This check and the two below use ordinal, case-sensitive prefix tests, and progID must
		/// be set before any of them is called, since a null progID throws.
		/// </summary>
		[LineNumberTable(116)]
		public virtual bool isExcelObject()
		{
			return this.progID.StartsWith("Worksheet", StringComparison.Ordinal) || this.progID.StartsWith("Excel.Sheet.", StringComparison.Ordinal) || this.progID.StartsWith("Excel.SheetMacroEnabled.", StringComparison.Ordinal);
		}

		[LineNumberTable(new byte[]
		{
			73,
			125,
			127,
			5,
			114
		})]
		public virtual bool isPowerPointObject()
		{
			return this.progID.StartsWith("Presentation", StringComparison.Ordinal) || this.progID.StartsWith("PowerPoint.Slide.", StringComparison.Ordinal) || this.progID.StartsWith("PowerPoint.Show.", StringComparison.Ordinal) || this.progID.StartsWith("PowerPoint.SlideMacroEnabled.", StringComparison.Ordinal) || this.progID.StartsWith("PowerPoint.ShowMacroEnabled.", StringComparison.Ordinal);
		}

		[LineNumberTable(133)]
		public virtual bool isWordObject()
		{
			return this.progID.StartsWith("Document", StringComparison.Ordinal) || this.progID.StartsWith("Word.Document.", StringComparison.Ordinal) || this.progID.StartsWith("Word.DocumentMacroEnabled.", StringComparison.Ordinal);
		}

		public virtual void setOleId(string rIdObject)
		{
			this.oleId = rIdObject;
		}

		public virtual void setTypeObject(string typeObject)
		{
			this.typeObject = typeObject;
		}

		public virtual void setProgID(string progID)
		{
			this.progID = progID;
		}

		public virtual void setShapeId(string shapeId)
		{
			this.shapeId = shapeId;
		}

		public virtual void setObjectID(string objectID)
		{
			this.objectID = objectID;
		}

		public virtual int getEmbedIndex()
		{
			return this.embedIndex;
		}

		public virtual void setEmbedIndex(int embedIndex)
		{
			this.embedIndex = embedIndex;
		}

		/// <summary>
		/// Parses xmlObject from its UTF-8 bytes, adds attributes from the current fields,
		/// serialises the tree and stores it back in xmlObject before returning it, so later calls
		/// start from the already-stamped text. A parse failure surfaces as TinyException.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160,
			116,
			223,
			11,
			182,
			118,
			109,
			114,
			109,
			114,
			109,
			114,
			109,
			114,
			183,
			118,
			99,
			109,
			178,
			118,
			99,
			109,
			215,
			214,
			101,
			231,
			69,
			183,
			152,
			120,
			147,
			152,
			184,
			152,
			120,
			179,
			183,
			101
		})]
		[Throws(new string[]
		{
			"net.obteren.env.xml.TinyException"
		})]
		public virtual string getXmlObject()
		{
			switch (this.templateType)
			{
			case 8:
			case 12:
			{
				TinyDocument tinyDocument = TinyDocument.load(new ByteArrayInputStream(StringUtils.getUTF8Bytes(this.xmlObject)));
				// The fragment must contain w:object/o:OLEObject, because addAttribute is called
				// on this result without a null check.
				TinyElement tinyElement = (TinyElement)tinyDocument.selectSingleNode(ElementObject.docxNamespaces, "/w:object/o:OLEObject");
				// Type, ProgID, ShapeID and ObjectID are written only when their field is
				// non-empty, whereas r:id is always written from getOleId.
				if (!StringUtils.isNullOrEmpty(this.getTypeObject()))
				{
					tinyElement.addAttribute("Type", this.getTypeObject());
				}
				if (!StringUtils.isNullOrEmpty(this.getProgID()))
				{
					tinyElement.addAttribute("ProgID", this.getProgID());
				}
				if (!StringUtils.isNullOrEmpty(this.getShapeId()))
				{
					tinyElement.addAttribute("ShapeID", this.getShapeId());
				}
				if (!StringUtils.isNullOrEmpty(this.getObjectID()))
				{
					tinyElement.addAttribute("ObjectID", this.getObjectID());
				}
				tinyElement.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", this.getOleId());
				// The VML shape is optional; when present it takes the same shape id, and its
				// imagedata gets the picture's own getId relationship, so the image and the OLE
				// part carry different relationship ids.
				TinyElement shape = (TinyElement)tinyDocument.selectSingleNode(ElementObject.docxNamespaces, "/w:object/v:shape");
				if (shape != null)
				{
					if (!StringUtils.isNullOrEmpty(this.getShapeId()))
					{
						shape.addAttribute("id", this.getShapeId());
					}
					TinyElement imageData = (TinyElement)tinyDocument.selectSingleNode(ElementObject.docxNamespaces, "/w:object/v:shape/v:imagedata");
					if (imageData != null && !StringUtils.isNullOrEmpty(this.getId()))
					{
						imageData.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", this.getId());
					}
				}
				string result = tinyDocument.buildString(true);
				this.xmlObject = result;
				return result;
			}
			case 9:
			case 11:
			{
				TinyDocument tinyDocument = TinyDocument.load(new ByteArrayInputStream(StringUtils.getUTF8Bytes(this.xmlObject)));
				// Spreadsheet fragments must hold the Choice oleObject, its objectPr and the
				// Fallback oleObject, because each lookup is used without a null check. Both
				// oleObject nodes take getOleId and the shape id, while objectPr takes getId.
				TinyElement node = (TinyElement)tinyDocument.selectSingleNode(ElementObject.xlsxNamespaces, "/mc:AlternateContent/mc:Choice/def:oleObject");
				node.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", this.getOleId());
				node.addAttribute("shapeId", this.getShapeId());
				node = (TinyElement)tinyDocument.selectSingleNode(ElementObject.xlsxNamespaces, "/mc:AlternateContent/mc:Choice/def:oleObject/def:objectPr");
				node.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", this.getId());
				node = (TinyElement)tinyDocument.selectSingleNode(ElementObject.xlsxNamespaces, "/mc:AlternateContent/mc:Fallback/def:oleObject");
				node.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", this.getOleId());
				node.addAttribute("shapeId", this.getShapeId());
				string result = tinyDocument.buildString(true);
				this.xmlObject = result;
				return result;
			}
			// Types 10 and 13, and any value not listed, call TRAP.trap and return the stored XML
			// untouched.
			case 10:
			case 13:
				TRAP.trap();
				return this.xmlObject;
			}
			TRAP.trap();
			return this.xmlObject;
		}

		public virtual void setXmlObject(string xmlObject)
		{
			this.xmlObject = xmlObject;
		}

		/// <summary>
		/// Splits id into a prefix and its trailing digits, starts at that number plus one (or at 2
		/// when there are no digits), and counts up until prefix plus number is not a key of
		/// mapIds. Examples: 'rId7' with 'rId8' taken gives 'rId9'; 'image' gives 'image2';
		/// 'rId007' gives 'rId8' because leading zeros are lost. The input id itself does not need
		/// to be in the map, and a digit run too long for a long makes parseLong throw.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160,
			201,
			102,
			105,
			100,
			110,
			98,
			239,
			61,
			230,
			69,
			104,
			105,
			143,
			140,
			119,
			105,
			98,
			101
		})]
		[Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;Ljava/lang/String;)Ljava/lang/String;")]
		public static string createUniqueID(Map mapIds, string id)
		{
			StringBuilder stringBuilder = new StringBuilder();
			int index = id.Length - 1;
			while (index >= 0 && Character.isDigit(id[index]))
			{
				stringBuilder.insert(0, id[index]);
				index--;
			}
			if (stringBuilder.length() == 0)
			{
				stringBuilder.append('1');
			}
			long nextNumber = Long.parseLong(stringBuilder.toString()) + 1L;
			id = id.Substring(0, index + 1);
			while (mapIds.containsKey(id + nextNumber))
			{
				nextNumber += 1L;
			}
			return id + nextNumber;
		}

		[LineNumberTable(22)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}

		/// <summary>
		/// Runs the picture class's static setup first, then builds the prefix-to-URI maps through
		/// which the XPath lookups in getXmlObject resolve 'def', 'mc', 'r', 'o', 'v' and 'w'.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			131,
			101,
			106,
			117,
			117,
			149,
			106,
			117,
			117,
			117,
			117
		})]
		static ElementObject()
		{
			ElementPict.__clinit();
			Map xlsxPrefixes = new HashMap();
			xlsxPrefixes.put("def", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
			xlsxPrefixes.put("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
			xlsxPrefixes.put("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			ElementObject.xlsxNamespaces = xlsxPrefixes;
			Map docxPrefixes = new HashMap();
			docxPrefixes.put("o", "urn:schemas-microsoft-com:office:office");
			docxPrefixes.put("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			docxPrefixes.put("v", "urn:schemas-microsoft-com:vml");
			docxPrefixes.put("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			ElementObject.docxNamespaces = docxPrefixes;
		}

		[HideFromJava]
		protected ElementObject(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Only the field reference is readonly; the HashMap behind it can still be changed by any
		/// caller.
		/// </summary>
		public static readonly Map xlsxNamespaces;

		public static readonly Map docxNamespaces;
	}
}
