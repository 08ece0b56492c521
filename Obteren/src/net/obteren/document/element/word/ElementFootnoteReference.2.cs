/*
 * A footnote reference element that takes its text from the document header's footnote with a
 * matching id. It also carries a customMarkFollow flag. Equality and hashing use both the flag
 * value and the id. Each copy gets its own flag object, assigned from the source's flag.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document.element.word
{
	[Serializable]
	public partial class ElementFootnoteReference : ElementDisplay
	{
		public virtual int getId()
		{
			return this.id;
		}

		[LineNumberTable(new byte[]{159, 185, 233, 46, 235, 83, 115, 108})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnoteReference(ElementFootnoteReference src, int copyBody)
			: base(src)
		{
			// A new BoolProperty keeps the copy's flag object separate from the source's. It is
			// then assigned from the source's flag, passing 47, the same value getType returns.
			this.customMarkFollow = new BoolProperty();
			this.customMarkFollow.assign(src.customMarkFollow, 47);
			this.id = src.id;
		}

		[LineNumberTable(57)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementFootnoteReference duplicate(int copyProps, int copyBody)
		{
			return new ElementFootnoteReference(this, copyBody);
		}

		[LineNumberTable(new byte[]{159, 175, 232, 56, 235, 73, 103})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnoteReference(int refId)
		{
			this.customMarkFollow = new BoolProperty();
			this.id = refId;
		}

		[LineNumberTable(new byte[]{15, 114})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getText()
		{
			// The marker is resolved on each call through findDocHeader, so after setId the marker
			// of the newly matched footnote is shown.
			ElementFootnote footnote = this.findDocHeader().getFootnote(this.id);
			return footnote.getMarker();
		}

		public virtual BoolProperty getCustomMarkFollow()
		{
			return this.customMarkFollow;
		}

		public virtual void  setId(int id)
		{
			this.id = id;
		}

		public override string queryableName()
		{
			return "footnotereference";
		}
		
		public override int getType()
		{
			return 47;
		}

		[LineNumberTable(new byte[]{62, 102, 147, 135, 122, 144})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			if (this == o)
				return true;
			// The types must match exactly, so an instance of a subclass never equals an
			// ElementFootnoteReference, even with the same id and flag.
			if (o == null || this.GetType() != o.GetType())
				return false;
			
			ElementFootnoteReference element = (ElementFootnoteReference) o;
			
			// Only the flag's current value and the id are compared. Nothing else from
			// ElementDisplay is consulted.
			if (this.customMarkFollow.getValue() != element.customMarkFollow.getValue())
					return false;
			
			if (this.id != element.id)
					return false;
			
			return true;
		}

		[LineNumberTable(124)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// This stays consistent with equals because it uses the same two values. For example,
			// flag true with id 5 gives 31 + 5 = 36, and flag false with id 36 also gives 36, so
			// unequal references can share a hash.
			return (this.customMarkFollow.getValue()?31:0) + this.id;
		}
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(23)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Forwards to duplicate, returning the copy as Element.
			return this.duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementFootnoteReference(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
