/*
 * Marks the end of a region opened by an ElementMark, keeping a reference to that start mark.
 * isMatch pairs an end with a start by comparing their names, while equals and hashCode compare
 * the stored marks themselves. The end reports element type code 24.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using net.obteren.env.io;
using net.obteren.env.sys;
using net.obteren.env.xml;
using net.obteren.sys;
using net.obteren.util;
using net.obteren.xml;

namespace net.obteren.document.element
{
	[Serializable]
	public partial class ElementMarkEnd : Element
	{
		/// <summary>
		/// Takes src's mark as it is, so the copy and the source point at the same start mark.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			183,
			105,
			108
		})]
		public ElementMarkEnd(ElementMarkEnd src) : base(src)
		{
			this.mark = src.mark;
		}

		/// <summary>
		/// Both flags are ignored, and the result is always the same as the copy constructor's.
		/// </summary>
		[LineNumberTable(54)]
		public virtual ElementMarkEnd duplicate(int copyProps, int copyBody)
		{
			return new ElementMarkEnd(this);
		}

		/// <summary>
		/// Remembers the start mark that this end closes; nothing else is set here.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			172,
			136,
			103
		})]
		public ElementMarkEnd(ElementMark start)
		{
			this.mark = start;
		}

		/// <summary>
		/// Matching goes by name, not by object, so any start mark with an equal name counts; it
		/// throws if either mark is null.
		/// </summary>
		[LineNumberTable(63)]
		public virtual bool isMatch(ElementMark mark)
		{
			return this.mark.getName().Equals(mark.getName());
		}

		public virtual ElementMark getMark()
		{
			return this.mark;
		}

		public virtual void setMark(ElementMark mark)
		{
			this.mark = mark;
		}

		/// <summary>
		/// Two ends are equal when their marks are equal, and hashCode hashes the same mark so the
		/// two stay consistent.
		/// </summary>
		[LineNumberTable(96)]
		public override bool equals(object obj)
		{
			return obj is ElementMarkEnd && ((ElementMarkEnd)obj).mark.equals(this.mark);
		}

		[LineNumberTable(108)]
		public override int hashCode()
		{
			return this.mark.hashCode();
		}

		public override int getType()
		{
			return 24;
		}

		public override string toString()
		{
			return "{mark-end}";
		}

		/// <summary>
		/// Forwards to duplicate so callers holding only an Element still get an ElementMarkEnd
		/// copy.
		/// </summary>
		[LineNumberTable(21)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return this.duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementMarkEnd(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
