/*
 * A footnote reference display element that carries a footnote id and a customMarkFollow flag. Its
 * text comes from the footnote that the document header finds for the id, through that footnote's
 * marker. Equality and hashing both use the flag value and the id, so two references are equal
 * exactly when they share runtime type, id and flag value.
 */
namespace net.obteren.document.element.word
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using net.obteren.document.atweb;
	[Serializable]
	public partial class ElementFootnoteReference : ElementDisplay
	{
		/// <summary>
		/// Each constructor here except the serialization one sets this to a non-null property, so
		/// getCustomMarkFollow returns an object on instances built through them.
		/// </summary>
		internal global::net.obteren.document.BoolProperty customMarkFollow;
		internal int id;

		public virtual int getId()
		{
			return id;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 185, 233, 46, 235, 83, 115, 108 })]
		public ElementFootnoteReference(ElementFootnoteReference src, int copyBody)  : base(src)
		{
			customMarkFollow = new BoolProperty();
			// A fresh property receives the source's value through assign, so the copy holds its
			// own property object.
			customMarkFollow.assign(src.customMarkFollow, 47);
			id = src.id;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(57)]
		public virtual ElementFootnoteReference duplicate(int copyProps, int copyBody)
		{
			return new ElementFootnoteReference(this, copyBody);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 175, 232, 56, 235, 73, 103 })]
		public ElementFootnoteReference(int refId)
		{
			customMarkFollow = new BoolProperty();
			id = refId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 15, 114 })]
		public override string getText()
		{
			ElementFootnote footnote = findDocHeader().getFootnote(id);
			return footnote.getMarker();
		}

		public virtual BoolProperty getCustomMarkFollow()
		{
			return customMarkFollow;
		}

		public virtual void setId(int id)
		{
			this.id = id;
		}

		public override string queryableName()
		{
			return "footnotereference";
		}

		public override int getType()
		{
			return TYPE_FOOTNOTE_REFERENCE;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 62, 102, 147, 135, 122, 144 })]
		public override bool equals(object o)
		{
			if (this == o)
				return true;
			// Comparing GetType instead of using is means a subclass instance never equals a base
			// instance, even with the same values.
			if (o == null || this.GetType() != (object)o.GetType())
				return false;
			ElementFootnoteReference eElementFootnoteRef = (ElementFootnoteReference)o;
			if (customMarkFollow.getValue() != eElementFootnoteRef.customMarkFollow.getValue())
				return false;
			if (id != eElementFootnoteRef.id)
				return false;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(124)]
		public override int hashCode()
		{
			// Example: id 5 with the flag set hashes to 31 + 5 = 36, and with it clear to 5. Equal
			// objects share both inputs, so they share the hash.
			return (customMarkFollow.getValue() ? 31 : 0) + id;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 78, 233, 159, 153, 235, 160, 104, 116, 121 })]
		public ElementFootnoteReference(ElementFootnoteReferenceFields fields)  : base(fields)
		{
			customMarkFollow = new BoolProperty();
			// Starts from a default property and replaces it only when the fields object supplies
			// one; an absent id leaves 0.
			if (fields.customMarkFollow != null)
				customMarkFollow = fields.customMarkFollow;
			if (fields.id != null)
				id = fields.id.intValue();
		}

		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ElementFootnoteReference(SerializationInfo a, StreamingContext b)  : base(a, b)
		{
		}
	}
}
