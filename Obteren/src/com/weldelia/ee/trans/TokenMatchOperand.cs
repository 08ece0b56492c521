/*
 * Evaluates an operand for token matching. Each item's string value is split on whitespace, and
 * each token is turned into the hash code of its codepoint collation key. All the ints go into one
 * set. The chain runs from evaluate to the item consumer, then to add, then through the
 * tokenizer's consumer to addToken, with the same set and collator passed all the way down.
 */
namespace com.weldelia.ee.trans
{
	using Expression = net.sf.saxon.expr.Expression;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using CodepointCollator = net.sf.saxon.expr.sort.CodepointCollator;
	using StringCollator = net.sf.saxon.lib.StringCollator;
	using Item = net.sf.saxon.om.Item;
	using ItemConsumer = net.sf.saxon.om.ItemConsumer;
	using SequenceIterator = net.sf.saxon.om.SequenceIterator;
	using Whitespace = net.sf.saxon.value.Whitespace;
	using IntHashSet = net.sf.saxon.z.IntHashSet;
	using IntSet = net.sf.saxon.z.IntSet;
	using Consumer = java.util.function.Consumer;
	using Modifiers = IKVM.Attributes.Modifiers;
	using ModifiersAttribute = IKVM.Attributes.ModifiersAttribute;
	using ThrowsAttribute = IKVM.Attributes.ThrowsAttribute;
	using EditorBrowsableAttribute = System.ComponentModel.EditorBrowsableAttribute;
	using EditorBrowsableState = System.ComponentModel.EditorBrowsableState;
	

	public partial class TokenMatchOperand : Characteristic
	{
	    
		
		public TokenMatchOperand(Expression exp)
		{
			this.exp = exp;
		}
		
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public virtual IntSet evaluate(XPathContext context)
		{
			// Every item of the operand is tokenized, so an empty sequence gives an empty set.
			SequenceIterator si = this.exp.iterate(context);
			IntHashSet outputs = new IntHashSet();
			// Codepoint collation is always used here, so tokens compare by exact character codes.
			// No collator is passed in for this operand, unlike the general comparison operand.
			CodepointCollator cpCollator = CodepointCollator.getInstance();
			si.forEachOrFail(new ItemConsumerAnonymousInnerClassHelper(outputs, cpCollator));
			return outputs;
		}
		
		private class ItemConsumerAnonymousInnerClassHelper : ItemConsumer
		{
			private IntHashSet outputs;
			private StringCollator collator;

			public ItemConsumerAnonymousInnerClassHelper(IntHashSet outputs, StringCollator collator)
			{
				this.outputs = outputs;
				this.collator = collator;
			}

			public virtual void accept(Item item)
			{
				TokenMatchOperand.add(outputs, collator, item);
			}
		}
		
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Synthetic)]
		private static void  add(IntHashSet outputs, StringCollator collator, Item item)
		{
			// Whitespace.Tokenizer splits the string value, and each token reaches addToken as an
			// Item. A string made only of whitespace adds nothing.
			new Whitespace.Tokenizer(item.getStringValueCS()).forEach(new ConsumerAnonymousInnerClassHelper(outputs, collator));
		}
		
		private class ConsumerAnonymousInnerClassHelper : Consumer
		{
			private IntHashSet outputs;
			private StringCollator collator;

			public ConsumerAnonymousInnerClassHelper(IntHashSet outputs, StringCollator collator)
			{
				this.outputs = outputs;
				this.collator = collator;
			}

			public virtual void accept(object token)
			{
				TokenMatchOperand.addToken(outputs, collator, (Item) token);
			}

			public virtual Consumer andThen(Consumer after)
			{
				return Consumer.__n371e0bbe69d3da72c8a9571a(this, after);
			}
		}

		[Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Synthetic)]
		private static void  addToken(IntHashSet outputs, StringCollator collator, Item token)
		{
			// Duplicate tokens add the same int once. Different tokens whose key hashes collide
			// also share one entry.
			outputs.add(collator.getCollationKey(token.getStringValueCS()).GetHashCode());
		}
		
		public override int hashCode()
		{
			// hashCode and equals depend only on the expression, since the collator is always
			// codepoint.
			return this.exp.hashCode();
		}
		
		public override bool equals(object obj)
		{
			if (!(obj is TokenMatchOperand))
			{
				return false;
			}
			return this.exp.isEqual(((TokenMatchOperand) obj).exp);
		}
		
		public override string toString()
		{
			return this.exp.ToString();
		}
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object __n7d2088e8d78f07ede44f49e4(XPathContext xpc)
		{
			IntSet test = this.evaluate(xpc);
			return test;
		}
	}
}
