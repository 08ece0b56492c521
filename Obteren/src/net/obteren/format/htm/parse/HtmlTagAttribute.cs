/*
 * Keeps one tag attribute: its name, its value with trimmed whitespace and outer quotation marks
 * removed, and the tag it belongs to. Both directions of .NET serialization are handed to the IKVM
 * serialization helpers, so the fields are written and read the Java way.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;

namespace net.obteren.format.htm.parse
{
	/// <summary>
	/// One name="value" attribute of a tag of the HTML tokenizer. The value is kept as written in
	/// the HTML, without the quotation marks around it.
	/// </summary>
	[Serializable]
	[SourceFile("HtmlTokenizer.java")]
	[Implements(new string[] { "java.io.Serializable" })]
	internal abstract class HtmlTagAttribute : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		private string name;

		private string value;

		private ParseModelHtmlTag parentTag;

		/// <summary>
		/// Quotation marks (single or double) on the ends of value are removed.
		/// </summary>
		protected internal HtmlTagAttribute(string name, string value, ParseModelHtmlTag parentTag)
		{
			this.name = name;
			this.value = stripQuotes(value);
			this.parentTag = parentTag;
		}

		// Null passes through unchanged. Each end loses one quotation mark on its own, so the two
		// marks need not match. For example, `  "red"  ` trims to `"red"`, then becomes `red"`,
		// then `red`. A lone `"` becomes an empty string.
		private static string stripQuotes(string value)
		{
			if (value == null)
			{
				return null;
			}
			value = java.lang.String.instancehelper_trim(value);
			int len = java.lang.String.instancehelper_length(value);
			if (len > 0 && (java.lang.String.instancehelper_charAt(value, 0) == '"' || java.lang.String.instancehelper_charAt(value, 0) == '\''))
			{
				value = java.lang.String.instancehelper_substring(value, 1);
				// Keeps len equal to the shortened string, so the end check reads its last
				// character.
				len--;
			}
			if (len > 0 && (java.lang.String.instancehelper_charAt(value, len - 1) == '"' || java.lang.String.instancehelper_charAt(value, len - 1) == '\''))
			{
				value = java.lang.String.instancehelper_substring(value, 0, len - 1);
			}
			return value;
		}

		public virtual string getName()
		{
			return name;
		}

		public override string toString()
		{
			return new java.lang.StringBuilder().append(name).append("=\"").append(value).append("\"").toString();
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		// Routes the interface call to the virtual method, so subclasses can override it.
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected HtmlTagAttribute(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
