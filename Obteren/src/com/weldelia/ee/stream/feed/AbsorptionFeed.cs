/*
 * Keeps output in order while selected nodes are gathered into values that finish later. When a
 * selected parent node starts, a subclass-made PendingItem reserves a slot in
 * valuesReadyToBeOutput and supplies a receiver for the node's events. Grounded items appended
 * meanwhile are queued behind that slot, or written straight through when nothing is pending. When
 * the outermost pending node ends, every slot is written to the next outputter in order and the
 * list is emptied. Subclasses supply makePendingItem and processGroundedItem, while the start/end
 * pair is sealed and relies on starts and ends nesting.
 */
using IKVM.Attributes;
using System;
using java.util;
using net.sf.saxon.expr;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.value;
using com.weldelia.ee.stream.om;
using com.weldelia.ee.stream.watch;

namespace com.weldelia.ee.stream.feed
{
    public abstract class AbsorptionFeed : GroundedItemFeed
    {
        /// <summary>
        /// A value being gathered from one selected node, with sequenceNr as its slot in
        /// valuesReadyToBeOutput. getGatherer receives the node's events and deliver returns the
        /// finished value. rollback is called by setHasFailed when this is the innermost pending
        /// item.
        /// </summary>
        public abstract class PendingItem : Object
        {
            [LineNumberTable(new byte[]
            {
                97,
                104,
                103
            })]
            public PendingItem(int sequenceNr)
            {
                this.sequenceNr = sequenceNr;
            }

            [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
            public abstract Sequence deliver();

            [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
            public abstract Receiver getGatherer();

            public abstract void rollback();

            public virtual int getSequenceNr()
            {
                return this.sequenceNr;
            }

            internal int sequenceNr;
        }

        /// <summary>
        /// i is the slot index the new item must report from getSequenceNr; it equals the list size
        /// at the moment the node starts.
        /// </summary>
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        protected internal abstract AbsorptionFeed.PendingItem makePendingItem(int i, FleetingParentNode fpn);

        [LineNumberTable(new byte[]
        {
            159,
            179,
            234,
            59,
            107,
            236,
            69
        })]
        public AbsorptionFeed(ItemFeed result, XPathContext context)
            : base(result, context)
        {
            this.valuesUnderConstructionStack = new Stack();
            this.valuesReadyToBeOutput = new ArrayList(5);
        }

        [LineNumberTable(new byte[]
        {
            159,
            191,
            115,
            109,
            113
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public sealed override Receiver startSelectedParentNode(FleetingParentNode node, net.sf.saxon.s9api.Location locationId)
        {
            // Example: with two values already queued, the new item gets sequenceNr 2. The add
            // below then holds index 2 with StringValue.aqqo until endSelectedParentNode replaces
            // it.
            AbsorptionFeed.PendingItem pendingItem = this.makePendingItem(this.valuesReadyToBeOutput.size(), node);
            this.valuesUnderConstructionStack.push(pendingItem);
            this.valuesReadyToBeOutput.add(StringValue.aqqo);
            // The caller sends the node's events to this gatherer rather than to the feed.
            return pendingItem.getGatherer();
        }

        [LineNumberTable(new byte[]
        {
            25,
            107,
            113,
            135,
            147,
            109,
            103,
            127,
            2,
            109,
            98,
            173
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public sealed override void endSelectedParentNode(net.sf.saxon.s9api.Location locationId)
        {
            // After a failure nothing is popped or written, and the stack and queued values are
            // left as they are.
            if (!this.hasFailed())
            {
                // The innermost start ends first, so the popped item belongs to the node that is
                // closing.
                AbsorptionFeed.PendingItem pendingItem = (AbsorptionFeed.PendingItem)this.valuesUnderConstructionStack.pop();
                int sequenceNr = pendingItem.getSequenceNr();
                this.valuesReadyToBeOutput.set(sequenceNr, pendingItem.deliver());
                // Writing waits for the outermost node. Example: start A takes slot 0, append x
                // takes slot 1 and start B takes slot 2. End B fills slot 2, but A is still
                // pending, so nothing is written. End A fills slot 0 and empties the stack, so A's
                // value, x and B's value go out in that order.
                if (this.valuesUnderConstructionStack.isEmpty())
                {
                    Outputter nextOutputter = this.getNextOutputter();
                    var iterator = this.valuesReadyToBeOutput.iterator();
                    while (true)
                    {
                        if (!iterator.hasNext())
                        {
                            break;
                        }
                        Sequence seq = (Sequence)iterator.next();
                        ItemFeed.processItems(seq.iterate(), nextOutputter);
                    }
                    // Clearing resets the indices, so the next pending item starts again at slot
                    // 0.
                    this.valuesReadyToBeOutput.clear();
                }
            }
        }

        [LineNumberTable(new byte[]
        {
            53,
            104,
            104,
            104,
            109,
            211,
            205
        })]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override void append(Item item)
        {
            if (!this.hasFailed())
            {
                // processGroundedItem may itself mark the feed failed, hence the second check
                // before output.
                Sequence sequence = this.processGroundedItem(item);
                if (!this.hasFailed())
                {
                    // With nothing pending, the value can go out at once without breaking order;
                    // otherwise it waits behind the pending slots.
                    if (this.valuesUnderConstructionStack.isEmpty())
                    {
                        ItemFeed.processItems(sequence.iterate(), this.getNextOutputter());
                    }
                    else
                    {
                        this.valuesReadyToBeOutput.add(sequence);
                    }
                }
            }
        }

        [LineNumberTable(new byte[]
        {
            80,
            109,
            113,
            134,
            104
        })]
        public override void setHasFailed()
        {
            // Only the innermost pending item is rolled back; outer ones stay on the stack.
            if (!this.valuesUnderConstructionStack.isEmpty())
            {
                AbsorptionFeed.PendingItem pendingItem = (AbsorptionFeed.PendingItem)this.valuesUnderConstructionStack.peek();
                pendingItem.rollback();
            }
            base.setHasFailed();
        }

        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        protected internal abstract Sequence processGroundedItem(Item i);

        //
        // Instance Fields
        //
        [Signature("Ljava/util/Stack<Lcom/weldelia/ee/stream/feed/AbsorptionFeed$PendingItem;>;")]
        private Stack valuesUnderConstructionStack;
        /// <summary>
        /// Initial capacity 5. Holds reserved slots, delivered values and queued grounded values,
        /// in output order.
        /// </summary>
        [Signature("Ljava/util/List<Lnet/sf/saxon/om/Sequence;>;")]
        internal List valuesReadyToBeOutput;
    }
}
