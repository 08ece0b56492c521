/*
 * Models a forEach template tag. The constructor takes the parsed attribute map, turns any sort
 * attribute into an order-by clause on the node, and rejects a self-contained tag unless errors
 * are ignored. The other methods each read one attribute to answer a layout question (restart, row
 * or column order, block, formula expansion, step). The tag renders itself as text or a display
 * string through BaseTag helpers.
 */
using System;
using System.Runtime.CompilerServices;

using net.obteren.xmlreport;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.tags
{
	[Serializable]
	public partial class ForEachTag : BaseTag
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ForEachTag(java.util.Map map, bool selfContained, int nestLevel, bool ignoreErrors) : base(map, BaseTag.FOREACH, nestLevel)
		{
			// Semicolons in the sort value become commas before it is appended, so sort
			// "name;date" on node "rows" gives "rows order by name,date". The sort attribute is
			// then removed from attributes.
			if (map.containsKey("sort"))
			{
				string sort = ((string)map.get("sort")).Replace(';', ',');
				setNode(getNode() + " order by " + sort);
				attributes.remove("sort");
			}
			// The check runs after the sort handling, so TagException receives a tag whose node is
			// already built.
			if (selfContained && !ignoreErrors)
			{
				int type = 11;
				throw new TagException(type, this);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isRestartLists()
		{
			// Only the exact string "true" counts, so an attribute that is present with any other
			// value gives false.
			var result = (containsAttribute(PROP_RESTART) && "true".Equals(this.getAttribute(PROP_RESTART)));
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isColumnOrder()
		{
			return POS_COLUMN.Equals(this.getAttribute(PROP_ORDER));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isBlock()
		{
			return "true".Equals(this.getAttribute(PROP_BLOCK));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isLegacy()
		{
			// A tag with no order attribute counts as legacy. Because isRowOrder is only the
			// negation of isColumnOrder, such a tag also counts as row order.
			return (!containsAttribute(PROP_ORDER) || "legacy".Equals(this.getAttribute(PROP_ORDER)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isRowOrder()
		{
			return (!isColumnOrder());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ForEachTag(ForEachTag src) : base(src)
		{
		}

		/// <summary>
		/// Neither argument is read. The result is always a new tag built by the copy constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ForEachTag duplicate(int copyProps, int copyBody)
		{
			ForEachTag result = new ForEachTag(this);
			return result;
		}

		public override string tagNodeName()
		{
			return "ForEach";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string toText(bool obfuscatePasswords)
		{
			bool impl = obfuscatePasswords;
			string result = toTagText("<wr:forEach", BaseTag.FOREACH, false, impl);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toDisplay(int type)
		{
			return toDisplay(type, "[forEach:");
		}

		public override int getXmlType()
		{
			return BaseTag.FOREACH;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return "<wr:forEach[" + level + "]>";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isFormulaExpansionRow()
		{
			// Row expansion is the default, so a missing attribute or the value "row" gives true.
			var result = (!containsAttribute(FORMULA_EXPANSION) || "row".Equals(this.getAttribute(FORMULA_EXPANSION)));
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isFormulaExpansionBlock()
		{
			return PROP_BLOCK.Equals(this.getAttribute(FORMULA_EXPANSION));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool containsIrregularStep()
		{
			// An empty step gives false. Otherwise the text is parsed as an int, so "3" gives
			// true, "1" gives false, and text that is not a number makes int.Parse throw
			// FormatException.
			string step = this.getAttribute(PROP_STEP);
			return step.Length > 0 && int.Parse(step) > 1;
		}

		public static bool isForEachTag(int xmlTagType)
		{

			// Matches four tag kinds, not only forEach: repeat, row expansion and column expansion
			// also count.
			bool result = (xmlTagType == BaseTag.FOREACH || xmlTagType == BaseTag.REPEAT || xmlTagType == BaseTag.ROWEXPAND || xmlTagType == BaseTag.COLUMNEXPAND);
			
			return result;
		}

		public const string FORMULA_EXPANSION = "formula-expansion";

		public static int[] FOREACH_TAG_TYPES;

		static ForEachTag()
		{

			FOREACH_TAG_TYPES = new int[]{6, 27, 29, 31};
		}

		[HideFromJava]
		protected ForEachTag(SerializationInfo info, StreamingContext context)
		  : base(info, context)
		{
		}
	}
}
