/*
 * Field holding a tag value, with equality, hashing and string form all built on that tag's string
 * form, plus a test that classifies the instruction text as a control tag.
 */
using System;

namespace net.obteren.document.element.field
{
    [Serializable]
    public class ElementFieldTag : net.obteren.document.element.field.ElementField
	{
		public virtual string getTag()
		{
			if (tag == null)
				return null;
			
			return tag.ToString();
		}
		
		public ElementFieldTag(net.obteren.document.element.field.ElementFieldTag src, int copyMode) : base((net.obteren.document.element.field.ElementField)src, copyMode)
		{
			tag = src.tag;
		}

		public virtual net.obteren.document.element.field.ElementFieldTag duplicate(int copyProps, int copyBody)
		{
			return new net.obteren.document.element.field.ElementFieldTag(this, copyBody);
		}
		
		/// <summary>
		/// Case-insensitive: true when instrText contains "&lt;wr:" or "&lt;/wr:" but no chart,
		/// import or out tag, so "&lt;WR:forEach&gt;" gives true and "&lt;wr:out/&gt;" gives false.
		/// </summary>
		public virtual bool isControlTag()
		{
			string lc = instrText.ToLower();
			return ((lc.Contains("<wr:") || lc.Contains("</wr:")) && !lc.Contains("wr:chart") && !lc.Contains("wr:import") && !lc.Contains("wr:out"));
		}
		
		public override bool equals(object obj)
		{
			if (!(obj is net.obteren.document.element.field.ElementFieldTag))
				return false;

			// Base fields must match too, so two tags with equal text but different base state are
			// unequal.
			if (!base.equals(obj))
				return false;

			return ((net.obteren.document.element.field.ElementFieldTag)obj).tag.ToString().Equals(tag.ToString());
		}
		
		public override int hashCode()
		{
			// Uses the same tag string that equals compares, so equal tags hash equally.
			return base.hashCode() ^ tag.ToString().GetHashCode();
		}
		
		public override string toString()
		{
			return new System.Text.StringBuilder().Append("field-tag{{").Append(tag.ToString()).Append("}").Append(base.toString()).Append("}").ToString();
		}

		public override string queryableName()
		{
			return "fieldtags";
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public virtual net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}
		protected ElementFieldTag(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) : base(a, b)
		{
		}

	}

}
