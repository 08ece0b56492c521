/*
 * Builds a map from keys to items. Each item of the first argument is passed to the
 * second-argument function, the result is atomized, and the item is filed under every key
 * produced. Items under one key keep their input order.
 */
using System;

namespace com.weldelia.functions.extfn
{
	public class Index : net.sf.saxon.functions.SystemFunction
	{
		public Index()
		{
		}

		public override net.sf.saxon.om.Sequence call(net.sf.saxon.expr.XPathContext context, net.sf.saxon.om.Sequence[] arguments)
		{
			net.sf.saxon.om.Item item = arguments[1].head();
			// A second argument wrapping a prepared expression is rejected with its own message.
			// Any other value that isn't a function falls through to the generic error at the end.
			if (item is net.sf.saxon.value.ExternalObject && ((net.sf.saxon.value.ExternalObject)item).getObject() is global::com.weldelia.functions.saxon.Evaluate.PreparedExpression)
			{
				throw new net.sf.saxon.trans.XPathException("The function saxon:index() has changed to expect a function as its second argument");
			}
			if (item is net.sf.saxon.om.Function)
			{
				net.sf.saxon.om.Function function = (net.sf.saxon.om.Function)item;
				net.sf.saxon.ma.map.HashTrieMap hashTrieMap = new net.sf.saxon.ma.map.HashTrieMap();
				net.sf.saxon.om.Sequence[] array = net.sf.saxon.om.SequenceTool.makeSequenceArray(1);
				net.sf.saxon.om.SequenceIterator sequenceIterator = arguments[0].iterate();
				net.sf.saxon.om.Item item2;
				while ((item2 = sequenceIterator.next()) != null)
				{
					array[0] = item2;
					net.sf.saxon.om.Sequence sequence = net.sf.saxon.functions.SystemFunction.dynamicCall(function, context, array);
					net.sf.saxon.tree.iter.AtomizingIterator atomizingIterator = new net.sf.saxon.tree.iter.AtomizingIterator(sequence.iterate());
					net.sf.saxon.value.AtomicValue atomicValue;
					while ((atomicValue = (net.sf.saxon.value.AtomicValue)atomizingIterator.next()) != null)
					{
						// A key's value grows in three stages. It is first absent, then holds a
						// single item, then becomes a Chain of both materialized items. Later
						// items are appended to that Chain in place.
						net.sf.saxon.om.GroundedValue groundedValue = hashTrieMap.@get(atomicValue);
						if (groundedValue == null)
						{
							hashTrieMap.initialPut(atomicValue, item2);
						}
						else if (groundedValue is net.sf.saxon.om.Chain)
						{
							((net.sf.saxon.om.Chain)groundedValue).append(item2);
						}
						else
						{
							global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
							arrayList.add(groundedValue.materialize());
							arrayList.add(item2.materialize());
							hashTrieMap.initialPut(atomicValue, new net.sf.saxon.om.Chain(arrayList));
						}
					}
				}
				return hashTrieMap;
			}
			net.sf.saxon.trans.XPathException ex2 = new net.sf.saxon.trans.XPathException("Second argument of saxon:index must be a function item");
			ex2.setXPathContext(context);
			throw ex2;
		}
	}
}
