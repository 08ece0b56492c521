using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.tags
{
	/// <summary>
	/// Self-contained tag that runs its select as a query and keeps the result under its var attribute for later selects: &lt;wr:query var='x' select='...'/&gt;.
	/// </summary>
	[Serializable]
	public class QueryTag : BaseTag
	{
		/// <exception cref="TagException">NOT_SELF_CONTAINED when the tag has a body, unless errors are ignored</exception>
		public QueryTag(java.util.Map map, bool selfContained, bool ignoreErrors)
			: base(map, BaseTag.QUERY, 0)
		{
			if (!selfContained && !ignoreErrors)
				throw new TagException(TagException.NOT_SELF_CONTAINED, this);
		}

		public QueryTag(QueryTag src)
			: base(src)
		{
		}

		public virtual QueryTag duplicate(int copyProps, int copyBody)
		{
			return new QueryTag(this);
		}

		public override string tagNodeName()
		{
			return "Query";
		}

		protected internal override string toText(bool obfuscatePasswords)
		{
			return toTagText("<wr:query", BaseTag.QUERY, true, obfuscatePasswords);
		}

		public override string toDisplay(int type)
		{
			return toDisplay(type, "[query]");
		}

		public override int getXmlType()
		{
			return BaseTag.QUERY;
		}

		public override string toString()
		{
			return "<wr:query ... />";
		}

		[HideFromJava]
		protected QueryTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
