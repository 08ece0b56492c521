/*
 * Represents an end-of-line element that adds a break kind, a clear value and a flag to the line
 * state it inherits from ElementLine. A new instance starts with break kind 2, which toString
 * prints as soft; toString prints any other value as hard. Every copy path runs through the copy
 * constructor, which sets the defaults and then calls assign. Equality needs the same break kind
 * plus base equality, and the hash uses only the break kind.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;

namespace net.obteren.document.element
{
	[Serializable]
	public partial class ElementEoln : ElementLine
	{
		/// <summary>
		/// Break kind, 2 unless a constructor sets another value; in this class it is the only
		/// field that assign, equals and hashCode read.
		/// </summary>
		internal int breakType;
		/// <summary>
		/// Clear value, 0 by default; it changes only through setClear or the fields constructor.
		/// </summary>
		internal int clear;
		// True if the break was put in by the engine rather than read from the template.
		internal bool insertedManually;

		public virtual int getBreak()
		{
			return breakType;
		}

		/// <summary>
		/// The break kind of a line break the template holds (a text-wrapping break).
		/// </summary>
		public const int BREAK_LINE = 1;

		/// <summary>
		/// Copies the base state through ElementLine.assign, then the break kind; clear and
		/// insertedManually keep the values already on this object.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			32,
			103,
			108
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void assign(ElementEoln src)
		{
			base.assign(src);
			breakType = src.breakType;
		}

		/// <summary>
		/// Runs the base copy constructor and sets the same defaults as the other constructors,
		/// then calls assign. The copy takes breakType and the base state from src, while clear
		/// stays 0 and insertedManually stays false.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			20,
			233,
			39,
			135,
			231,
			69,
			231,
			83,
			105
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementEoln(ElementEoln src) : base(src)
		{
			breakType = 2;
			clear = 0;
			insertedManually = false;
			assign(src);
		}

		/// <summary>
		/// Both arguments are ignored, and the result comes from the copy constructor.
		/// </summary>
		[LineNumberTable(125), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementEoln duplicate(int copyProps, int copyBody)
		{
			return new ElementEoln(this);
		}

		/// <summary>
		/// Sets the defaults first, then overwrites breakType with the argument. For example, new
		/// ElementEoln(BREAK_LINE) ends with breakType 1, clear 0 and the flag false, and toString
		/// prints it as hard.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			9,
			232,
			50,
			135,
			231,
			69,
			231,
			73,
			103
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementEoln(int breakType)
		{
			this.breakType = 2;
			clear = 0;
			insertedManually = false;
			this.breakType = breakType;
		}

		/// <summary>
		/// Needs an ElementEoln that ElementLine.equals accepts and whose break kind matches; clear
		/// and insertedManually play no part.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			48,
			104,
			130
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			return obj is ElementEoln && (base.equals(obj) && breakType == ((ElementEoln)obj).breakType);
		}

		/// <summary>
		/// Returning only the break kind stays consistent with equals, since elements that are
		/// equal always share breakType.
		/// </summary>
		public override int hashCode()
		{
			return breakType;
		}

		public override int getType()
		{
			return TYPE_EOLN;
		}

		public virtual int getClear()
		{
			return clear;
		}

		public virtual void setClear(int clear)
		{
			this.clear = clear;
		}

		public override string queryableName()
		{
			return "eolns";
		}

		public virtual void setInsertedManually(bool insertedManually)
		{
			this.insertedManually = insertedManually;
		}

		public virtual bool isInsertedManually()
		{
			return insertedManually;
		}

		/// <summary>
		/// Gives "eoln {soft} " for break kind 2 and "eoln {hard} " for any other value, followed
		/// by the base text.
		/// </summary>
		[LineNumberTable(181), MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return new StringBuilder().append("eoln ").append((breakType != 2) ? "{hard} " : "{soft} ").append(base.toString())
				.toString();
		}

		/// <summary>
		/// Forwards both ints to duplicate, so a caller holding an Element reference gets back an
		/// ElementEoln copy.
		/// </summary>
		[LineNumberTable(21), Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never), MethodImpl(MethodImplOptions.NoInlining)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementEoln(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}

		/// <summary>
		/// breakType and clear start at 2 and 0, and only non-null entries in fields replace them,
		/// read with intValue. insertedManually keeps the language default of false.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		    {
		        122,
		        233,
		        159,
		        129,
		        135,
		        231,
		        160,
		        126,
		        121,
		        121
		    })]
		public ElementEoln(net.obteren.document.atweb.ElementEolnFields fields)
		    : base(fields)
		{
		    net.obteren.document.element.ElementEoln _ = this;
		    breakType = 2;
		    clear = 0;
		    if (fields.breakType != null)
		    {
		        breakType = fields.breakType.intValue();
		    }
		    if (fields.clear != null)
		    {
		        clear = fields.clear.intValue();
		    }
		}
	}
}
