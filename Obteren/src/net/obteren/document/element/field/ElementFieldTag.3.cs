/*
 * A field that keeps a tag text in a StringBuffer. getTag returns that text, or null when there is
 * no tag. isControlTag looks at the raw instruction text instead of the tag. equals and hashCode
 * combine the base field's result with the tag's text. A copy refers to the same buffer as its
 * source, so a change made through one shows in both.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.element.field
{
	[Serializable]
	public partial class ElementFieldTag : ElementField
	{
		[LineNumberTable(new byte[] {37, 104, 98})]
		public virtual string getTag()
		{
			// A field built without a tag gives null here.
			if (tag == null)
			{
				return null;
			}

			return tag.toString();
		}

		[LineNumberTable(new byte[] {14, 106, 108})]
		public ElementFieldTag(ElementFieldTag src, int copyMode) : base((ElementField) src, copyMode)
		{
			// The buffer reference is shared, not the text alone.
			tag = src.tag;
		}

		[LineNumberTable(77)]
		public virtual ElementFieldTag duplicate(int copyProps, int copyBody)
		{
			return new ElementFieldTag(this, copyBody);
		}

		[LineNumberTable(new byte[] {46, 108, 127, 36, 63, 54})]
		public virtual bool isControlTag()
		{
			string tmp = java.lang.String.instancehelper_toLowerCase(instrText);
			// Lowercasing first makes the check ignore case, so "<WR:" counts too.
			if (!tmp.Contains("<wr:") && !tmp.Contains("</wr:"))
			{
				return false;
			}

			// For example, "<wr:if select='x'>" gives true, while "<wr:out select='x'/>" gives
			// false.
			return !tmp.Contains("wr:chart") && !tmp.Contains("wr:import") && !tmp.Contains("wr:out");
		}

		[LineNumberTable(new byte[] {62, 104, 130, 105, 130})]
		public override bool equals(object obj)
		{
			if (!(obj is ElementFieldTag))
			{
				return false;
			}

			if (!base.equals(obj))
			{
				return false;
			}

			// Compares the tag text by content, not by buffer identity.
			return java.lang.String.instancehelper_equals(((ElementFieldTag) obj).tag.toString(), (
				object) tag.toString());
		}

		[LineNumberTable(128)]
		public override int hashCode()
		{
			// XORs the base hash with the tag text's hash, so fields that are equal by content
			// hash alike.
			return base.hashCode() ^ java.lang.String.instancehelper_hashCode(tag.toString());
		}

		[LineNumberTable(138)]
		public override string toString()
		{
			// For a tag "abc" the result starts "field-tag{{abc}", then the base text and a
			// closing brace.
			return new StringBuilder().append("field-tag{{").append(tag.toString()).append("}").append
				(base.toString()).append("}").toString();
		}

		public override string queryableName()
		{
			// A query addresses all tag fields by this single name.
			return "fieldtags";
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementFieldTag(global::System.Runtime.Serialization.SerializationInfo a0, global::System.Runtime.Serialization.StreamingContext a1)
			: base(a0, a1)
		{
		}
	}
}
