/*
 * Marks the end of a table in the document's element sequence and keeps a reference back to the
 * ElementTable it closes. getStartElement and getTable both return that reference, so code walking
 * the elements can step from the end marker to its start. duplicate and the forwarding method
 * build a new end through the copy constructor, which shares the same table object with the source
 * rather than copying it.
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
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.word;
using net.obteren.document.qname;
using net.obteren.env;
using net.obteren.util;
using org.apache.commons.lang3.builder;

namespace net.obteren.document.element.table
{
	[Serializable]
	public partial class ElementTableEnd : ElementPsuedoEnd
	{
		/// <summary>
		/// Only the table reference is set here, and the base part comes from the parameterless
		/// base constructor; the copy constructor instead passes src to base.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 178, 104, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementTableEnd(ElementTable tableOn)
		{
			ElementTableEnd elementTableEnd = this;
			table = tableOn;
		}

		[LineNumberTable(new byte[]
		{
			159, 188, 105, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementTableEnd(ElementTableEnd src) : base(src)
		{
			ElementTableEnd elementTableEnd = this;
			table = src.table;
		}

		[LineNumberTable(59)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementTableEnd duplicate(int copyProps, int copyBody)
		{
			return new ElementTableEnd(this);
		}

		public virtual ElementTable getTable()
		{
			return table;
		}

		public override Element getStartElement()
		{
			return table;
		}

		[LineNumberTable(91)]
		public override bool equals(object obj)
		{
			return obj is ElementTableEnd;
		}

		public override int getType()
		{
			return 17;
		}

		[LineNumberTable(new byte[]
		{
			56,
			113,
			101
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// ToStringBuilder formats the table through the table's own string form, so printing
			// an end marker also prints its table.
			return new ToStringBuilder(this).append("table", table).ToString();
		}

		[LineNumberTable(27)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Synthetic)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Forwards to duplicate, so callers holding an Element reference still get an
			// ElementTableEnd copy.
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementTableEnd(SerializationInfo serialInfo, StreamingContext contex) : base(serialInfo, contex)
		{
		}
	}
}
