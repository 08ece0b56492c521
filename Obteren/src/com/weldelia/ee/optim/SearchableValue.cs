/*
 * Holds a sequence as an item array plus a count of used slots, and supports search over it.
 * makeSearchableValue drains a SequenceIterator into such an array and picks a concrete subclass
 * by length: fewer than 8 items go to SmallSearchableValue, and the rest go to IndexedValue.
 * Subclasses set value and end, which the read methods here use, and they implement findItems. The
 * remaining members implement GroundedValue and Sequence over the first end slots, or pass the
 * work to the library's static helpers.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.weldelia.ee.optim
{
	[Implements(new string[] {
        "net.sf.saxon.om.GroundedValue"
    })]
	public abstract class SearchableValue : java.lang.Object, net.sf.saxon.om.GroundedValue, net.sf.saxon.om.Sequence
	{
		// The iterator is bounded by end, so unused trailing array slots are never returned.
		public virtual net.sf.saxon.tree.iter.UnfailingIterator iterate()
		{
			return new net.sf.saxon.tree.iter.ArrayIterator(value, 0, end);
		}
		
		[ThrowsAttribute(new string[] {
            "net.sf.saxon.trans.XPathException"
        })]
		public static SearchableValue makeSearchableValue(net.sf.saxon.om.SequenceIterator iter)
		{
			int index;
			net.sf.saxon.om.Item[] items;
			int length;
			// The else branch casts iter to LastPositionFinder, so it relies on this property
			// guaranteeing that the cast succeeds.
			if(!((java.util.AbstractCollection)iter.getProperties()).contains((object)net.sf.saxon.om.SequenceIterator.Property.
				                                                                            anmo))
			{
				// if the underlying sequence is not of known length, we need to buffer it until we can find the length
				index = 0;
				items = new net.sf.saxon.om.Item[20];
				net.sf.saxon.om.Item nextItem;
				while((nextItem = iter.next()) != null)
				{
					// Growth starts one slot early and doubles from the current index. Starting at
					// 20 slots, growth happens at index 19 to 38 slots, then at 37 to 74, then at
					// 73 to 146, and so on.
					if(index >= items.Length - 1)
					{
						items = (net.sf.saxon.om.Item[])(object)(object[])java.util.Arrays.copyOf((object[])items, index * 2);
					}
					items[index++] = nextItem;
				}
				// Trims only when more than 100 slots are spare. For 150 items the array ends at
				// 290 slots, 140 are spare, and it is cut to 150; a 25-item input stays at 38
				// slots.
				if(items.Length - index > 100)
				{
					items = (net.sf.saxon.om.Item[])(object)(object[])java.util.Arrays.copyOf((object[])items, index);
				}
				length = index;
			}
			else
			{
				// The length is taken up front, so the array is allocated exactly once at the
				// final size.
				length = ((net.sf.saxon.expr.LastPositionFinder)(object)iter).getLength();
				items = new net.sf.saxon.om.Item[length];
				index = 0;
				net.sf.saxon.om.Item nextItem;
				while((nextItem = iter.next()) != null)
				{
					items[index++] = nextItem;
				}
			}
			// The cut-off is a count of used slots, not the array length, because the buffered
			// branch can leave spare capacity.
			if(length < 8)
			{
				return new SmallSearchableValue(items, length);
			}
			else
			{
				return new IndexedValue(items, length);
			}
		}

		public SearchableValue()
		{
			value = null;
		}

		public virtual int getLength()
		{
			return end;
		}

		public virtual net.sf.saxon.om.Item itemAt(int n)
		{
			// Out-of-range positions give null rather than throwing.
			if(n < 0 || n >= end)
			{
				return null;
			}
			return value[n];
		}

		public virtual net.sf.saxon.om.GroundedValue subsequence(int start, int length)
		{
			// Both arguments are clamped so the sublist never reaches past end. With end=5,
			// start=7 and length=3, start becomes 5 and length 0, giving an empty SequenceExtent.
			if(start > end)
			{
				start = end;
			}
			if(length > end - start)
			{
				length = end - start;
			}
			return new net.sf.saxon.value.SequenceExtent(java.util.Arrays.asList((object[])value).subList(start, start + length));
		}

		[ThrowsAttribute(new string[] {
            "net.sf.saxon.trans.XPathException"
        })]
		public virtual bool effectiveBooleanValue()
		{
			return net.sf.saxon.expr.parser.ExpressionTool.effectiveBooleanValue(iterate());
		}

		[ThrowsAttribute(new string[] {
            "net.sf.saxon.trans.XPathException"
        })]
		public virtual string getStringValue()
		{
			return net.sf.saxon.om.SequenceTool.getStringValue(this);
		}

		[ThrowsAttribute(new string[] {
            "net.sf.saxon.trans.XPathException"
        })]
		public virtual java.lang.CharSequence getStringValueCS()
		{
			return java.lang.CharSequence.Cast(net.sf.saxon.om.SequenceTool.getStringValue(this));
		}

		public virtual net.sf.saxon.om.Item head()
		{
			return value.Length <= 0?null:value[0];
		}

		public virtual net.sf.saxon.om.GroundedValue reduce()
		{
			// Normalises by size: an empty sequence becomes the EmptySequence singleton, one item
			// becomes the item itself, and anything larger is returned unchanged.
			int length = getLength();
			if(length == 0)
			{
				return net.sf.saxon.value.EmptySequence.getInstance();
			}
			else if(length == 1)
			{
				return itemAt(0);
			}
			else
			{
				return this;
			}
		}

		// The explicit Sequence implementation forwards to the public iterate, so both interfaces
		// yield the same bounded ArrayIterator.
		net.sf.saxon.om.SequenceIterator net.sf.saxon.om.Sequence.iterate()
		{
			return iterate();
		}

		[ThrowsAttribute(new string[] {
			"net.sf.saxon.trans.XPathException"
		})]
		public abstract net.sf.saxon.om.SequenceIterator findItems(net.sf.saxon.expr.Expression e, net.sf.saxon.om.SequenceIterator si, bool b1, bool b2, net.sf.saxon.expr.sort.AtomicComparer ac, net.sf.saxon.expr.XPathContext xpc);

		[HideFromJava]
		public virtual net.sf.saxon.om.GroundedValue materialize()
		{
			return net.sf.saxon.om.GroundedValue.anjt(this);
		}
		[HideFromJava]
		public virtual net.sf.saxon.om.Sequence makeRepeatable()
		{
			return net.sf.saxon.om.Sequence.anmi(this);
		}
		[HideFromJava]
		public virtual string toShortString()
		{
			return net.sf.saxon.om.GroundedValue.anju(this);
		}
		[HideFromJava]
		public virtual java.lang.Iterable asIterable()
		{
			return net.sf.saxon.om.GroundedValue.anjv(this);
		}
		[HideFromJava]
		public virtual bool containsNode(net.sf.saxon.om.NodeInfo a)
		{
			return net.sf.saxon.om.GroundedValue.anjw(this, a);
		}
		[HideFromJava]
		public virtual net.sf.saxon.om.GroundedValue concatenate(net.sf.saxon.om.GroundedValue[] a)
		{
			return net.sf.saxon.om.GroundedValue.anjx(this, a);
		}

		// May be longer than end; only the first end slots belong to the sequence.
		protected internal net.sf.saxon.om.Item[] value;

		protected internal int end;
	}
}
