/*
 * Base for optimizers that sort rules by pattern: appliesTo tells whether an optimizer handles a
 * pattern, and process records a RuleEE in a map from Precondition to rule lists and in a map of
 * shared Characteristic objects. The helpers keep those maps consistent: one returns a single
 * shared instance for equal characteristics, and the other appends rules under a precondition,
 * creating the list on first use.
 */
using System;

namespace com.weldelia.ee.trans
{
	
	
	public abstract class PatternOptimizer:java.lang.Object
	{
		public abstract bool appliesTo(net.sf.saxon.pattern.Pattern p);
		
		[IKVM.Attributes.Signature("(Lcom/weldelia/ee/trans/RuleEE;Lnet/sf/saxon/pattern/Pattern;Ljava/util/Map<Lcom/weldelia/ee/trans/Precondition;Ljava/util/List<Lcom/weldelia/ee/trans/RuleEE;>;>;Ljava/util/Map<Lcom/weldelia/ee/trans/Characteristic;Lcom/weldelia/ee/trans/Characteristic;>;)V")]
		public abstract void  process(RuleEE ree, net.sf.saxon.pattern.Pattern p, java.util.Map m1, java.util.Map m2);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable((System.UInt16) 16)]
		public PatternOptimizer():base()
		{
		}
		
		/// <summary>
		/// Interns characteristics by mapping each one to itself: with equal c1 then c2, the first
		/// call stores and returns c1, and the second returns c1 as well; equality follows
		/// Characteristic's equals and hashCode.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Signature("(Ljava/util/Map<Lcom/weldelia/ee/trans/Characteristic;Lcom/weldelia/ee/trans/Characteristic;>;Lcom/weldelia/ee/trans/Characteristic;)Lcom/weldelia/ee/trans/Characteristic;")]
		[IKVM.Attributes.LineNumberTable(new byte[]{4, 109, 99, 105, 130})]
		protected internal virtual Characteristic allocateCharacteristic(java.util.Map characteristics, Characteristic newChic)
		{
			Characteristic existing = (Characteristic) characteristics.get(newChic);
			if (existing == null)
			{
				characteristics.put(newChic, newChic);
				return newChic;
			}
			else
			{
				return existing;
			}
		}
		
		/// <summary>
		/// Adding the same rule twice under one precondition lists it twice; a new precondition
		/// gets a fresh ArrayList with the rule as its first entry.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Signature("(Lcom/weldelia/ee/trans/RuleEE;Ljava/util/Map<Lcom/weldelia/ee/trans/Precondition;Ljava/util/List<Lcom/weldelia/ee/trans/RuleEE;>;>;Lcom/weldelia/ee/trans/Precondition;)V")]
		[IKVM.Attributes.LineNumberTable(new byte[]{14, 105, 149, 102, 104, 137})]
		protected internal virtual void  addPrecondition(RuleEE rule, java.util.Map preconditions, Precondition p)
		{
			if (preconditions.containsKey(p))
			{
				((java.util.List) preconditions.get(p)).add(rule);
			}
			else
			{
				java.util.ArrayList list = new java.util.ArrayList();
				list.add(rule);
				preconditions.put(p, list);
			}
		}
	}
}
