/*
 * Represents a single xs:string atomic value for Saxon by keeping only the raw char array, not a
 * StringValue object. Every accessor rebuilds a fresh StringValue through head() and delegates to
 * it. The value always behaves as a sequence of exactly one item, even when the string is empty.
 * The explicit interface members at the end route the Saxon and Java interface calls to the public
 * methods.
 */
using System;
using java.lang;
using net.sf.saxon.om;
using net.sf.saxon.tree.iter;
using net.sf.saxon.value;

namespace com.weldelia.ee.validate
{
	public class CompactStringValue : java.lang.Object, net.sf.saxon.om.AtomicSequence, net.sf.saxon.om.GroundedValue, net.sf.saxon.om.Sequence, java.lang.Iterable, System.Collections.IEnumerable
	{
		/// <summary>
		/// Copied from the constructor's string and never modified afterwards.
		/// </summary>
		internal char[] value;

		public CompactStringValue(string content)
		{
			value = java.lang.String.instancehelper_toCharArray(content);
		}

		/// <summary>
		/// Allocates a new StringValue on each call, so two calls return distinct objects with
		/// equal content.
		/// </summary>
		public virtual StringValue head()
		{
			return new StringValue(java.lang.String.newhelper(value));
		}

		public virtual AtomicValue itemAt(int n)
		{
			// Only index 0 yields an item; itemAt(0) returns head(), while itemAt(1) or itemAt(-1)
			// return null.
			return n != 0 ? null : head();
		}

		public virtual AtomicIterator iterate()
		{
			return new SingleAtomicIterator(head());
		}

		/// <summary>
		/// Fixed at 1, because an empty string is still one item and not an empty sequence.
		/// </summary>
		public virtual int getLength()
		{
			return 1;
		}

		public virtual CharSequence getCanonicalLexicalRepresentation()
		{
			return head().getStringValueCS();
		}

		public virtual System.IComparable getSchemaComparable()
		{
			// Compares by a String built from the chars, not by a StringValue.
			return java.lang.String.newhelper(value);
		}

		public virtual CharSequence getStringValueCS()
		{
			return head().getStringValueCS();
		}

		public virtual string getStringValue()
		{
			return head().getStringValue();
		}

		public virtual GroundedValue subsequence(int start, int length)
		{
			return head().subsequence(start, length);
		}

		public virtual bool effectiveBooleanValue()
		{
			int num;

			// Empty content gives false and any other content gives true, e.g. "" gives false and
			// "0" gives true.
			if (value.Length == 0)
				num = 0;
			else
				num = 1;

			return num != 0;
		}

		public virtual GroundedValue reduce()
		{
			return head();
		}

		public virtual java.util.Iterator iterator()
		{
			return head().iterator();
		}

		/// <summary>
		/// Wraps the content in double quotes, e.g. content abc gives "abc" with the quotes
		/// included.
		/// </summary>
		public override string toString()
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();

			stringBuilder.append("\"");

			stringBuilder.append(java.lang.String.newhelper(value));

			stringBuilder.append('"');

			return stringBuilder.toString();
		}

		public virtual GroundedValue materialize()
		{
			return GroundedValue.anjt(this);
		}

		public virtual Sequence makeRepeatable()
		{
			return Sequence.anmi(this);
		}

		public virtual string toShortString()
		{
			return GroundedValue.anju(this);
		}

		public virtual java.lang.Iterable asIterable()
		{
			return GroundedValue.anjv(this);
		}

		public virtual bool containsNode(NodeInfo nodeInfo)
		{
			return GroundedValue.anjw(this, nodeInfo);
		}

		public virtual GroundedValue concatenate(GroundedValue[] others)
		{
			return GroundedValue.anjx(this, others);
		}

		public virtual void forEach(java.util.function.Consumer consumer)
		{
			java.lang.Iterable.__ne59e9dd628fffef8b27c7139(this, consumer);
		}

		public virtual java.util.Spliterator spliterator()
		{
			return java.lang.Iterable.__n1bd5dbd4bf6f78114827dc33(this);
		}

		/// <summary>
		/// Lets .NET foreach enumerate the value through its Java iterator.
		/// </summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return new ikvm.lang.IterableEnumerator(this);
		}

		/// <summary>
		/// Explicit interface implementations follow; each forwards to the matching public method
		/// so all interfaces see the same single item.
		/// </summary>
		AtomicValue net.sf.saxon.om.AtomicSequence.head()
		{
			return head();
		}

		UnfailingIterator net.sf.saxon.om.GroundedValue.iterate()
		{
			return iterate();
		}

		Item net.sf.saxon.om.GroundedValue.itemAt(int index)
		{
			return itemAt(index);
		}

		Item net.sf.saxon.om.GroundedValue.head()
		{
			return head();
		}

		Item net.sf.saxon.om.Sequence.head()
		{
			return head();
		}

		SequenceIterator net.sf.saxon.om.Sequence.iterate()
		{
			return iterate();
		}
	}
}
