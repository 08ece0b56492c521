/*
 * Returns every item of the first argument whose key is greatest, or least when the function is
 * named "lowest", keeping ties in input order. The key comes from the optional second-argument
 * function, or from data#1 when only one argument is given. Keys are compared using the default
 * collation. Items whose key is empty or NaN are skipped, and untyped keys are compared as
 * doubles.
 */
using System;

namespace com.weldelia.functions.extfn
{
	public class HighestOrLowest : net.sf.saxon.functions.SystemFunction
	{
		public HighestOrLowest()
		{
		}

		public override net.sf.saxon.om.Sequence call(net.sf.saxon.expr.XPathContext context, net.sf.saxon.om.Sequence[] arguments)
		{
			net.sf.saxon.Configuration configuration = context.getConfiguration();
			net.sf.saxon.om.Function function;
			if (arguments.Length == 2)
			{
				function = (net.sf.saxon.om.Function)arguments[1].head();
			}
			else
			{
				function = (net.sf.saxon.om.Function)configuration.makeSystemFunction("data", 1);
			}
			net.sf.saxon.om.Sequence[] array = new net.sf.saxon.om.Sequence[1];
			net.sf.saxon.value.AtomicValue atomicValue = null;
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			// The collation is the static context's default collation; an unknown name fails with
			// FOCH0002 before any item is read.
			net.sf.saxon.lib.StringCollator collation = configuration.getCollation(getRetainedStaticContext().getDefaultCollationName());
			if (collation == null)
			{
				net.sf.saxon.trans.XPathException ex = new net.sf.saxon.trans.XPathException("Unknown collation " + getRetainedStaticContext().getDefaultCollationName());
				ex.setErrorCode("FOCH0002");
				throw ex;
			}
			net.sf.saxon.expr.sort.AtomicComparer comparer = new net.sf.saxon.expr.sort.GenericAtomicComparer(collation, context);
			// The wrapper reverses the sign of each comparison, so the same "greater replaces"
			// loop below keeps the smallest key instead.
			if (getFunctionName().getLocalPart().Equals("lowest"))
			{
				comparer = new net.sf.saxon.expr.sort.DescendingComparer(comparer);
			}
			net.sf.saxon.om.SequenceIterator sequenceIterator = arguments[0].iterate();
			net.sf.saxon.om.Item item;
			while ((item = sequenceIterator.next()) != null)
			{
				array[0] = item;
				net.sf.saxon.om.Sequence sequence = net.sf.saxon.functions.SystemFunction.dynamicCall(function, context, array);
				// Only the first item of the key function's result is used, and an empty result
				// drops the item entirely.
				net.sf.saxon.om.Item item2 = sequence.head();
				if (item2 == null)
				{
					continue;
				}
				if (!(item2 is net.sf.saxon.value.AtomicValue))
				{
					throw new net.sf.saxon.trans.XPathException("Result of function supplied as second argument to " + getFunctionName().getDisplayName() + " must be an atomic value", "XPTY0004");
				}
				net.sf.saxon.value.AtomicValue atomicValue2 = (net.sf.saxon.value.AtomicValue)sequence.head();
				// Untyped keys become doubles, so "10" ranks above "9" rather than below it as a
				// string comparison would place it.
				if (atomicValue2 is net.sf.saxon.value.UntypedAtomicValue)
				{
					net.sf.saxon.type.StringToDouble stringToDoubleConverter = context.getConfiguration().getConversionRules().getStringToDoubleConverter();
					double num = stringToDoubleConverter.stringToNumber(atomicValue2.getStringValueCS());
					atomicValue2 = new net.sf.saxon.value.DoubleValue(num);
				}
				if (atomicValue2.isNaN())
				{
					continue;
				}
				if (!atomicValue2.getPrimitiveType().isOrdered(false))
				{
					net.sf.saxon.trans.XPathException ex = new net.sf.saxon.trans.XPathException("Type " + atomicValue2.getPrimitiveType() + " is not an ordered type");
					ex.setErrorCode("FORG0006");
					ex.setIsTypeError(true);
					ex.setXPathContext(context);
					throw ex;
				}
				// Trace for highest with keys 3, 5, 5: the first item starts the list with key 3.
				// The key 5 compares greater, so the list is cleared and holds the second item.
				// The next 5 ties and is appended, giving the second and third items.
				if (atomicValue == null)
				{
					arrayList.add(item);
					atomicValue = atomicValue2;
				}
				else
				{
					int value;
					// A cast failure inside the comparer means the two keys have types that can't
					// be compared with each other, such as a string and a number, so it is
					// reported as FORG0006.
					try
					{
						value = comparer.compareAtomicValues(atomicValue2, atomicValue);
					}
					catch (global::System.Exception ex3) when (ex3 is global::java.lang.ClassCastException || ex3 is global::System.InvalidCastException)
					{
						throw new net.sf.saxon.trans.XPathException("Keys computed for " + getFunctionName().getDisplayName() + " are not comparable", "FORG0006");
					}
					if (value > 0)
					{
						arrayList.clear();
						arrayList.add(item);
						atomicValue = atomicValue2;
					}
					else if (value == 0)
					{
						arrayList.add(item);
					}
				}
			}
			return new net.sf.saxon.value.SequenceExtent(arrayList);
		}
	}
}
