using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.tags
{
	/// <summary>
	/// Opening tag of a row expansion: a for-each loop that adds a table row for each row of its select, up to &lt;/wr:rowExpand&gt; (the copy form of the tag; the factory reads the tag as a ForEachTag with order='row').
	/// </summary>
	[Serializable]
	public class RowExpandTag : ForEachTag
	{
		public RowExpandTag(RowExpandTag src)
			: base(src)
		{
		}

		public new virtual RowExpandTag duplicate(int copyProps, int copyBody)
		{
			return new RowExpandTag(this);
		}

		public override string tagNodeName()
		{
			return "Row Expand";
		}

		protected internal override string toText(bool obfuscatePasswords)
		{
			return toTagText("<wr:rowExpand", BaseTag.ROWEXPAND, false, obfuscatePasswords);
		}

		public override string toDisplay(int type)
		{
			return toDisplay(type, "[rowExpand:");
		}

		public override int getXmlType()
		{
			return BaseTag.ROWEXPAND;
		}

		public override string toString()
		{
			return new java.lang.StringBuilder().append("<wr:rowExpand[").append(level).append("]>").toString();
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
			return false;
		}

		public override bool isBlock()
		{
			return false;
		}

		[HideFromJava]
		protected RowExpandTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
