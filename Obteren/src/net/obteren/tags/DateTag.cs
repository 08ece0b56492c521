/*
 * Models a date output tag, an OutTag subclass that writes "<wr:date" with the DATE type code and
 * shows "[date]" as its display text. Every copy is made by the copy constructor, which duplicate
 * and both bridge methods reach.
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
	public class DateTag : OutTag
	{
		[SpecialName, MethodImpl(MethodImplOptions.NoInlining)]
		public static new void ClassInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
	   {
		159,
		161,
		105
	   })]
		internal DateTag(DateTag a)
			: base(a)
		{
		}

		/// <summary>
		/// copyProps and copyBody are not read, so every call returns a full copy made by the copy
		/// constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(31)]
		public virtual DateTag duplicate(int copyProps, int copyBody)
		{
			return new DateTag(this);
		}

		public override string tagNodeName()
		{
			return "Date";
		}

		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[] {"net.obteren.tags.TagException"}), LineNumberTable(39)]
		protected internal override string toText(bool obfuscatePasswords)
		{
			// The third toTagText argument is true here, as it is in DocumentTag and ElseTag. The
			// column-expand and drill-down tags pass false.
			return this.toTagText("<wr:date", BaseTag.DATE, true, obfuscatePasswords);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(43)]
		public override string toDisplay(int type)
		{
			return this.toDisplay(type, "[date]");
		}

		public override int getXmlType()
		{
			return BaseTag.DATE;
		}

		/// <summary>
		/// Returns a fixed placeholder, so attribute values never appear in this form.
		/// </summary>
		public override string toString()
		{
			return "<wr:date ... />";
		}

		/// <summary>
		/// Returns the same copy as duplicate, typed as OutTag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Modifiers(Modifiers.Public | Modifiers.Volatile | Modifiers.Synthetic), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(16)]
		public virtual OutTag duplicateOutTag(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}

		[EditorBrowsable(EditorBrowsableState.Never), Modifiers(Modifiers.Public | Modifiers.Volatile | Modifiers.Synthetic), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(16)]
		public virtual net.obteren.document.element.Element duplicateElement(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}

		/// <summary>
		/// Runs OutTag's static setup before this class is used.
		/// </summary>
		[HideFromJava()]
		static DateTag()
		{
			OutTag.ClassInit();
		}

		/// <summary>
		/// Deserialization constructor; all state is restored through OutTag.
		/// </summary>
		[HideFromJava()]
		protected DateTag(SerializationInfo a, StreamingContext b)
			: base(a, b)
		{
		}
	}
}
