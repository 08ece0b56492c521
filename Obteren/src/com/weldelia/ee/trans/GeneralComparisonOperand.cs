/*
 * Evaluates one operand of a general comparison into a set of ints. Each int is the hash code of
 * the collation key of one item's string value under the given collator. Values that the collator
 * treats as equal give equal keys and so land on the same int. Different values can still collide,
 * so sharing an int does not prove a match.
 */
namespace com.weldelia.ee.trans
{
	using StringCollator = net.sf.saxon.lib.StringCollator;
	using Expression = net.sf.saxon.expr.Expression;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using Item = net.sf.saxon.om.Item;
	using ItemConsumer = net.sf.saxon.om.ItemConsumer;
	using SequenceIterator = net.sf.saxon.om.SequenceIterator;
	using Cardinality = net.sf.saxon.value.Cardinality;
	using IntEmptySet = net.sf.saxon.z.IntEmptySet;
	using IntHashSet = net.sf.saxon.z.IntHashSet;
	using IntSet = net.sf.saxon.z.IntSet;
	using IntSingletonSet = net.sf.saxon.z.IntSingletonSet;
	using Modifiers = IKVM.Attributes.Modifiers;
	using ModifiersAttribute = IKVM.Attributes.ModifiersAttribute;
	using ThrowsAttribute = IKVM.Attributes.ThrowsAttribute;
	using EditorBrowsableAttribute = System.ComponentModel.EditorBrowsableAttribute;
	using EditorBrowsableState = System.ComponentModel.EditorBrowsableState;
	

	public partial class GeneralComparisonOperand : Characteristic
	{
	    
		
		public GeneralComparisonOperand(StringCollator collator, Expression exp)
		{
			this.collator = collator;
			this.exp = exp;
			// Whether the operand may hold many items is decided once, from its static
			// cardinality. That choice fixes which branch evaluate takes.
			this.multiValued = Cardinality.allowsMany(exp.getCardinality());
		}
		
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public virtual IntSet evaluate(XPathContext context)
		{
			IntSet outputs;
			if (this.multiValued)
			{
				// Every item of the sequence is hashed into one set, so duplicates collapse. An
				// empty sequence gives an empty set.
				SequenceIterator si = this.exp.iterate(context);
				IntHashSet hashOutputs = new IntHashSet();
				si.forEachOrFail(new ItemConsumerAnonymousInnerClassHelper(this, hashOutputs));
				outputs = hashOutputs;
			}
			else
			{
				Item si = this.exp.evaluateItem(context);
				// A null item means an empty result, which is turned into the shared empty set.
				if (si == null)
				{
					outputs = IntEmptySet.getInstance();
				}
				else
				{
					// A single value gives a set with exactly one member.
					outputs = new IntSingletonSet(this.collator.getCollationKey(si.getStringValueCS()).GetHashCode());
				}
			}
			return outputs;
		}
		
		private class ItemConsumerAnonymousInnerClassHelper : ItemConsumer
		{
			private readonly GeneralComparisonOperand outerInstance;

			private IntHashSet outputs;

			public ItemConsumerAnonymousInnerClassHelper(GeneralComparisonOperand outerInstance, IntHashSet outputs)
			{
				this.outerInstance = outerInstance;
				this.outputs = outputs;
			}

			public virtual void accept(Item item)
			{
				outerInstance.add(outputs, item);
			}
		}
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object __n7d2088e8d78f07ede44f49e4(XPathContext xpc)
		{
			IntSet test = this.evaluate(xpc);
			return test;
		}
		
		private void  add(IntHashSet outputs, Item item)
		{
			outputs.add(this.collator.getCollationKey(item.getStringValueCS()).GetHashCode());
		}
		
		public override int hashCode()
		{
			// Only the expression feeds the hash. equals also compares collators, so two operands
			// differing only in collator share a hash but are not equal.
			return this.exp.hashCode();
		}
		
		public override bool equals(object obj)
		{
			if (!(obj is GeneralComparisonOperand))
			{
				return false;
			}
			return this.exp.isEqual(((GeneralComparisonOperand) obj).exp) && this.collator.Equals(((GeneralComparisonOperand) obj).collator);
		}
		
		public override string toString()
		{
			return this.exp.ToString();
		}
	}
}
