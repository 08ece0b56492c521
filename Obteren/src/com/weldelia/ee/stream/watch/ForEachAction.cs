/*
 * Evaluates a context-switching expression's action once for each streamed parent node it
 * receives. The constructor takes the action from the expression and records whether its sweep is
 * CONSUMING. open builds a minor body context whose ManualIterator carries the current node and
 * position. A non-consuming action is evaluated at once and its items are passed to the result. A
 * consuming action is run through a watch that comes from the inversion given to setInversion and
 * is anchored at the node.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.weldelia.ee.stream.om;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.tree.iter;
namespace com.weldelia.ee.stream.watch
{
    
    public class ForEachAction : com.weldelia.ee.stream.feed.ItemFeed
    {
        
        [LineNumberTable(new byte[]
        {
            159, 184, 140, 103, 113, 120
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ForEachAction(WatchManager watchManager, Expression expression, com.weldelia.ee.stream.feed.ItemFeed result, XPathContext context)
            : base(expression, result, context)
        {
            this.watchManager = watchManager;
            // The expression must be a ContextSwitchingExpression; the consuming test is done once
            // here and decides which path every node takes.
            this.action = ((ContextSwitchingExpression)expression).getActionExpression();
            this.actionIsConsuming = Streamability.getSweep(this.action) == Sweep.CONSUMING;
        }
        
        /// <summary>
        /// Read only on the consuming path, where it must be set before the first node arrives.
        /// </summary>
        public virtual void setInversion(Inversion inversion)
        {
            this.inversion = inversion;
        }
        
        [LineNumberTable(new byte[] { 34, 113, 102, 110 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void makeBodyContext()
        {
            // A minor context derived from the outer one carries the focus; the iterator is
            // advanced by hand for each node.
            this.bodyContext = this.getContext().newMinorContext();
            global::net.sf.saxon.tree.iter.ManualIterator manualIterator = new global::net.sf.saxon.tree.iter.ManualIterator();
            this.bodyContext.setCurrentIterator(manualIterator);
        }
        
        [LineNumberTable(new byte[] { 76, 113, 103, 200 })]
        [ThrowsAttribute(typeof(XPathException))]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void startSelectedNode(FleetingNode node)
        {
            global::net.sf.saxon.tree.iter.ManualIterator manualIterator = (global::net.sf.saxon.tree.iter.ManualIterator)this.bodyContext.getCurrentIterator();
            manualIterator.setContextItem(node);
            manualIterator.incrementPosition();
        }
        
        /// <summary>
        /// Does nothing at the end of a node; all per-node work happens when the node starts.
        /// </summary>
        [ThrowsAttribute(typeof(XPathException))]
        public override void endSelectedParentNode(Location locationId)
        {
        }
        
        protected internal virtual WatchManager getWatchManager()
        {
            return this.watchManager;
        }
        
        protected internal virtual Inversion getInversion()
        {
            return this.inversion;
        }
        
        protected internal virtual Expression getAction()
        {
            return this.action;
        }
        
        protected internal virtual bool isActionConsuming()
        {
            return this.actionIsConsuming;
        }
        
        protected internal virtual XPathContext getBodyContext()
        {
            return this.bodyContext;
        }
        
        [LineNumberTable(new byte[] { 29, 103, 104 })]
        [ThrowsAttribute(typeof(XPathException))]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void open(Terminator terminator)
        {
            base.open(terminator);
            this.makeBodyContext();
        }
        
        [LineNumberTable(new byte[]
        {
            54, 104, 103, 114, 121, 103, 109, 130, 113, 103,
            166, 114, 108
        })]
        [ThrowsAttribute(typeof(XPathException))]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override global::net.sf.saxon.@event.Receiver startSelectedParentNode(FleetingParentNode node, global::net.sf.saxon.s9api.Location locationId)
        {
            // The node becomes the context item and the position advances, so the action reads it
            // through the body context; each item the action yields goes to the result.
            if (!this.actionIsConsuming)
            {
                global::net.sf.saxon.tree.iter.ManualIterator manualIterator = (global::net.sf.saxon.tree.iter.ManualIterator)this.bodyContext.getCurrentIterator();
                manualIterator.setContextItem(node);
                manualIterator.incrementPosition();
                global::net.sf.saxon.om.SequenceIterator sequenceIterator = this.action.iterate(this.bodyContext);
                global::com.weldelia.ee.stream.feed.ItemFeed.processItems(sequenceIterator, this.getResult());
                return null;
            }
            // For a consuming action, the watch writes through a NoOpenOrCloseFeed in the body
            // context and is anchored at this node.
            this.startSelectedNode(node);
            global::com.weldelia.ee.stream.feed.NoOpenOrCloseFeed noOpenOrCloseFeed = new global::com.weldelia.ee.stream.feed.NoOpenOrCloseFeed(this.getResult(), this.bodyContext);
            Trigger watch = this.inversion.getWatch(this.watchManager, noOpenOrCloseFeed, this.bodyContext);
            watch.setAnchorNode(node);
            this.watchManager.addWatch(watch, true);
            return null;
        }
        
        [ThrowsAttribute(typeof(XPathException))]
        [LineNumberTable(new byte[] { 160, 71, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void close()
        {
            base.close();
        }
        
        /// <summary>
        /// Null until open runs, so node callbacks must come after open.
        /// </summary>
        protected internal XPathContext bodyContext;
        
        private WatchManager watchManager;
        
        private Expression action;
        
        private Inversion inversion;
        
        private bool actionIsConsuming;
    }
}
