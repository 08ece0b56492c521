/*
 * A display element that stands in the text for a footnote, identified only by an integer id. Its
 * visible text is not stored. getText asks the document header found by findDocHeader for the
 * footnote with that id and returns that footnote's marker, so the text follows whatever marker
 * the footnote has at the time of the call. Copies keep the same id.
 */
namespace net.obteren.document.element.word
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using EditorBrowsableAttribute = System.ComponentModel.EditorBrowsableAttribute;
	using EditorBrowsableState = System.ComponentModel.EditorBrowsableState;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using net.obteren.document.atweb;
	[Serializable]
	public class ElementFootnoteRef : ElementDisplay
	{
		/// <summary>
		/// Key of the referenced footnote in the document header; it is 0 until a constructor or
		/// setId sets it.
		/// </summary>
		internal int id;

		public virtual void setId(int id)
		{
			this.id = id;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 178, 105, 108 })]
		public ElementFootnoteRef(ElementFootnoteRef src) : base(src)
		{
			id = src.id;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(49)]
		public virtual ElementFootnoteRef duplicate(int copyProps, int copyBody)
		{
			return new ElementFootnoteRef(this);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 168, 104, 103 })]
		public ElementFootnoteRef(int id)
		{
			this.id = id;
		}

		public virtual int getId()
		{
			return id;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 23, 114 })]
		public override string getText()
		{
			// The header and footnote are looked up anew on each call; this element caches
			// nothing.
			ElementFootnote footnote = findDocHeader().getFootnote(id);
			return footnote.getMarker();
		}

		public override string queryableName()
		{
			return "footnoteref";
		}

		public override int getType()
		{
			return TYPE_FOOTNOTE_REF;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 44, 105, 121 })]
		public ElementFootnoteRef(ElementFootnoteRefFields fields)  : base(fields)
		{
			// fields.id is an object read through intValue; when it is null the id keeps its
			// default of 0.
			if (fields.id != null)
				id = fields.id.intValue();
		}

		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ElementFootnoteRef(SerializationInfo a, StreamingContext b)  : base(a, b)
		{
		}
	}
}
