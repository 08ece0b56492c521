using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.tags
{
	/// <summary>
	/// Self-contained output tag that writes a number (an out tag of type NUMBER; the copy form of the tag, the factory reads the tag as an OutTag):
	/// &lt;wr:number select='...'/&gt;.
	/// </summary>
	[Serializable]
	public class NumberTag : OutTag
	{
		public NumberTag(NumberTag src)
			: base(src)
		{
		}

		public new virtual NumberTag duplicate(int copyProps, int copyBody)
		{
			return new NumberTag(this);
		}

		public override string tagNodeName()
		{
			return "Number";
		}

		protected internal override string toText(bool obfuscatePasswords)
		{
			return toTagText("<wr:number", BaseTag.NUMBER, true, obfuscatePasswords);
		}

		public override string toDisplay(int type)
		{
			return toDisplay(type, "[number]");
		}

		public override int getXmlType()
		{
			return BaseTag.NUMBER;
		}

		public override string toString()
		{
			return "<wr:number ... />";
		}

		[HideFromJava]
		protected NumberTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
