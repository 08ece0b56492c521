/*
 * Represents the fallback branch, made of a ListBody of children, an XML string and a map of
 * relationship ids, with the same shape as ElementChoice but without a requirement value or block
 * filtering. ElementAlternateContent creates it through addFallback and reads it at body index 1.
 * Equality compares body, xml and mapIds with Objects.equals, so null fields do not throw, and
 * hashCode combines the same three fields.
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
	public partial class ElementFallback : Element, IElementBody
	{
		// Children of this fallback, owned by this element.
		internal global::net.obteren.document.ListBody body;
		internal string xml;
		// Relationship ids (string) to the ElementChoice.Relationship they name.
		internal Map mapIds;

		[LineNumberTable(new byte[]
		{
			159, 170, 104, 108,
			107, 107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFallback()
		{
			ElementFallback elementFallback = this;
			body = new ListBody(this);
			xml = "";
			// Defaults are an empty XML string and an empty map.
			mapIds = new HashMap();
		}

		[LineNumberTable(new byte[]
		{
			159, 182, 105, 115,
			108, 113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFallback(ElementFallback src, int copyMode) : base(src)
		{
			ElementFallback elementFallback = this;
			body = Element.copyBody(this, src.body, copyMode);
			xml = src.xml;
			// A new HashMap with the same entries, so addId on the copy leaves the source map
			// untouched; the Relationship objects are shared.
			mapIds = new HashMap(src.mapIds);
		}

		[LineNumberTable(55)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementFallback duplicate(int copyProps, int copyBody)
		{
			// copyProps is ignored; copyBody is used as the copy mode.
			return new ElementFallback(this, copyBody);
		}

		[LineNumberTable(64)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Element createElementEnd()
		{
			return new ElementFallbackEnd(this);
		}

		public override int getType()
		{
			return TYPE_FALLBACK;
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

		[LineNumberTable(new byte[]
		{
			58,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addId(string id, ElementChoice.Relationship rel)
		{
			// Replaces any relationship already stored under the same id.
			mapIds.put(id, rel);
		}

		[Signature("()Ljava/util/Map<Ljava/lang/String;Lnet/obteren/document/element/word/ElementChoice$Relationship;>;")]
		public virtual Map getAllIds()
		{
			// Returns the live map, so changes made through it affect equality and hashCode.
			return mapIds;
		}

		public override string queryableName()
		{
			return "fallback";
		}

		[LineNumberTable(new byte[]
		{
			72,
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
			130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			// null fails the type test and returns false before the identity check.
			if (!(o is ElementFallback))
			{
				return false;
			}
			if (this == o)
			{
				return true;
			}
			ElementFallback elementFallback = (ElementFallback)o;
			// Objects.equals treats two nulls as equal and one null as unequal.
			if (!Objects.equals(body, elementFallback.body))
			{
				return false;
			}
			if (!Objects.equals(xml, elementFallback.xml))
			{
				return false;
			}
			if (!Objects.equals(mapIds, elementFallback.mapIds))
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(141)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Hashes the fields that equals compares.
			return Objects.hash(new object[] { body, xml, mapIds });
		}

		[LineNumberTable(22)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Synthetic)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Returns duplicate's result typed as Element.
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementFallback(SerializationInfo serialInfo, StreamingContext contex) : base(serialInfo, contex)
		{
		}

		[LineNumberTable(new byte[]
		{
		    71, 105, 148, 108
		})]
		public ElementFallback(net.obteren.document.atweb.ElementFallbackFields fields) : base(
		    fields)
		{
		    // Only xml is taken from fields; mapIds is neither copied nor created here, so it
		    // stays null, and the body starts empty.
		    if (fields.xml != null)
		        xml = fields.xml;
		    body = new net.obteren.document.ListBody(this);
		}
	}
}
