/*
 * Base class for watches defined by a selection pattern and an anchor node. A streamed node
 * matches when the pattern matches it beneath the anchor, and the watch reports interest in a node
 * kind when the pattern's type overlaps that kind. The default open, processItem and close do
 * nothing, so subclasses override only the events they handle.
 */
using System.Runtime.CompilerServices;
using com.weldelia.ee.stream.om;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.tree.iter;
using net.sf.saxon.type;

namespace com.weldelia.ee.stream.watch
{
	public abstract class PatternWatch : AbstractWatch
	{
		public virtual Pattern getSelection()
		{
			return selection;
		}

		[LineNumberTable(34)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool matchesNode(FleetingNode node, XPathContext context)
		{
			// Because getAnchorNode is sealed, the anchor here is always the value last given to
			// setAnchorNode, which is null until that is first called.
			return getSelection().matchesBeneathAnchor(node, getAnchorNode(), context);
		}

		[LineNumberTable(43)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool matchesNodesOfKind(UType kind)
		{
			return getSelection().getUType().overlaps(kind);
		}

		public virtual void setSelection(Pattern selection)
		{
			this.selection = selection;
		}

		public sealed override FleetingParentNode getAnchorNode()
		{
			return anchor;
		}

		public override void setAnchorNode(FleetingParentNode anchor)
		{
			this.anchor = anchor;
		}

		[LineNumberTable(new byte[]
		{
			159, 166, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PatternWatch()
		{
		}

		public override void open(Terminator terminator)
		{
		}

		public override void processItem(Item item)
		{
		}

		public override void close()
		{
		}

		private Pattern selection;

		private FleetingParentNode anchor;
	}
}
