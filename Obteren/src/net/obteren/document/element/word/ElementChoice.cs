/*
 * Represents one choice branch, made of a ListBody of children, a requirement string, an XML
 * string and a map from ids to Relationship records. The no-argument constructor sets empty
 * strings and an empty map. getBlockElements reduces the body to its ElementBlock children, and
 * ElementAlternateContent gathers those lists across its choices. A copy rebuilds its body through
 * copyBody and gets a new HashMap holding the same entries. The nested Relationship stores the
 * target of an id, either external, or internal with an image index.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;

namespace net.obteren.document.element.word
{
	[Implements(new string[] { "net.obteren.document.IElementBody" })]
	[Serializable]
	public partial class ElementChoice : Element, IElementBody
	{
		// Children of this choice; getBlockElements filters them.
		internal global::net.obteren.document.ListBody body;
		// Compared by isRecognizedChoice; empty by default.
		internal string choiceRequires;
		// Maps id strings to Relationship records; a later addId with the same id replaces the
		// earlier record.
		internal global::java.util.Map mapIds;
		internal string xml;

		[LineNumberTable(new byte[]
		{
			159, 175, 104, 107,
			108, 107, 107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementChoice()
		{
			ElementChoice elementChoice = this;
			choiceRequires = "";
			body = new ListBody(this);
			xml = "";
			mapIds = new HashMap();
		}

		[LineNumberTable(new byte[]
		{
			36,
			102,
			127,
			1,
			104,
			141,
			98
		})]
		[Signature("()Ljava/util/List<Lnet/obteren/document/element/ElementBlock;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getBlockElements()
		{
			// Only direct children that are ElementBlock are kept, in body order, in a new list;
			// children of non-block elements are not searched.
			ArrayList arrayList = new ArrayList();
			global::java.util.Iterator iterator = ((List)body).iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				Element element = (Element)iterator.next();
				if (element is ElementBlock)
				{
					((List)arrayList).@add(element);
				}
			}
			return arrayList;
		}

		[LineNumberTable(new byte[]
		{
			159, 188, 105, 115,
			108, 108, 113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementChoice(ElementChoice src, int copyMode) : base(src)
		{
			ElementChoice elementChoice = this;
			body = Element.copyBody(this, src.body, copyMode);
			choiceRequires = src.choiceRequires;
			xml = src.xml;
			// The new HashMap holds the same entries, so later addId calls on one side leave the
			// other map unchanged, while the Relationship objects themselves are shared.
			mapIds = new HashMap(src.mapIds);
		}

		[LineNumberTable(62)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementChoice duplicate(int copyProps, int copyBody)
		{
			// copyProps is ignored; copyBody is used as the copy mode.
			return new ElementChoice(this, copyBody);
		}

		[LineNumberTable(71)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Element createElementEnd()
		{
			return new ElementChoiceEnd(this);
		}

		[LineNumberTable(new byte[]
		{
			25,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addId(string id, ElementChoice.Relationship relationship)
		{
			// HashMap.put replaces any relationship already stored under this id.
			mapIds.put(id, relationship);
		}

		[Signature("()Ljava/util/Map<Ljava/lang/String;Lnet/obteren/document/element/word/ElementChoice$Relationship;>;")]
		public virtual Map getAllIds()
		{
			// Returns the live map, so changes made through it alter this element and its
			// equality.
			return mapIds;
		}

		public virtual string getChoiceRequires()
		{
			return choiceRequires;
		}

		public virtual void setChoiceRequires(string choiceRequires)
		{
			this.choiceRequires = choiceRequires;
		}

		[LineNumberTable(156)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isRecognizedChoice()
		{
			// This is an exact, case-sensitive match against two literal values; an empty or null
			// choiceRequires gives false.
			return java.lang.String.instancehelper_equals("wpg", choiceRequires) || java.lang.String.instancehelper_equals("wps", choiceRequires);
		}

		public override int getType()
		{
			return TYPE_CHOICE;
		}

		public virtual string getXml()
		{
			return xml;
		}

		public virtual void setXml(string xml)
		{
			this.xml = xml;
		}

		public virtual ListBody getElementBody()
		{
			return body;
		}

		public virtual bool isDynamic()
		{
			return false;
		}

		public override string queryableName()
		{
			return "choice";
		}

		[LineNumberTable(new byte[]
		{
			160,
			90,
			104,
			130,
			100,
			130,
			103,
			115,
			98,
			115,
			98,
			115,
			98,
			115,
			98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			// The type test comes first, so null returns false before the identity check.
			if (!(obj is ElementChoice))
			{
				return false;
			}
			if (this == obj)
			{
				return true;
			}
			ElementChoice elementChoice = (ElementChoice)obj;
			// Fields are compared in the order body, choiceRequires, xml, mapIds, and the first
			// difference returns false.
			if (!body.equals(elementChoice.body))
			{
				return false;
			}
			if (!java.lang.String.instancehelper_equals(choiceRequires, elementChoice.choiceRequires))
			{
				return false;
			}
			if (!java.lang.String.instancehelper_equals(xml, elementChoice.xml))
			{
				return false;
			}
			if (!mapIds.equals(elementChoice.mapIds))
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(new byte[]
		{
			160,
			110,
			103,
			113,
			113,
			113,
			113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Each field is folded in with a multiplier of 31. For example, a body hash of 2, with
			// both strings empty (hash 0) and an empty map (hash 0), gives 33, then 1023, then
			// 31713, and finally 983103.
			int hash = 1;
			hash = 31 * hash + body.hashCode();
			// This hash uses the same fields, in the same order, as equals.
			hash = 31 * hash + java.lang.String.instancehelper_hashCode(choiceRequires);
			hash = 31 * hash + java.lang.String.instancehelper_hashCode(xml);
			hash = 31 * hash + mapIds.hashCode();
			return hash;
		}

		[LineNumberTable(26)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Synthetic)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Returns duplicate's result typed as Element.
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementChoice(SerializationInfo serialInfo, StreamingContext contex) : base(serialInfo, contex)
		{
		}

		public partial class Relationship : java.lang.Object
		{
			/// <summary>
			/// A Relationship stores an id's type and target, plus a mode and image index that
			/// depend on the constructor used; no setters are shown, so these values stay as
			/// constructed.
			/// </summary>
			private string type;
			private string target;
			// "External" for a link, "Internal" for a part of the package (with its image index).
			private string mode;
			private int imageIndex;
			public virtual string getType()
			{
				return type;
			}

			public virtual string getTarget()
			{
				return target;
			}

			public virtual string getTargetMode()
			{
				return mode;
			}

			public virtual int getImageIndex()
			{
				return imageIndex;
			}

			[LineNumberTable(new byte[]
			{
				68,
				136,
				103,
				103,
				107,
				103
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Relationship(string type, string target)
			{
				ElementChoice.Relationship relationship = this;
				this.type = type;
				this.target = target;
				// The two-argument form marks the target as external and uses -1 as the image
				// index.
				mode = "External";
				imageIndex = -1;
			}

			[LineNumberTable(new byte[]
			{
				76,
				136,
				103,
				103,
				107,
				103
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Relationship(string type, string target, int imageIndex)
			{
				ElementChoice.Relationship relationship = this;
				this.type = type;
				this.target = target;
				// The three-argument form marks the target as internal and keeps the given image
				// index.
				mode = "Internal";
				this.imageIndex = imageIndex;
			}
		}

		[LineNumberTable(new byte[]
		{
		    160, 74, 105, 116,
		    116, 148, 108
		})]
		public ElementChoice(net.obteren.document.atweb.ElementChoiceFields fields) : base(
		    fields)
		{
		    // Only non-null fields are assigned, and this constructor sets no empty defaults, so a
		    // missing value leaves that member null.
		    if (fields.choiceRequires != null)
		        choiceRequires = fields.choiceRequires;
		    if (fields.xml != null)
		        xml = fields.xml;
		    // The map from fields is assigned as is, so fields and this element hold the same map.
		    if (fields.mapIds != null)
		        mapIds = fields.mapIds;
		    // The body always starts empty, whatever fields contains.
		    body = new net.obteren.document.ListBody(this);
		}
	}
}
