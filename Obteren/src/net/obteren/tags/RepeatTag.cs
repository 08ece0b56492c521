using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.tags
{
	/// <summary>
	/// Opening tag of a repeat block: a for-each loop over its select that repeats the whole block between it and &lt;/wr:repeat&gt; for each row (the copy form of the tag; the factory reads the tag as a legacy ForEachTag).
	/// </summary>
	[Serializable]
	public class RepeatTag : ForEachTag
	{
		public RepeatTag(RepeatTag src)
			: base(src)
		{
		}

		public new virtual RepeatTag duplicate(int copyProps, int copyBody)
		{
			return new RepeatTag(this);
		}

		public override string tagNodeName()
		{
			return "Repeat";
		}

		protected internal override string toText(bool obfuscatePasswords)
		{
			return toTagText("<wr:repeat", BaseTag.REPEAT, false, obfuscatePasswords);
		}

		public override string toDisplay(int type)
		{
			return toDisplay(type, "[repeat:");
		}

		public override int getXmlType()
		{
			return BaseTag.REPEAT;
		}

		public override string toString()
		{
			return new java.lang.StringBuilder().append("<wr:repeat[").append(level).append("]>").toString();
		}

		public override bool isColumnOrder()
		{
			return false;
		}

		public override bool isRowOrder()
		{
			return true;
		}

		public override bool isLegacy()
		{
			return true;
		}

		public override bool isBlock()
		{
			return false;
		}

		[HideFromJava]
		protected RepeatTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
