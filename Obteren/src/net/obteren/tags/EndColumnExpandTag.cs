/*
 * Closes a column-expand loop. It is an EndForEachTag subclass that writes "</wr:columnExpand"
 * with the END_COLUMNEXPAND code, displays ":columnExpand]" and prints its level in toString. It
 * can be built as a plain copy or as a copy given a new nesting level. getMode always returns -1.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;
using java.io;
using java.lang;
namespace net.obteren.tags
{
	[Serializable]
	public class EndColumnExpandTag : EndForEachTag
	{
		[SpecialName, MethodImpl(MethodImplOptions.NoInlining)]
		public static new void ClassInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
	   {
		159,
		171,
		105
	   })]
		internal EndColumnExpandTag(EndColumnExpandTag a)
			: base(a)
		{
		}

		/// <summary>
		/// Both flags are ignored. The plain copy constructor is used, so the copy keeps the
		/// source's level.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(33)]
		public virtual EndColumnExpandTag duplicate(int copyProps, int copyBody)
		{
			return new EndColumnExpandTag(this);
		}

		/// <summary>
		/// Copies src but passes level on to EndForEachTag, so the copy gets the new nesting depth
		/// instead of the source's.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
	   {
		159,
		167,
		106
	   })]
		public EndColumnExpandTag(EndColumnExpandTag src, int level)
			: base(src, level)
		{
		}

		public override string tagNodeName()
		{
			return "End Column";
		}

		/// <summary>
		/// Replaces EndForEachTag's mode with a fixed -1.
		/// </summary>
		public override int getMode()
		{
			return -1;
		}

		[Throws(new string[] {"net.obteren.tags.TagException"}), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(45)]
		protected internal override string toText(bool obfuscatePasswords)
		{
			return this.toTagText("</wr:columnExpand", BaseTag.END_COLUMNEXPAND, false, obfuscatePasswords);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(49)]
		public override string toDisplay(int type)
		{
			// The display text ":columnExpand]" matches the "[columnExpand:" label that
			// ColumnExpandTag shows.
			return this.toDisplay(type, ":columnExpand]");
		}

		public override int getXmlType()
		{
			return BaseTag.END_COLUMNEXPAND;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(57)]
		public override string toString()
		{
			// The level is printed, so level 1 gives "</wr:columnExpand[1]>".
			return new StringBuilder().append("</wr:columnExpand[").append(this.level).append("]>").toString();
		}

		/// <summary>
		/// Returns the same copy as duplicate, typed as EndForEachTag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Modifiers(Modifiers.Public | Modifiers.Volatile | Modifiers.Synthetic), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(19)]
		public virtual EndForEachTag duplicateEndForEachTag(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}

		[EditorBrowsable(EditorBrowsableState.Never), Modifiers(Modifiers.Public | Modifiers.Volatile | Modifiers.Synthetic), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(19)]
		public virtual net.obteren.document.element.Element duplicateElement(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}

		[HideFromJava()]
		static EndColumnExpandTag()
		{
			EndForEachTag.ClassInit();
		}

		[HideFromJava()]
		protected EndColumnExpandTag(SerializationInfo a, StreamingContext b)
			: base(a, b)
		{
		}
	}
}
