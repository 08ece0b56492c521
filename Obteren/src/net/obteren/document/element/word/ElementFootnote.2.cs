/*
 * Holds a footnote, made of an integer id, a nullable Integer type code, a marker string, a body
 * of children and a claimed flag. getDocxType and setDocxType translate between the codes 1 to 4
 * and four text names, and call TRAP.trap() on a missing or unmatched value. The id constructor
 * starts with code 3, which getDocxType reports as "normal", and a marker equal to the id in
 * decimal text. A copy takes id, type, marker and a body from copyBody, but not the claimed flag.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.qname;
using net.obteren.env;

namespace net.obteren.document.element.word
{
	[Implements(new string[] { "net.obteren.document.IElementBody" })]
	[Serializable]
	public partial class ElementFootnote : Element, IElementBody
	{
		public virtual bool isClaimed()
		{
			return claimed;
		}

		public virtual void setClaimed(bool claimed)
		{
			// The value passes through an int and a byte, and the flag ends up equal to the
			// argument.
			int num = (claimed ? 1 : 0);
			this.claimed = (byte)num != 0;
		}

		public virtual int getId()
		{
			return id;
		}

		[LineNumberTable(80)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementFootnote duplicate(int copyProps, int copyBody)
		{
			// copyProps is ignored; copyBody is used as the copy mode.
			return new ElementFootnote(this, copyBody);
		}

		public virtual void setId(int id)
		{
			this.id = id;
		}

		public virtual ListBody getElementBody()
		{
			return body;
		}

		[LineNumberTable(new byte[]
		{
			14, 105, 108, 108,
			115, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnote(ElementFootnote src, int copyMode) : base(src)
		{
			ElementFootnote elementFootnote = this;
			id = src.id;
			type = src.type;
			body = Element.copyBody(this, src.body, copyMode);
			// claimed is not copied, so every copy starts unclaimed.
			marker = src.marker;
		}

		[LineNumberTable(new byte[]
		{
			1, 104, 103, 108,
			108, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnote(int id)
		{
			ElementFootnote elementFootnote = this;
			this.id = id;
			// Code 3 is the one getDocxType reports as "normal".
			type = Integer.valueOf(3);
			body = new ListBody(this);
			// For example, id 7 gives the marker "7"; a later setId call does not update the
			// marker.
			marker = Integer.toString(id);
		}

		public virtual string getMarker()
		{
			return marker;
		}

		public virtual void setMarker(string marker)
		{
			this.marker = marker;
		}

		public virtual Integer getFootnoteType()
		{
			return type;
		}

		public virtual void setType(Integer type)
		{
			this.type = type;
		}

		[LineNumberTable(new byte[]
		{
			96,
			104,
			159,
			5,
			134,
			134,
			134,
			134,
			101
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getDocxType()
		{
			// A null type, or a code outside 1 to 4, falls through to TRAP.trap() and then reports
			// "normal"; for example, code 5 yields "normal".
			if (type != null)
			{
				switch (type.intValue())
				{
				case 1:
					return "continuationNotice";
				case 2:
					return "continuationSeparator";
				case 3:
					return "normal";
				case 4:
					return "separator";
				}
			}
			TRAP.trap();
			return "normal";
		}

		[LineNumberTable(new byte[]
		{
			112, 107, 97, 109,
			110, 109, 110, 109,
			110, 109, 110, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setDocxType(string _type)
		{
			// Null or empty input returns early, leaving type unchanged without calling
			// TRAP.trap().
			if ((_type == null) || (java.lang.String.instancehelper_length(_type) == 0))
			{
				return;
			}
			// Each name maps back to the code getDocxType produces for it. Matching is exact and
			// case-sensitive, so "Normal" reaches the TRAP.trap() branch and leaves type
			// unchanged.
			if (java.lang.String.instancehelper_equals(_type, "normal"))
			{
				type = Integer.valueOf(3);
			}
			else if (java.lang.String.instancehelper_equals(_type, "continuationNotice"))
			{
				type = Integer.valueOf(1);
			}
			else if (java.lang.String.instancehelper_equals(_type, "continuationSeparator"))
			{
				type = Integer.valueOf(2);
			}
			else if (java.lang.String.instancehelper_equals(_type, "separator"))
			{
				type = Integer.valueOf(4);
			}
			else
			{
				TRAP.trap();
			}
		}

		public override string queryableName()
		{
			return "footnote";
		}

		public override int getType()
		{
			return 48;
		}

		[LineNumberTable(204)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Element createElementEnd()
		{
			// The end element refers back to this footnote.
			return new ElementFootnoteEnd(this);
		}

		public virtual bool isDynamic()
		{
			return false;
		}

		[LineNumberTable(21)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Synthetic)]
		public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Returns duplicate's result typed as Element.
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementFootnote(SerializationInfo serialInfo, StreamingContext contex) : base(serialInfo, contex)
		{
		}
	}
}
