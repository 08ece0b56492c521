/*
 * Represents the closing drill-down tag, which must not be self-contained. It stores its nesting
 * level in level after construction, writes "</wr:drillDown" with the END_DRILL_DOWN code and
 * shows ":drillDown]" as its display text. A second constructor copies a tag and sets a new level.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
namespace net.obteren.tags
{
	[Serializable]
	public class EndDrillDownTag : BaseTag
	{
		[SpecialName, MethodImpl(MethodImplOptions.NoInlining)]
		public static new void ClassInit()
		{
		}

		/// <summary>
		/// BaseTag receives 0, and level is then set to nestLevel. A self-contained tag throws
		/// NOT_SELF_CONTAINED. ignoreErrors is not read here, so setting it does not stop the
		/// exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[] {"net.obteren.tags.TagException"}), LineNumberTable(new byte[]
	   {
		159,
		133,
		130,
		108,
		103,
		99,
		110
	   })]
		public EndDrillDownTag(Map map, bool selfContained, int nestLevel, bool ignoreErrors)
			: base(map, BaseTag.END_DRILL_DOWN, 0)
		{
			this.level = nestLevel;
			if (selfContained)
			{
				throw new TagException(TagException.NOT_SELF_CONTAINED, this);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
	   {
		2,
		105
	   })]
		internal EndDrillDownTag(EndDrillDownTag a)
			: base(a)
		{
		}

		/// <summary>
		/// Both flags are ignored; the copy keeps the source's level.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(64)]
		public virtual EndDrillDownTag duplicate(int copyProps, int copyBody)
		{
			return new EndDrillDownTag(this);
		}

		/// <summary>
		/// Copies src through BaseTag, calls TRAP.trap, then replaces level with the given value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
	   {
		159,
		187,
		105,
		101,
		103
	   })]
		public EndDrillDownTag(EndDrillDownTag src, int level)
			: base(src)
		{
			net.obteren.env.TRAP.trap();
			this.level = level;
		}

		public override string tagNodeName()
		{
			return "end-drillDown";
		}

		/// <summary>
		/// Returns a fixed -1; this class declares it as a new virtual method, not an override.
		/// </summary>
		public virtual int getMode()
		{
			return -1;
		}

		[LineNumberTable(90), Throws(new string[] {"net.obteren.tags.TagException"}), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string toText(bool obfuscatePasswords)
		{
			// Writes type code 25, the same value getXmlType returns.
			return this.toTagText("</wr:drillDown", BaseTag.END_DRILL_DOWN, false, obfuscatePasswords);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(100)]
		public override string toDisplay(int type)
		{
			return this.toDisplay(type, ":drillDown]");
		}

		public override int getXmlType()
		{
			return BaseTag.END_DRILL_DOWN;
		}

		/// <summary>
		/// Returns fixed closing text without the level, unlike EndColumnExpandTag's toString.
		/// </summary>
		public override string toString()
		{
			return "</wr:drillDown>";
		}

		/// <summary>
		/// Returns the same copy as duplicate, typed as Element.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Modifiers(Modifiers.Public | Modifiers.Volatile | Modifiers.Synthetic), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(25)]
		public virtual net.obteren.document.element.Element duplicateElement(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}

		[HideFromJava()]
		static EndDrillDownTag()
		{
			BaseTag.ClassInit();
		}

		[HideFromJava()]
		protected EndDrillDownTag(SerializationInfo a, StreamingContext b)
			: base(a, b)
		{
		}
	}
}
