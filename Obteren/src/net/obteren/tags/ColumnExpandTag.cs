/*
 * Represents the opening column-expand tag of a loop block. It is a ForEachTag whose members
 * return fixed values: it reports column order, not row order, not legacy and not a block. It
 * renders as "<wr:columnExpand" text or as a "[columnExpand:" display label. Every copy is built
 * by the copy constructor, which duplicate and both bridge methods reach.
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
	public class ColumnExpandTag : ForEachTag
	{
		[SpecialName, MethodImpl(MethodImplOptions.NoInlining)]
		public static new void ClassInit()
		{
		}

		/// <summary>
		/// Copy constructor; all copied state is handled by ForEachTag.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
	   {
		159,
		167,
		105
	   })]
		public ColumnExpandTag(ColumnExpandTag src)
			: base(src)
		{
		}

		/// <summary>
		/// Neither flag is read, so duplicate(0, 0) and duplicate(1, 1) both return a full copy
		/// made by the copy constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(43)]
		public virtual ColumnExpandTag duplicate(int copyProps, int copyBody)
		{
			return new ColumnExpandTag(this);
		}

		public override string tagNodeName()
		{
			return "Column Expand";
		}

		[Throws(new string[] {"net.obteren.tags.TagException"}), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(51)]
		protected internal override string toText(bool obfuscatePasswords)
		{
			// The type code written is COLUMNEXPAND, the same constant getXmlType returns, so the
			// text form and the reported type agree.
			return this.toTagText("<wr:columnExpand", BaseTag.COLUMNEXPAND, false, obfuscatePasswords);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(55)]
		public override string toDisplay(int type)
		{
			return this.toDisplay(type, "[columnExpand:");
		}

		public override int getXmlType()
		{
			return BaseTag.COLUMNEXPAND;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(63)]
		public override string toString()
		{
			// The nesting level is included, so a tag at level 2 prints "<wr:columnExpand[2]>".
			return new StringBuilder().append("<wr:columnExpand[").append(this.level).append("]>").toString();
		}

		/// <summary>
		/// Column order is reported as true while isRowOrder returns false, so a caller testing
		/// either flag gets the same answer.
		/// </summary>
		public override bool isColumnOrder()
		{
			return true;
		}

		public override bool isRowOrder()
		{
			return false;
		}

		public override bool isLegacy()
		{
			return false;
		}

		public override bool isBlock()
		{
			return false;
		}

		/// <summary>
		/// Returns the same copy as duplicate, typed as ForEachTag for callers that hold the base
		/// type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), EditorBrowsable(EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Public | Modifiers.Volatile | Modifiers.Synthetic), LineNumberTable(19)]
		public virtual ForEachTag duplicateForEachTag(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}

		[MethodImpl(MethodImplOptions.NoInlining), EditorBrowsable(EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Public | Modifiers.Volatile | Modifiers.Synthetic), LineNumberTable(19)]
		public virtual net.obteren.document.element.Element duplicateElement(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}

		/// <summary>
		/// Calling ForEachTag.ClassInit makes the base class's static initialization run before
		/// this class is used.
		/// </summary>
		[HideFromJava()]
		static ColumnExpandTag()
		{
			ForEachTag.ClassInit();
		}

		[HideFromJava()]
		protected ColumnExpandTag(SerializationInfo a, StreamingContext b)
			: base(a, b)
		{
		}
	}
}
