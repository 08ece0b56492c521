using System;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;

namespace net.obteren.format.htm.parse
{
	/// <summary>
	/// The attributes of one tag of the HTML tokenizer, parsed from the text after the tag name
	/// (name=value pairs, values bare or in single or double quotes). Only the attributes the
	/// tokenizer knows are kept, each as its own HtmlTagAttribute class.
	/// </summary>
	[Serializable]
	[SourceFile("HtmlTokenizer.java")]
	[Implements(new string[] { "java.io.Serializable" })]
	internal class HtmlTagAttributeCollection : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		private java.util.List attributes;

		public HtmlTagAttributeCollection(string attributeText, ParseModelHtmlTag owner)
		{
			attributes = new java.util.ArrayList();
			if (attributeText == null)
			{
				return;
			}
			int len = java.lang.String.instancehelper_length(attributeText);
			int pos = 0;
			while (pos < len)
			{
				while (pos < len && java.lang.Character.isWhitespace(java.lang.String.instancehelper_charAt(attributeText, pos)))
				{
					pos++;
				}
				int nameStart = pos;
				while (pos < len && java.lang.String.instancehelper_charAt(attributeText, pos) != '=' && !java.lang.Character.isWhitespace(java.lang.String.instancehelper_charAt(attributeText, pos)))
				{
					pos++;
				}
				string name = java.lang.String.instancehelper_substring(attributeText, nameStart, pos);
				while (pos < len && java.lang.Character.isWhitespace(java.lang.String.instancehelper_charAt(attributeText, pos)))
				{
					pos++;
				}
				string value = null;
				if (pos < len && java.lang.String.instancehelper_charAt(attributeText, pos) == '=')
				{
					pos++;
					while (pos < len && java.lang.Character.isWhitespace(java.lang.String.instancehelper_charAt(attributeText, pos)))
					{
						pos++;
					}
					int valueStart = pos;
					if (pos < len && (java.lang.String.instancehelper_charAt(attributeText, pos) == '"' || java.lang.String.instancehelper_charAt(attributeText, pos) == '\''))
					{
						char quote = java.lang.String.instancehelper_charAt(attributeText, pos);
						pos++;
						while (pos < len && java.lang.String.instancehelper_charAt(attributeText, pos) != quote)
						{
							pos++;
						}
						if (pos < len)
						{
							pos++;
						}
					}
					else
					{
						while (pos < len && !java.lang.Character.isWhitespace(java.lang.String.instancehelper_charAt(attributeText, pos)))
						{
							pos++;
						}
					}
					value = java.lang.String.instancehelper_substring(attributeText, valueStart, pos);
				}
				if (java.lang.String.instancehelper_length(name) == 0)
				{
					// a stray '=' or quote: step over it
					pos++;
					continue;
				}
				if (value != null)
				{
					add(createAttribute(java.lang.String.instancehelper_toLowerCase(name), value, owner));
				}
			}
		}

		/// <summary>
		/// The attribute class for a name, or null for a name the tokenizer does not use.
		/// </summary>
		private static HtmlTagAttribute createAttribute(string name, string value, ParseModelHtmlTag owner)
		{
			switch (name)
			{
				case "align":
					return new HtmlAlignAttribute(value, owner);
				case "alt":
					return new HtmlAltAttribute(value, owner);
				case "bgcolor":
					return new HtmlBgcolorAttribute(value, owner);
				case "border":
					return new HtmlBorderAttribute(value, owner);
				case "class":
					return new HtmlClassAttribute(value, owner);
				case "color":
					return new HtmlColorAttribute(value, owner);
				case "colspan":
					return new HtmlColspanAttribute(value, owner);
				case "face":
					return new HtmlFaceAttribute(value, owner);
				case "height":
					return new HtmlHeightAttribute(value, owner);
				case "href":
					return new HtmlHrefAttribute(value, owner);
				case "rowspan":
					return new HtmlRowspanAttribute(value, owner);
				case "size":
					return new HtmlSizeAttribute(value, owner);
				case "src":
					return new HtmlSrcAttribute(value, owner);
				case "style":
					return new HtmlStyleAttribute(value, owner);
				case "width":
					return new HtmlWidthAttribute(value, owner);
			}
			return null;
		}

		private void add(HtmlTagAttribute attr)
		{
			if (attr != null)
			{
				attributes.add(attr);
			}
		}

		/// <summary>
		/// Case-insensitive; the first attribute of that name wins.
		/// </summary>
		public virtual HtmlTagAttribute getAttribute(string name)
		{
			for (int i = 0; i < attributes.size(); i++)
			{
				HtmlTagAttribute attr = (HtmlTagAttribute)attributes.get(i);
				if (java.lang.String.instancehelper_equalsIgnoreCase(attr.getName(), name))
				{
					return attr;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds an attribute that belongs to another tag (as a table's bgcolor copied to its
		/// cells); the attribute keeps its own parent tag.
		/// </summary>
		public virtual void cheatAddAttribute(HtmlTagAttribute attr)
		{
			add(attr);
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected HtmlTagAttributeCollection(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
