using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.tags
{
	/// <summary>
	/// Self-contained output tag that writes its value as text (an out tag of type TXT; the copy form of the tag, the factory reads the tag as an OutTag):
	/// &lt;wr:text select='...'/&gt;.
	/// </summary>
	[Serializable]
	public class TextTag : OutTag
	{
		public TextTag(TextTag src)
			: base(src)
		{
		}

		public new virtual TextTag duplicate(int copyProps, int copyBody)
		{
			return new TextTag(this);
		}

		public override string tagNodeName()
		{
			return "Text";
		}

		protected internal override string toText(bool obfuscatePasswords)
		{
			return toTagText("<wr:text", BaseTag.TEXT, true, obfuscatePasswords);
		}

		public override string toDisplay(int type)
		{
			return toDisplay(type, "[text]");
		}

		public override int getXmlType()
		{
			return BaseTag.TEXT;
		}

		public override string toString()
		{
			return "<wr:text ... />";
		}

		[HideFromJava]
		protected TextTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
