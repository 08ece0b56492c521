using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.tags
{
	/// <summary>
	/// Opening tag of a switch block: its select gives the value the case tags inside it are
	/// matched against, up to the closing &lt;/wr:switch&gt;.
	/// </summary>
	[Serializable]
	public class SwitchTag : BaseTag
	{
		/// <exception cref="TagException">SELF_CONTAINED when the tag has no body, unless errors are ignored</exception>
		public SwitchTag(java.util.Map map, bool selfContained, int nestLevel, bool ignoreErrors)
			: base(map, BaseTag.SWITCH, nestLevel)
		{
			if (selfContained && !ignoreErrors)
				throw new TagException(TagException.SELF_CONTAINED, this);
		}

		public SwitchTag(SwitchTag src)
			: base(src)
		{
		}

		public virtual SwitchTag duplicate(int copyProps, int copyBody)
		{
			return new SwitchTag(this);
		}

		public override string tagNodeName()
		{
			return "Switch";
		}

		protected internal override string toText(bool obfuscatePasswords)
		{
			return toTagText("<wr:switch", BaseTag.SWITCH, false, obfuscatePasswords);
		}

		public override string toDisplay(int type)
		{
			return toDisplay(type, "[switch:");
		}

		public override int getXmlType()
		{
			return BaseTag.SWITCH;
		}

		public override string toString()
		{
			return new java.lang.StringBuilder().append("<wr:switch[").append(level).append("]>").toString();
		}

		[HideFromJava]
		protected SwitchTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
