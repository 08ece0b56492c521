/*
 * Handles key constraints: every row checked for a key is also passed to each keyref watch
 * registered against that key. addKeyRef collects RefSelectorWatch objects. checkRow first runs
 * the inherited row check, then calls notifyActualKey on each registered watch in the order they
 * were added, passing the same row and location.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.sf.saxon;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;

namespace com.weldelia.ee.validate
{
	public class KeySelectorWatch : SelectorWatch
	{
		/// <summary>
		/// Keyref watches to notify, in registration order; duplicates are kept and would be
		/// notified once per registration.
		/// </summary>
		[SignatureAttribute("Ljava/util/List<Lcom/weldelia/ee/validate/RefSelectorWatch;>;")]
		private java.util.List keyrefs;

        [LineNumberTable(new byte[] { 159, 164, 234, 61, 204 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
		public KeySelectorWatch(ConstraintChecker checker, com.weldelia.ee.schema.IdentityConstraint uniqueConstraint) : base(checker, uniqueConstraint)
		{
			keyrefs = new java.util.ArrayList(4);
		}

		[LineNumberTable(new byte[]
		{
			159,
			176,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addKeyRef(RefSelectorWatch watch)
		{
			this.keyrefs.add(watch);
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			66,
			201,
			127,
			1,
			104,
			98
		})]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void checkRow(AtomicSequence[] currentRow, bool isTarget, Location locationId)
		{
			int k = (isTarget ? 1 : 0);
			// The bool-to-int-to-bool round trip does not change isTarget; the inherited check
			// runs before any keyref sees the row.
			base.checkRow(currentRow, k != 0, locationId);
			java.util.Iterator iterator = this.keyrefs.iterator();
			while (iterator.hasNext())
			{
				RefSelectorWatch refSelectorWatch = (RefSelectorWatch)(object)iterator.next();
				// Each keyref receives the same row array and location that the key check used.
				refSelectorWatch.notifyActualKey(currentRow, locationId);
			}
		}
    }
}
