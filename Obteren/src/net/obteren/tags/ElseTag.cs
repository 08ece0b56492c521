/*
 * Represents the self-closing else tag. The constructor insists on the self-contained form, and
 * output is "<wr:else" text or "[else]" display text. The nesting level is stored in level after
 * construction, and toString prints it. getMode returns -1, and copies go through the copy
 * constructor.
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
	public class ElseTag : BaseTag
	{
		[SpecialName, MethodImpl(MethodImplOptions.NoInlining)]
		public static new void ClassInit()
		{
		}

		/// <summary>
		/// BaseTag receives 0 as its nesting level, and level is then overwritten with nestLevel. A
		/// tag that is not self-contained throws NOT_SELF_CONTAINED unless ignoreErrors is set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
	   {
		159,
		133,
		69,
		107,
		135,
		102,
		110
	   }), Throws(new string[] {"net.obteren.tags.TagException"})]
		public ElseTag(Map map, bool selfContained, int nestLevel, bool ignoreErrors)
			: base(map, BaseTag.ELSE, 0)
		{
			this.level = nestLevel;
			if (!selfContained)
			{
				if (!ignoreErrors)
				{
					throw new TagException(TagException.NOT_SELF_CONTAINED, this);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
	   {
		159,
		187,
		105
	   })]
		internal ElseTag(ElseTag a)
			: base(a)
		{
		}

		/// <summary>
		/// Both flags are ignored; every call returns a copy made by the copy constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(57)]
		public virtual ElseTag duplicate(int copyProps, int copyBody)
		{
			return new ElseTag(this);
		}

		/// <summary>
		/// Returns a fixed -1 and reads no field.
		/// </summary>
		public virtual int getMode()
		{
			return -1;
		}

		public override string tagNodeName()
		{
			return "Else";
		}

		[LineNumberTable(83), Throws(new string[] {"net.obteren.tags.TagException"}), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string toText(bool obfuscatePasswords)
		{
			// The flag passed to toTagText is true, whereas the drill-down and column-expand tags
			// pass false.
			return this.toTagText("<wr:else", BaseTag.ELSE, true, obfuscatePasswords);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(94)]
		public override string toDisplay(int type)
		{
			return this.toDisplay(type, "[else]");
		}

		public override int getXmlType()
		{
			return BaseTag.ELSE;
		}

		/// <summary>
		/// The stored level is printed, so a tag at level 3 gives "&lt;wr:else 3/&gt;".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(113)]
		public override string toString()
		{
			return new StringBuilder().append("<wr:else ").append(this.level).append("/>").toString();
		}

		/// <summary>
		/// Returns the same copy as duplicate, typed as Element.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Modifiers(Modifiers.Public | Modifiers.Volatile | Modifiers.Synthetic), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(23)]
		public virtual net.obteren.document.element.Element duplicateElement(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}

		[HideFromJava()]
		static ElseTag()
		{
			BaseTag.ClassInit();
		}

		[HideFromJava()]
		protected ElseTag(SerializationInfo a, StreamingContext b)
			: base(a, b)
		{
		}
	}
}
