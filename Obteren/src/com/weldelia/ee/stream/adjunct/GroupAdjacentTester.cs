/*
 * Finds group boundaries by adjacent key. For each item, notifyItem evaluates the grouping key in
 * the local context and turns each atomic value into a comparable key, using the expression's
 * collation and the context's implicit timezone. It then compares that list with the list from the
 * previous item. A different list, or the first item, returns true and records the new key.
 */
namespace com.weldelia.ee.stream.adjunct
{
	public class GroupAdjacentTester : com.weldelia.ee.stream.adjunct.GroupBoundaryTester
	{
		[IKVM.Attributes.Signature("Ljava/util/List<Lnet/sf/saxon/expr/sort/AtomicMatchKey;>;")]
		private global::java.util.List currentGroupingComparisonKey;
		
		private net.sf.saxon.lib.StringCollator collator;
		
		private net.sf.saxon.om.AtomicSequence currentGroupingKey;
		
		private int implicitTimezone;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 175, 106, 108, 108
			})]
		public GroupAdjacentTester(net.sf.saxon.expr.instruct.ForEachGroup expression, net.sf.saxon.expr.XPathContext context):base(expression, context)
		{
			// The collation and the timezone are captured once, so every item's keys are compared
			// under the same settings.
			collator = expression.getCollation();
			implicitTimezone = context.getImplicitTimezone();
		}
		
		public virtual net.sf.saxon.om.AtomicSequence getCurrentGroupingKey()
		{
			return currentGroupingKey;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 190, 108, 102, 109, 103, 127, 0, 
				123, 98, 124, 103, 100, 135
			})]
		public override bool notifyItem()
		{
			net.sf.saxon.expr.Expression keyDef = getControllingExpression().getGroupingKey();
			global::java.util.ArrayList thisGroupingComparisonKey = new global::java.util.ArrayList();
			net.sf.saxon.om.SequenceIterator keys = keyDef.iterate(getLocalContext());
            // All key values are read into an AtomicArray first, so the same values serve both for
            // the comparison list and as the stored grouping key.
            net.sf.saxon.om.AtomicArray v = new net.sf.saxon.om.AtomicArray(keys);
			global::java.util.Iterator iter4 = v.iterator();
			while (iter4.hasNext())
			{
				net.sf.saxon.value.AtomicValue k = (net.sf.saxon.value.AtomicValue) iter4.next();
				thisGroupingComparisonKey.add(k.getXPathComparable(false, collator, implicitTimezone));
			}
			// The result is true when no earlier key exists or the lists differ. Example: keys a,
			// a, b give true, false, true.
			bool result = !(currentGroupingComparisonKey != null && currentGroupingComparisonKey.equals(thisGroupingComparisonKey));
			// The comparison list is replaced on every call, so each item is compared only with
			// the one just before it.
			currentGroupingComparisonKey = thisGroupingComparisonKey;
			if (result)
			{
				// Only changes when a group starts, and it keeps the atomic values rather than
				// their comparable forms.
				currentGroupingKey = v;
			}
			return result;
		}
	}
}
