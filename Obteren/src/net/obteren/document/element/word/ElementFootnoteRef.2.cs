/*
 * Shows a footnote reference by numeric id. The id is set at construction or through setId. The
 * visible text is the marker of the footnote with that id, found through the document header.
 * Copies carry the same id.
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
	public partial class ElementFootnoteRef : ElementDisplay
	{
		public virtual void  setId(int id)
		{
			// Changing the id changes which footnote getText resolves on its next call.
			this.id = id;
		}

		[LineNumberTable(new byte[]{159, 178, 105, 108})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnoteRef(ElementFootnoteRef src):base(src)
		{
			this.id = src.id;
		}
		
		[LineNumberTable(49)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementFootnoteRef duplicate(int copyProps, int copyBody)
		{
			return new ElementFootnoteRef(this);
		}
		
		[LineNumberTable(new byte[]{159, 168, 104, 103})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnoteRef(int id)
		{
			this.id = id;
		}
		
		public virtual int getId()
		{
			return this.id;
		}

		[LineNumberTable(new byte[]{23, 114})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getText()
		{
			// The marker is looked up on every call through findDocHeader and getFootnote, so it
			// follows the current id rather than a stored string.
			ElementFootnote footnote = this.findDocHeader().getFootnote(this.id);
			return footnote.getMarker();
		}

		public override string queryableName()
		{
			return "footnoteref";
		}

		public override int getType()
		{
			return 49;
		}
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(19)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Forwards to duplicate, returning the copy as Element.
			return this.duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementFootnoteRef(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
