/*
 * Models an if template tag built from a parsed attribute map, and rejects a self-contained tag
 * unless errors are ignored. It answers which order mode and which row-deletion setting its
 * attributes select, and renders itself through the BaseTag text and display helpers.
 */
using System;
using System.Runtime.CompilerServices;

using net.obteren.xmlreport;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.tags
{
	[Serializable]
	public class IfTag : BaseTag
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isOrderRow()
		{
			// isOrderRow, isOrderBlock and isOrderContent all test the same order attribute. Only
			// isOrderContent also treats a missing or empty value as a match.
			string order = this.getAttribute(PROP_ORDER);
			return "row".Equals(order);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isOrderBlock()
		{
			string order = this.getAttribute(PROP_ORDER);
			return "block".Equals(order);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IfTag(java.util.Map map, bool selfContained, int nestLevel, bool ignoreErrors) : base(map, BaseTag.IF, nestLevel)
		{
			if (selfContained && !ignoreErrors)
			{
				int type = 11;
				throw new TagException(type, this);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal IfTag(IfTag src) : base(src)
		{
		}

		/// <summary>
		/// The two arguments are not read. A tag built by the copy constructor is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IfTag duplicate(int copyProps, int copyBody)
		{
			IfTag result = new IfTag(this);
			return result;
		}

		public override string tagNodeName()
		{
			return "If";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string toText(bool obfuscatePasswords)
		{
			bool impl = obfuscatePasswords;
			string result = toTagText("<wr:if", BaseTag.IF, false, impl);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toDisplay(int type)
		{
			return toDisplay(type, "[if:");
		}

		public override int getXmlType()
		{
			return BaseTag.IF;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return "<wr:if[" + level + "]>";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isDeleteRow()
		{
			string delRow = this.getAttribute(PROP_DELETE_ROW);
			// An empty value counts as true, as do "true", "1", "on" and "yes". Any other value,
			// such as "false" or "0", gives false.
			return ("".Equals(delRow) || "true".Equals(delRow) || "1".Equals(delRow) || "on".Equals(delRow) || "yes".Equals(delRow));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isOrderContent()
		{
			string order = this.getAttribute(PROP_ORDER);
			return (null == order || string.IsNullOrEmpty(order) || "content".Equals(order));
		}

		[HideFromJava]
		protected IfTag(SerializationInfo info, StreamingContext context)
		  : base(info, context)
		{
		}
	}
}
