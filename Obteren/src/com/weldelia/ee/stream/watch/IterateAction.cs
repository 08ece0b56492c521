/*
 * Adds early termination and completion handling for an iterate instruction to the for-each
 * streaming action. open first processes the instruction's initial expression into the next
 * outputter. After each appended item and each parent end event, the action checks whether the
 * body requested a break, and if so it tells the terminator to stop. Once broken, every further
 * event is ignored. close runs the on-completion expression only when no break happened, then
 * resets the flag.
 */
using System.Runtime.CompilerServices;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.om;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.om;
using net.sf.saxon.s9api;

namespace com.weldelia.ee.stream.watch
{
	public class IterateAction : ForEachAction
	{
		/// <summary>
		/// Walks up the caller contexts to the nearest major context. That context's pending
		/// tail-call information is a BreakInstr when the body executed a break. The loop assumes
		/// such a context exists in the chain.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			57, 103, 104, 137, 103, 103, 168, 103, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void checkForBreakInstruction()
		{
			XPathContext xpathContext = getContext();
			while (!(xpathContext is XPathContextMajor))
			{
				xpathContext = xpathContext.getCaller();
			}
			XPathContextMajor xpathContextMajor = (XPathContextMajor)xpathContext;
			TailCallLoop.TailCallInfo tailCallInfo = xpathContextMajor.getTailCallInfo();
			if (tailCallInfo is BreakInstr)
			{
				broken = true;
				terminator.terminate();
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 183, 103, 103, 103, 124, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void open(Terminator terminator)
		{
			base.open(terminator);
			// The terminator is stored because checkForBreakInstruction needs it to stop the
			// stream.
			this.terminator = terminator;
			XPathContext xpathContext = getContext();
			((IterateInstr)getExpression()).getInitiallyExp().process(getNextOutputter(), xpathContext);
			makeBodyContext();
		}

		[LineNumberTable(new byte[]
		{
			13, 136, 130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Receiver startSelectedParentNode(FleetingParentNode node, Location locationId)
		{
			if (broken)
			{
				return null;
			}
			return base.startSelectedParentNode(node, locationId);
		}

		[LineNumberTable(new byte[]
		{
			29, 136, 129, 103, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void append(Item it)
		{
			if (broken)
			{
				return;
			}
			base.append(it);
			checkForBreakInstruction();
		}

		[LineNumberTable(new byte[]
		{
			48, 136, 129, 103, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void endSelectedParentNode(Location locationId)
		{
			if (broken)
			{
				return;
			}
			base.endSelectedParentNode(locationId);
			checkForBreakInstruction();
		}

		[LineNumberTable(new byte[]
		{
			72, 136, 113, 109, 140, 103, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void close()
		{
			// broken is reset whatever the outcome, leaving the action unbroken for a later open.
			if (!broken)
			{
				Expression onCompletion = ((IterateInstr)getExpression()).getOnCompletion();
				SequenceIterator sequenceIterator = onCompletion.iterate(getContext());
				ItemFeed.processItems(sequenceIterator, getNextOutputter());
			}
			broken = false;
			base.close();
		}

		[LineNumberTable(new byte[]
		{
			159, 178, 237, 59, 231, 70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IterateAction(WatchManager watchManager, Expression expression, ItemFeed result, XPathContext context)
			: base(watchManager, expression, result, context)
		{
			broken = false;
		}

		/// <summary>
		/// Set by checkForBreakInstruction and checked by every event method before doing anything.
		/// </summary>
		internal bool broken;

		internal Terminator terminator;
	}
}
