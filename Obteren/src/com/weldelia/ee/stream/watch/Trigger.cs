/*
 * Applies a pattern-based watch during streaming and hands whatever it selects to an ItemFeed.
 * Selected parent nodes go to the feed's start and end calls, single items go to append, and open
 * and close pass straight through. Pattern matching always uses the context supplied at
 * construction rather than the caller's. When the anchor node is of kind 9, open swaps the
 * caller's terminator for one that aborts parsing.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.om;
using net.sf.saxon.expr;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
namespace com.weldelia.ee.stream.watch
{
	public class Trigger : PatternWatch
	{
		internal class DocumentTerminator : Terminator
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal Trigger trigger;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(60)]
			internal DocumentTerminator(Trigger trigger)
			{
				this.trigger = trigger;
			}

			[Throws(new string[] { "net.sf.saxon.trans.QuitParsingException" })]
			[LineNumberTable(63)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void terminate()
			{
				bool flag = false;
				throw new QuitParsingException(flag);
			}
		}

		private ItemFeed action;

		private XPathContext selectionContext;

		private bool matchCurrentGroup;

		[LineNumberTable(new byte[] { 159, 169, 232, 61, 199, 103, 103, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Trigger(Pattern selection, ItemFeed action, XPathContext selectionContext)
		{
			// Cleared before setSelection runs, because setSelection can only set the flag and
			// never clears it.
			matchCurrentGroup = false;
			this.action = action;
			this.selectionContext = selectionContext;
			setSelection(selection);
		}

		public virtual void setMatchCurrentGroup(bool matchCurrentGroup)
		{
			bool flag = matchCurrentGroup;
			this.matchCurrentGroup = flag;
		}

		public virtual ItemFeed getAction()
		{
			return action;
		}

		public virtual bool isMatchCurrentGroup()
		{
			return matchCurrentGroup;
		}

		[LineNumberTable(new byte[] { 93, 103, 104, 137 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setSelection(Pattern selection)
		{
			base.setSelection(selection);
			// A later selection whose pattern does not match the current group leaves an earlier
			// true flag in place.
			if (selection.matchesCurrentGroup())
			{
				setMatchCurrentGroup(true);
			}
		}

		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[LineNumberTable(39)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool matchesNode(FleetingNode node, XPathContext context)
		{
			// The context argument is ignored; the pattern is evaluated with selectionContext,
			// which was fixed when the Trigger was built.
			return base.matchesNode(node, selectionContext);
		}

		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[LineNumberTable(new byte[] { 8, 103, 109, 232, 71, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void open(Terminator terminator)
		{
			// The anchor must already be set when open is called for the replacement to happen,
			// and StreamWatch sets it before registering the trigger. With no anchor, or an anchor
			// of another kind, the caller's terminator reaches the feed unchanged.
			FleetingParentNode anchorNode = getAnchorNode();
			if (anchorNode != null && anchorNode.getNodeKind() == 9)
			{
				terminator = new DocumentTerminator(this);
			}
			action.open(terminator);
		}

		[LineNumberTable(85)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override Receiver startSelectedParentNode(FleetingParentNode node, Location locationId)
		{
			// Whatever Receiver the feed returns is passed back, so the feed decides what consumes
			// the node's content.
			return action.startSelectedParentNode(node, locationId);
		}

		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[LineNumberTable(new byte[] { 48, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void endSelectedParentNode(Location locationId)
		{
			action.endSelectedParentNode(locationId);
		}

		[LineNumberTable(new byte[] { 60, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void processItem(Item item)
		{
			action.append(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[LineNumberTable(new byte[] { 70, 109 })]
		public override void close()
		{
			action.close();
		}
	}
}
