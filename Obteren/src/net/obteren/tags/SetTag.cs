using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.tags
{
	/// <summary>
	/// Self-contained tag that sets the variable named by its var attribute to the value of its select: &lt;wr:set var='x' select='...'/&gt;.
	/// </summary>
	[Serializable]
	public class SetTag : BaseTag
	{
		/// <exception cref="TagException">NOT_SELF_CONTAINED when the tag has a body, unless errors are ignored</exception>
		public SetTag(java.util.Map map, bool selfContained, bool ignoreErrors)
			: base(map, BaseTag.SET, 0)
		{
			if (!selfContained && !ignoreErrors)
				throw new TagException(TagException.NOT_SELF_CONTAINED, this);
		}

		public SetTag(SetTag src)
			: base(src)
		{
		}

		public virtual SetTag duplicate(int copyProps, int copyBody)
		{
			return new SetTag(this);
		}

		public override string tagNodeName()
		{
			return "Set";
		}

		protected internal override string toText(bool obfuscatePasswords)
		{
			return toTagText("<wr:set", BaseTag.SET, true, obfuscatePasswords);
		}

		public override string toDisplay(int type)
		{
			return toDisplay(type, "[set]");
		}

		public override int getXmlType()
		{
			return BaseTag.SET;
		}

		public override string toString()
		{
			return "<wr:set ... />";
		}

		[HideFromJava]
		protected SetTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
