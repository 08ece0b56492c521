/*
 * Represents a break element in a document as an integer kind plus two flags, inPrevPara and
 * inNextPara, and sorts the kind into groups through a set of predicates. Copies come from the
 * copy constructor, assign or duplicate, and each of these carries all three fields. The equals
 * and hashCode methods compare the same three fields. The deserialization constructor fills only
 * the fields present in its input.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.lang.reflect;
using ikvm.@internal;

namespace net.obteren.document.element
{
	[Implements(new string[] {"net.obteren.document.element.IElementParaBreak"})]
	[Serializable]
	public partial class ElementBreak : Element, IElementParaBreak
	{
		// The break kind. The predicates below test it against fixed integer codes. A value that
		// none of them match, such as 0, prints as ElementBreak.
		internal int breakType;
		internal bool inNextPara;
		internal bool inPrevPara;

		public virtual int getBreakType()
		{
			return breakType;
		}

		/// <summary>
		/// The break kind of a page break (6 is a column break).
		/// </summary>
		public const int PAGE_BREAK = 1;

		[LineNumberTable(new byte[] 
		{
			25, 105, 108, 108, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementBreak(ElementBreak src) : base(src)
		{
			// The base constructor copies the inherited state first, and these lines then copy the
			// break-specific fields.
			breakType = src.breakType;
			inPrevPara = src.inPrevPara;
			inNextPara = src.inNextPara;
		}

		[LineNumberTable(120)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementBreak duplicate(int copyProps, int copyBody)
		{
			// Returns a new copy made by the copy constructor, so the result equals this element.
			return new ElementBreak(this);
		}

		[LineNumberTable(new byte[] 
		{
			15, 104, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementBreak(int type)
		{
			// Both flags stay false until a setter changes them.
			breakType = type;
		}

		[LineNumberTable(new byte[] 
		{
			32, 103, 108, 108, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void assign(ElementBreak src)
		{
			// Inherited state is copied before the break fields, in the same order as the copy
			// constructor.
			base.assign(src);
			breakType = src.breakType;
			inPrevPara = src.inPrevPara;
			inNextPara = src.inNextPara;
		}

		[LineNumberTable(new byte[] 
		{
			40, 102, 147, 135, 112, 112, 144
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			if (object.ReferenceEquals(this, o))
			{
				return true;
			}
			// The exact runtime types are compared, so an instance of a subclass never equals a
			// plain ElementBreak, even when all fields match.
			if (o == null || GetType() != (object)o.GetType())
			{
				return false;
			}
			ElementBreak other = (ElementBreak)o;
			if (breakType != other.breakType)
			{
				return false;
			}
			if (inNextPara != other.inNextPara)
			{
				return false;
			}
			if (inPrevPara != other.inPrevPara)
			{
				return false;
			}
			return true;
		}

		public override int hashCode()
		{
			// Example: kind 1, inPrevPara true and inNextPara false give 1, then 31*1+1=32, then
			// 31*32+0=992.
			int hash = breakType;
			hash = 31 * hash + (inPrevPara ? 1 : 0);
			return 31 * hash + (inNextPara ? 1 : 0);
		}

		public override int getType()
		{
			return TYPE_BREAK;
		}

		public virtual void setBreak(int breakType)
		{
			this.breakType = breakType;
		}

		public virtual bool isInPrevPara()
		{
			return inPrevPara;
		}

		public virtual void setInPrevPara(bool inPrevPara)
		{
			this.inPrevPara = inPrevPara;
		}

		public virtual bool isInNextPara()
		{
			return inNextPara;
		}

		public virtual void setInNextPara(bool inNextPara)
		{
			this.inNextPara = inNextPara;
		}

		public virtual bool isPageBreak()
		{
			// Kinds 1, 2 and 8 count as page breaks. Kinds 2 and 8 are also soft breaks, while
			// kind 1 is the only hard break.
			return breakType == PAGE_BREAK || breakType == 2 || breakType == 8;
		}

		public virtual bool isSoftBreak()
		{
			// Kind 5 is both soft and a column break. Kinds 1 and 6 are never soft.
			return breakType == 7 || breakType == 3 || breakType == 5 || breakType == 2 || breakType == 4 || breakType == 8;
		}

		public virtual bool isHardBreak()
		{
			return breakType == PAGE_BREAK;
		}

		public virtual bool isColumnBreak()
		{
			return breakType == 6 || breakType == 5;
		}

		public virtual bool isSoftColumnBreak()
		{
			return breakType == 5;
		}

		public override string toString()
		{
			// Kind 8 has no label here and falls to the default text, even though isPageBreak and
			// isSoftBreak accept it.
			return breakType switch
			{
				1 => "{hardPage}", 
				2 => "{softPage}", 
				3 => "{softCell}", 
				4 => "{softTable}", 
				5 => "{softColumn}", 
				6 => "{hardColumn}", 
				7 => "{softBlock}", 
				_ => "ElementBreak", 
			};
		}

		public override string queryableName()
		{
			return "breaks";
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[LineNumberTable(20)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Forwards to duplicate, so callers typed as Element get an ElementBreak copy.
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementBreak(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b)
			: base(a, b)
		{
		}

		/// <summary>Constructs a Data object from the deserialized fields.</summary>
		/// <param name="fields">the deserialized values.</param>
		public ElementBreak(atweb.ElementBreakFields fields)
		    : base(fields)
		{
		    // Each field is set only when present in the input. An absent field keeps its default
		    // of 0 or false.
		    if (fields.breakType != null)
		        breakType = fields.breakType.intValue();
		    if (fields.inPrevPara != null)
		        inPrevPara = fields.inPrevPara.booleanValue();
		    if (fields.inNextPara != null)
		        inNextPara = fields.inNextPara.booleanValue();
		}
	}
}
