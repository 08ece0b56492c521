/*
 * Represents a document output tag whose XML type depends on its reference attribute. getXmlType
 * chooses the direct or indirect type code. toText writes "<wr:document" with that same code, so
 * changing the attribute changes the type that is written. The other members give fixed display
 * text, and copies are made through the copy constructor.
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
	public class DocumentTag : OutTag
	{
		[SpecialName, MethodImpl(MethodImplOptions.NoInlining)]
		public static new void ClassInit()
		{
		}

		/// <summary>
		/// A tag with no PROP_REFERENCE attribute, or one whose value equals DIRECT, is treated as
		/// direct. Any other value gives DOCUMENT_INDIRECT.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
	   {
		3,
		127,
		5,
		131
	   })]
		public override int getXmlType()
		{
			if (!this.containsAttribute(BaseTag.PROP_REFERENCE) || java.lang.String.instancehelper_equals(this.getAttribute(BaseTag.PROP_REFERENCE), DIRECT))
				return BaseTag.DOCUMENT_DIRECT;
			return BaseTag.DOCUMENT_INDIRECT;
		}

		/// <summary>
		/// Passes the attribute map and both flags straight to OutTag; this class adds no checks of
		/// its own.
		/// </summary>
		public DocumentTag(java.util.Map map, bool selfContained, bool ignoreErrors)
			: base(map, selfContained, ignoreErrors)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
	   {
		159,
		165,
		105
	   })]
		internal DocumentTag(DocumentTag a)
			: base(a)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(36)]
		public virtual DocumentTag duplicate(int copyProps, int copyBody)
		{
			// Both flags are ignored; the result is always a copy made by the copy constructor.
			return new DocumentTag(this);
		}

		public override string tagNodeName()
		{
			return "Document";
		}

		[Throws(new string[] {"net.obteren.tags.TagException"}), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(44)]
		protected internal override string toText(bool obfuscatePasswords)
		{
			// Calls getXmlType instead of using a constant, so the written type code follows the
			// current PROP_REFERENCE value.
			return this.toTagText("<wr:document", this.getXmlType(), true, obfuscatePasswords);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(48)]
		public override string toDisplay(int type)
		{
			return this.toDisplay(type, "[document]");
		}

		/// <summary>
		/// Returns fixed placeholder text whether the tag is direct or indirect.
		/// </summary>
		public override string toString()
		{
			return "<wr:document ... />";
		}

		/// <summary>
		/// Returns the same copy as duplicate, typed as OutTag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Modifiers(Modifiers.Public | Modifiers.Volatile | Modifiers.Synthetic), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(18)]
		public virtual OutTag duplicateOutTag(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}

		[EditorBrowsable(EditorBrowsableState.Never), Modifiers(Modifiers.Public | Modifiers.Volatile | Modifiers.Synthetic), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(18)]
		public virtual net.obteren.document.element.Element duplicateElement(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}

		/// <summary>
		/// Runs OutTag's static setup before this class is used.
		/// </summary>
		[HideFromJava()]
		static DocumentTag()
		{
			OutTag.ClassInit();
		}

		[HideFromJava()]
		protected DocumentTag(SerializationInfo a, StreamingContext b)
			: base(a, b)
		{
		}
	}
}
