/*
 * A content control that carries a BaseTag, read and written through the IElementWithTag members.
 * It can be built empty (tag null), copied from another tag control, wrapped around an existing
 * control, or made from a tag alone. The tag-only constructor checks whether the tag's data is an
 * ElementPict and, if so, writes the picture's position, size, wrap and alignment into the tag's
 * attribute map as strings. isTag and toString handle a missing tag, and duplicate always returns
 * a copy that shares the same tag object.
 */
using IKVM.Attributes;
using java.lang;
using net.obteren.document.element.drawing;
using net.obteren.env;
using net.obteren.tags;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace net.obteren.document.element.content_control
{
	[Implements(new string[] { "net.obteren.document.IElementWithTag" })]
	[Serializable]
	public partial class ElementContentControlTag : ElementContentControlBase, IElementWithTag
	{
		// Null after the mode/sdtPr constructor; isTag reports whether one has been set.
		internal global::net.obteren.tags.BaseTag tag;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 185, 105, 108
		})]
		public ElementContentControlTag(ElementContentControlTag src) : 
			base(src)
		{
			// The tag object is shared by source and copy, so a change to its attributes shows in
			// both.
			this.tag = src.tag;
		}
		
		public virtual BaseTag getTag()
		{
			return this.tag;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(56)]
		public virtual ElementContentControlTag duplicate(int copyProps, int copyBody)
		{
			// Both flags are ignored; every duplicate shares this control's tag.
			return new ElementContentControlTag(this);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Lets callers that only know Element get the typed duplicate.
			return duplicate(i1, i2);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 171, 107, 103
		})]
		public ElementContentControlTag(int mode, string sdtPr, string sdtEndPr) : 
			base(mode, sdtPr, sdtEndPr)
		{
			this.tag = null;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 176, 105, 103
		})]
		public ElementContentControlTag(ElementContentControlBase src, BaseTag tag) : 
			base(src)
		{
			this.tag = tag;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			13, 136, 103, 167, 117, 113, 104, 127, 
			2, 104, 127, 2, 127, 2, 159, 2, 
			159, 22, 101, 123, 133, 123, 133, 101, 
			123, 130, 118, 112, 191, 16, 159, 19, 
			101, 123, 130, 123, 130, 101, 123, 130, 
			101, 187, 159, 30, 123, 133, 101, 123, 
			130, 101, 123, 130, 101, 123, 130, 101, 
			187, 159, 7, 101, 123, 130, 101, 123, 
			130, 101, 187, 159, 7, 101, 123, 130, 
			101, 123, 130, 101, 219
		})]
		public ElementContentControlTag(BaseTag _tag)
		{
			// The parameterless base constructor runs first, then mode is forced to 0.
			this.mode = 0;
			this.tag = _tag;
			// _tag must not be null, since getData() is called on it at once; data of any other
			// type leaves the attributes untouched.
			if (this.tag.getData() is ElementPict)
			{
				ElementPict elementPict = (ElementPict)this.tag.getData();
				// left and top are written only when set, while width and height always are; a
				// left of 120 is stored as the string "120".
				if (elementPict.left != null)
				{
					this.tag.getAttributes().put("left", Integer.toString(elementPict.getLeft()));
				}
				if (elementPict.top != null)
				{
					this.tag.getAttributes().put("top", Integer.toString(elementPict.getTop()));
				}
				this.tag.getAttributes().put("width", Integer.toString(elementPict.getWidth()));
				this.tag.getAttributes().put("height", Integer.toString(elementPict.getHeight()));
				// The wrap type is switched on as a character code: 'b' and 's' both give SQUARE,
				// 'i' gives INLINE, and any other code adds no "wrap" key.
				switch ((char)elementPict.getWrap().getType())
				{
				case 'b':
					TRAP.trap();
					this.tag.getAttributes().put("wrap", "SQUARE");
					break;
				case 'i':
					this.tag.getAttributes().put("wrap", "INLINE");
					break;
				case 'n':
					TRAP.trap(!elementPict.getBehindDoc().getValue());
					TRAP.trap(elementPict.getBehindDoc().getValue());
					// For 'n' the behind-document flag picks the value: true gives "BEHIND", false
					// gives "FRONT".
					this.tag.getAttributes().put("wrap", elementPict.getBehindDoc().getValue() ? "BEHIND" : "FRONT");
					break;
				case 's':
					TRAP.trap();
					this.tag.getAttributes().put("wrap", "SQUARE");
					break;
				}
				// Only relative values 0, 1, 2 and 10 set "horz-position"; 2, for example, stores
				// "page", and any other value leaves the key unset.
				switch ((int)elementPict.getPositionHorizontalRelative().getValue())
				{
				case 0:
					this.tag.getAttributes().put("horz-position", "inline");
					break;
				case 1:
					TRAP.trap();
					this.tag.getAttributes().put("horz-position", "margin");
					break;
				case 2:
					TRAP.trap();
					this.tag.getAttributes().put("horz-position", "page");
					break;
				case 10:
					TRAP.trap();
					this.tag.getAttributes().put("horz-position", "column");
					break;
				}
				// The vertical scale also accepts 20 and 21 ("para", "line") in place of 10;
				// unknown values write nothing.
				switch ((int)elementPict.getPositionVerticalRelative().getValue())
				{
				case 0:
					this.tag.getAttributes().put("vert-position", "inline");
					break;
				case 1:
					TRAP.trap();
					this.tag.getAttributes().put("vert-position", "margin");
					break;
				case 2:
					TRAP.trap();
					this.tag.getAttributes().put("vert-position", "page");
					break;
				case 20:
					TRAP.trap();
					this.tag.getAttributes().put("vert-position", "para");
					break;
				case 21:
					TRAP.trap();
					this.tag.getAttributes().put("vert-position", "line");
					break;
				}
				// Alignment is keyed by character: 'l', 'r' and 'c' horizontally, 'b', 't' and 'c'
				// vertically; any other character adds no alignment key.
				switch (elementPict.getPositionHorizontal().getValue())
				{
				case 'l':
					TRAP.trap();
					this.tag.getAttributes().put("horz-align", "left");
					break;
				case 'r':
					TRAP.trap();
					this.tag.getAttributes().put("horz-align", "right");
					break;
				case 'c':
					TRAP.trap();
					this.tag.getAttributes().put("horz-align", "center");
					break;
				}
				switch (elementPict.getPositionVertical().getValue())
				{
				case 'b':
					TRAP.trap();
					this.tag.getAttributes().put("vert-align", "bottom");
					break;
				case 't':
					TRAP.trap();
					this.tag.getAttributes().put("vert-align", "top");
					break;
				case 'c':
					TRAP.trap();
					this.tag.getAttributes().put("vert-align", "center");
					break;
				}
			}
		}
		
		[LineNumberTable(new byte[]
		{
			160, 85, 104, 127, 8
		})]
		public override string toString()
		{
			// Without a tag only the class name is printed; with one, the tag's safeToText output
			// follows "tag=".
			return this.tag == null ? "ElementContentControlTag" : new StringBuilder().append("ElementContentControlTag tag=").append(this.tag.safeToText()).toString();
		}
		
		public virtual bool isTag()
		{
			return this.tag != null;
		}
		
		public virtual void setTag(BaseTag tag)
		{
			this.tag = tag;
		}
		
		public override int getType()
		{
			return TYPE_CONTENT_CONTROL_TAG;
		}
		
		public override string queryableName()
		{
			return "contentcontroltags";
		}
		
		[HideFromJava]
		protected ElementContentControlTag(SerializationInfo a, StreamingContext b) : 
			base(a, b)
		{
		}
	}
}
