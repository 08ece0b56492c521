/*
 * Searches short sequences by linear scan, with no index. findItems first collects the search
 * values as atomic values. It then chooses general or value comparison from the together flag.
 * Finally it evaluates the getter expression once per stored item, with that item set as the
 * context item, and compares the atomized keys against the search values. The nested comparer
 * classes adapt GeneralComparison and ValueComparison to one compare method, so the scan loop does
 * not depend on which comparison is used.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using net.sf.saxon.expr;
using net.sf.saxon.expr.sort;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.tree.iter;
using net.sf.saxon.value;
using XPathException = net.sf.saxon.trans.XPathException;

namespace com.weldelia.ee.optim
{
	internal class SmallSearchableValue : SearchableValue
	{
		/// <summary>
		/// Stores the array and count as given. Slots at or past end2 are ignored by every read.
		/// </summary>
		internal SmallSearchableValue(net.sf.saxon.om.Item[] value1, int end2)
		{
			this.value = value1;
			this.end = end2;
		}

		[ThrowsAttribute(new string[] {
            "net.sf.saxon.trans.XPathException"
        })]
		private static void addSearchValue(java.util.List list, net.sf.saxon.om.Item item)
		{
			// Every search item is cast to AtomicValue, so a non-atomic search item fails here
			// with a cast exception.
			list.add((Object)(net.sf.saxon.value.AtomicValue)item);
		}

		[ThrowsAttribute(new string[] {
            "net.sf.saxon.trans.XPathException"
        })]
		private static bool generalCompare(net.sf.saxon.expr.sort.AtomicComparer comparator, net.sf.saxon.expr.XPathContext context, net.sf.saxon.expr.Expression getter, net.sf.saxon.value.AtomicValue searchResult, net.sf.saxon.value.AtomicValue searchKey)
		{
			// Uses the getter's retained static context, so general comparison rules follow the
			// expression that produced the keys.
			return net.sf.saxon.expr.GeneralComparison.compare(searchResult, 50, searchKey, comparator, true, context, getter.getRetainedStaticContext());
		}

		[ThrowsAttribute(new string[] {
            "net.sf.saxon.trans.XPathException"
        })]
		private static bool valueCompare(net.sf.saxon.expr.sort.AtomicComparer comparator, net.sf.saxon.value.AtomicValue searchResult, net.sf.saxon.value.AtomicValue searchKey)
		{
			return net.sf.saxon.expr.ValueComparison.compare(searchResult, 50, searchKey, comparator, true);
		}

		/// <summary>
		/// Linear search: for each stored item, evaluates getter with that item as context,
		/// atomizes each key and compares it against every search value. An item is added once, at
		/// its first matching pair, so it appears in the result at most once. When invert is set, the
		/// first match ends the search with that single item.
		/// </summary>
		[ThrowsAttribute(new string[] {
            "net.sf.saxon.trans.XPathException"
        })]
		public override net.sf.saxon.om.SequenceIterator findItems(net.sf.saxon.expr.Expression getter, net.sf.saxon.om.SequenceIterator sequence, bool together1, bool invert, net.sf.saxon.expr.sort.AtomicComparer comparator, net.sf.saxon.expr.XPathContext context)
		{
			int together = together1?1:0;
			int INVERT = invert?1:0;
			java.util.ArrayList result = new java.util.ArrayList();
			// One child context and ManualIterator are reused for every stored item; only the
			// context item changes between getter evaluations.
			net.sf.saxon.expr.XPathContextMajor c2 = context.newContext();
			net.sf.saxon.tree.iter.ManualIterator mi = new net.sf.saxon.tree.iter.ManualIterator();
			c2.setCurrentIterator((net.sf.saxon.om.FocusIterator)mi);
			java.util.List searchValues = new java.util.ArrayList();
			sequence.forEachOrFail(new SmallSearchableValue.SearchValueCollector(searchValues));
			
			// When there are no search values, the method returns an empty iterator without
			// evaluating the getter on any item.
			if(searchValues.isEmpty())
			{
				return net.sf.saxon.tree.iter.EmptyIterator.emptyIterator();
			}
			SmallSearchableValue.EqualityComparer eq;
			if(together != 0)
			{
				eq = new SmallSearchableValue.GeneralEqualityComparer(comparator, c2, getter);
			}
			else
			{
				eq = new SmallSearchableValue.ValueEqualityComparer(comparator);
			}
			for(int i = 0; i < end; i++)
			{
				mi.setContextItem(value[i]);
				// The null test is only an entry guard; the loop actually ends through the break
				// once the getter's iterator is exhausted.
				for(net.sf.saxon.om.SequenceIterator keys = getter.iterate(c2); keys != null; )
				{
					net.sf.saxon.om.Item key;
					if((key = keys.next()) == null)
					{
						break;
					}					
					net.sf.saxon.om.AtomicSequence atomizedKeys = key.atomize();
					java.util.Iterator j = searchValues.iterator();
					while(j.hasNext())
					{
						net.sf.saxon.value.AtomicValue searchKey;
						searchKey = (net.sf.saxon.value.AtomicValue)(object)j.next();
						{
							// A fresh iterator over the atomized keys is made for each search
							// value, so every key is compared with every search value. For
							// example, with search values {1, 2} and an item whose keys are (2,
							// 3), the pairs tried are 2 and 1, 3 and 1, then 2 and 2, which
							// matches and adds the item.
							java.util.Iterator k = atomizedKeys.iterator();
							while(k.hasNext())
							{
								net.sf.saxon.value.AtomicValue searchResult;
								searchResult = (net.sf.saxon.value.AtomicValue)(object)k.next();
								if(eq.compare(searchResult, searchKey))
								{
									if(INVERT != 0)
									{
										return net.sf.saxon.tree.iter.SingletonIterator.makeIterator(value[i]);
									}
									else
									{
										result.add((Object)value[i]);
										goto nextItem;
									}
								}
							}
						}
					}
				}
				nextItem: ;
			}
			// Matches are returned in stored order, not in search-value order.
			return new net.sf.saxon.tree.iter.ListIterator(result);
		}

		/// <summary>
		/// Passed to forEachOrFail, it appends each search item to the shared list through
		/// addSearchValue.
		/// </summary>
		private sealed class SearchValueCollector : net.sf.saxon.om.ItemConsumer
		{
			private readonly java.util.List searchValues;
			internal SearchValueCollector(java.util.List searchValues1)
			{
				this.searchValues = searchValues1;
			}

			public void accept(net.sf.saxon.om.Item item)
			{
				SmallSearchableValue.addSearchValue(this.searchValues, item);
			}
		}

		/// <summary>
		/// Holds the child context c2, so general comparisons run in the same context used to
		/// evaluate the getter.
		/// </summary>
		private sealed class GeneralEqualityComparer : SmallSearchableValue.EqualityComparer
		{
			private readonly net.sf.saxon.expr.sort.AtomicComparer comparator;

			private readonly net.sf.saxon.expr.XPathContext context;

			private readonly net.sf.saxon.expr.Expression getter;

			internal GeneralEqualityComparer(net.sf.saxon.expr.sort.AtomicComparer comparator1, net.sf.saxon.expr.XPathContext c21, net.sf.saxon.expr.Expression getter1)
			{
				this.comparator = comparator1;
				this.context = c21;
				this.getter = getter1;
			}

			public bool compare(net.sf.saxon.value.AtomicValue searchResult, net.sf.saxon.value.AtomicValue searchKey)
			{
				return SmallSearchableValue.generalCompare(comparator, context, getter, searchResult, searchKey);
			}
		}

		private sealed class ValueEqualityComparer : SmallSearchableValue.EqualityComparer
		{
			private readonly net.sf.saxon.expr.sort.AtomicComparer comparator;

			internal ValueEqualityComparer(net.sf.saxon.expr.sort.AtomicComparer comparator2)
			{
				this.comparator = comparator2;
			}

			public bool compare(net.sf.saxon.value.AtomicValue searchResult, net.sf.saxon.value.AtomicValue searchKey)
			{
				return SmallSearchableValue.valueCompare(comparator, searchResult, searchKey);
			}
		}

		internal interface EqualityComparer
		{
			[ThrowsAttribute(new string[] {
                "net.sf.saxon.trans.XPathException"
            })]
			bool compare(net.sf.saxon.value.AtomicValue p0, net.sf.saxon.value.AtomicValue p1);
		}
	}
}
