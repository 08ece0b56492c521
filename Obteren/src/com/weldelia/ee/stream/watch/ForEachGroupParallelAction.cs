/*
 * Implements streamed xsl:for-each-group by routing each selected parent node into one or more
 * groups keyed by the grouping-key values. For each node, startSelectedParentNode evaluates the
 * key (getGroupingKey), then finds or creates a GroupInfo for each key list (makeNewGroup). It
 * then either streams the node's content into each group's feed, through a ForkingFeed when there
 * are several, or runs the body once when the group is new. Each group writes into its own event
 * buffer, and close replays those buffers downstream in order of first appearance. open must run
 * before any node arrives because it installs the iterator that key evaluation relies on.
 */
namespace com.weldelia.ee.stream.watch
{
#pragma warning disable 108, 109

    using System;

    public class ForEachGroupParallelAction : global::com.weldelia.ee.stream.watch.ForEachAction
    {
        /// <summary>
        /// Lookup relies on List equality: a composite key is one list of all the node's match
        /// keys, a simple key is a one-element list. Two nodes reach the same group exactly when
        /// their lists are equal element by element and in order.
        /// </summary>
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/HashMap<Ljava/util/List<Lnet/sf/saxon/expr/sort/AtomicMatchKey;>;Lcom/weldelia/ee/stream/watch/ForEachGroupParallelAction$GroupInfo;>;")]
        private global::java.util.HashMap groups;

        /// <summary>
        /// Holds the same GroupInfo objects as the map, in creation order; close walks this list,
        /// so group output follows first appearance rather than hash order.
        /// </summary>
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/List<Lcom/weldelia/ee/stream/watch/ForEachGroupParallelAction$GroupInfo;>;")]
        private global::java.util.List groupList;

        /// <summary>
        /// Starts at 1 and is post-incremented for each new group, so the first group's iterator
        /// gets 1, the second 2, and so on.
        /// </summary>
        private int groupSequence;

        /// <summary>
        /// A separate minor context made once; open replaces its current iterator, and every key
        /// evaluation reuses it.
        /// </summary>
        private global::net.sf.saxon.expr.XPathContext populationContext;

        /// <summary>
        /// Together with implicitTimezone, turns raw key values into comparable match keys, so
        /// group equality follows the collation and timezone in force when the action was built.
        /// </summary>
        private global::net.sf.saxon.lib.StringCollator collator;

        private int implicitTimezone;

        /// <summary>
        /// Non-null from the start of a consuming selected node until its end; getGroupingKey
        /// treats a non-null value as a nested selected node and throws.
        /// </summary>
        private global::com.weldelia.ee.stream.feed.ItemFeed currentItemFeed;

        /// <summary>
        /// When true, each node joins a single group keyed by all its key values; when false, it
        /// joins one group per distinct value.
        /// </summary>
        private bool compositeKeys;

        /// <summary>
        /// Overwritten by each selected node, so AnchorFilter always matches relative to the most
        /// recent node.
        /// </summary>
        private global::net.sf.saxon.om.NodeInfo anchorNode;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 25, 237, 43, 107, 107, 231, 84, 109, 108, 109, 108 })]
        public ForEachGroupParallelAction(global::com.weldelia.ee.stream.watch.WatchManager watchManager, global::net.sf.saxon.expr.instruct.ForEachGroup expression, global::com.weldelia.ee.stream.feed.ItemFeed result, global::net.sf.saxon.expr.XPathContext context)
            : base(watchManager, expression, result, context)
        {
            {
                groups = new global::java.util.HashMap();
                groupList = new global::java.util.ArrayList();
                groupSequence = 1;
                // Key evaluation changes this context's current iterator and position, which is
                // why it is a new minor context and not the one passed in.
                populationContext = context.newMinorContext();
                collator = expression.getCollation();
                implicitTimezone = context.getImplicitTimezone();
                compositeKeys = expression.isComposite();
            }
        }

        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)52)]
        internal static global::net.sf.saxon.om.NodeInfo getAnchorNode(global::com.weldelia.ee.stream.watch.ForEachGroupParallelAction action)
        {
            return action.anchorNode;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
        [global::IKVM.Attributes.SignatureAttribute("(Lnet/sf/saxon/om/Item;Ljava/util/List<Lnet/sf/saxon/expr/sort/AtomicMatchKey;>;)Lnet/sf/saxon/om/AtomicArray;")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 49, 104, 144, 113, 103, 102, 113, 109, 103, 127, 0, 123, 98 })]
        private global::net.sf.saxon.om.AtomicArray getGroupingKey(global::net.sf.saxon.om.Item item, global::java.util.List comparableKeys)
        {
            // A previous node's feed still being open means this node lies inside an earlier
            // selected node, and grouping such overlapping nodes is rejected.
            if (currentItemFeed != null)
            {
                string error = "xsl:for-each-group can't handle overlapping (crawling) nodes";
                throw new global::net.sf.saxon.trans.XPathException(error);
            }

            // The cast depends on open having installed a ManualIterator. Advancing its position
            // on each call means position() in the key expression counts selected nodes: 1 for the
            // first, 2 for the second.
            global::net.sf.saxon.tree.iter.ManualIterator mi = (global::net.sf.saxon.tree.iter.ManualIterator)populationContext.getCurrentIterator();
            mi.setContextItem(item);
            mi.incrementPosition();
            global::net.sf.saxon.expr.Expression groupBy = ((global::net.sf.saxon.expr.instruct.ForEachGroup)getExpression()).getGroupingKey();
            global::net.sf.saxon.om.SequenceIterator groupKeySequence = groupBy.iterate(populationContext);
            // Materialising the key sequence lets it be both walked here and returned to the
            // caller for display keys.
            global::net.sf.saxon.om.AtomicArray groupingKey = new global::net.sf.saxon.om.AtomicArray(groupKeySequence);
            global::java.util.Iterator iter = groupingKey.iterator();
            while (iter.hasNext())
            {
                global::net.sf.saxon.value.AtomicValue av = (global::net.sf.saxon.value.AtomicValue)iter.next();
                // Appended in the same order as the values, so comparableKeys entry j corresponds
                // to groupingKey.itemAt(j); startSelectedParentNode depends on this alignment.
                comparableKeys.add(av.getXPathComparable(false, collator, implicitTimezone));
            }

            return groupingKey;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.SignatureAttribute("(Lnet/sf/saxon/om/Item;Ljava/util/List<Lnet/sf/saxon/expr/sort/AtomicMatchKey;>;Lnet/sf/saxon/om/AtomicSequence;)Lcom/weldelia/ee/stream/watch/ForEachGroupParallelAction$GroupInfo;")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 160, 119, 103, 120, 241, 70, 113, 123, 104, 104, 104, 136, 135, 110, 109 })]
        private global::com.weldelia.ee.stream.watch.ForEachGroupParallelAction.GroupInfo makeNewGroup(global::net.sf.saxon.om.Item item, global::java.util.List comparableKeys, global::net.sf.saxon.om.AtomicSequence displayKeys)
        {
            // The argument is ignored by the GroupInfo constructor. The outputter buffers the
            // group's events so that close can replay them later.
            global::com.weldelia.ee.stream.watch.ForEachGroupParallelAction.GroupInfo info = new global::com.weldelia.ee.stream.watch.ForEachGroupParallelAction.GroupInfo((global::com.weldelia.ee.stream.watch.ForEachGroupParallelAction.AnchorFilter)null);
            info.outputter = new global::com.weldelia.ee.stream.adjunct.FeedToEventBuffer(getNextOutputter(), this, getContext());
            info.outputter.setPipelineConfiguration(getPipelineConfiguration());
            // Each group gets its own major thread context, so its current iterator and
            // current-group iterator stay separate from other groups and from the caller.
            global::net.sf.saxon.expr.XPathContextMajor axp = global::net.sf.saxon.expr.XPathContextMajor.newThreadContext((global::net.sf.saxon.expr.XPathContextMinor)getContext());
            global::com.weldelia.ee.stream.watch.ManualGroupIterator gi = new global::com.weldelia.ee.stream.watch.ManualGroupIterator(item, groupSequence++);
            // current-grouping-key() sees the original atomic values (displayKeys), while
            // comparableKeys serve only as the map key.
            gi.setCurrentGroupingKey(displayKeys);
            gi.startNewCurrentGroup(item);
            axp.setCurrentIterator(gi);
            axp.setCurrentGroupIterator(gi);
            info.bodyContext = axp;
            // The group is registered both for lookup and in creation order; leaving out either
            // would break later nodes finding it or close replaying it.
            groups.put(comparableKeys, info);
            groupList.add(info);
            return info;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 34, 103, 114 })]
        public override void open(global::com.weldelia.ee.stream.watch.Terminator terminator)
        {
            {
                // The ManualIterator is set after base.open; getGroupingKey casts the population
                // context's iterator to this type, so no node may be processed before open.
                base.open(terminator);
                populationContext.setCurrentIterator(new global::net.sf.saxon.tree.iter.ManualIterator());
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 77, 102, 105, 135, 98, 104, 103, 141, 113, 102, 114, 99, 127, 0, 107, 104, 106, 105, 143, 102, 162, 99, 103, 131, 127, 3, 127, 1, 116, 138, 109, 109, 100, 159, 3, 151, 137, 107, 103, 105, 112, 124, 105, 105, 105, 105, 148, 234, 70, 118, 137, 142, 185, 98, 105, 127, 6, 104, 162, 177, 100, 114, 105, 240, 72, 100, 147, 109, 101, 105, 106, 115, 145, 121, 175 })]
        public override global::net.sf.saxon.@event.Receiver startSelectedParentNode(global::com.weldelia.ee.stream.om.FleetingParentNode node, global::net.sf.saxon.s9api.Location locationId)
        {
            // Key evaluation fills comparableKeys and also records this node as the anchor for
            // filters created below.
            global::java.util.ArrayList comparableKeys = new global::java.util.ArrayList();
            global::net.sf.saxon.om.AtomicArray keyValueSequence = getGroupingKey(node, comparableKeys);
            anchorNode = node;
            global::java.util.ArrayList displayKeys = null;
            global::java.util.ArrayList keyLists;
            // Composite grouping needs a single key list holding every comparable value, so the
            // node joins exactly one group, and the whole key sequence serves as its display key.
            if (compositeKeys)
            {
                keyLists = new global::java.util.ArrayList(1);
                keyLists.add(comparableKeys);
            }
            else
            {
                // Example: key values ("a","b","a") give comparableKeys [a,b,a]. seenKeys accepts
                // a at j=0 and b at j=1 and rejects a at j=2, giving keyLists [[a],[b]] and
                // displayKeys [itemAt(0), itemAt(1)]. An empty key sequence leaves keyLists empty,
                // so the node joins no group.
                keyLists = new global::java.util.ArrayList(comparableKeys.size());
                displayKeys = new global::java.util.ArrayList();
                global::java.util.HashSet seenKeys = new global::java.util.HashSet(keyLists.size());
                int j = 0;
                for (global::java.util.Iterator i = comparableKeys.iterator(); i.hasNext(); )
                {
                    global::net.sf.saxon.expr.sort.AtomicMatchKey m = (global::net.sf.saxon.expr.sort.AtomicMatchKey)i.next();
                    if (seenKeys.add(m))
                    {
                        global::java.util.ArrayList thisKeyList = new global::java.util.ArrayList(1);
                        thisKeyList.add(m);
                        keyLists.add(thisKeyList);
                        displayKeys.add(keyValueSequence.itemAt(j));
                    }
                    // j advances for duplicates too, so it stays aligned with keyValueSequence.
                    j++;
                }
            }

            global::net.sf.saxon.@event.Receiver result = null;
            global::java.util.ArrayList feeds = new global::java.util.ArrayList();
            int k = 0;
            for (global::java.util.Iterator i = keyLists.iterator(); i.hasNext(); )
            {
                global::java.util.List thisKeyList = (global::java.util.List)i.next();
                global::net.sf.saxon.om.AtomicSequence thisDisplayKey;
                if (compositeKeys)
                {
                    thisDisplayKey = keyValueSequence;
                }
                else
                {
                    // displayKeys and keyLists were appended together, so k walks both in step.
                    thisDisplayKey = (global::net.sf.saxon.om.AtomicSequence)displayKeys.get(k++);
                }

                global::com.weldelia.ee.stream.watch.ForEachGroupParallelAction.GroupInfo info = (global::com.weldelia.ee.stream.watch.ForEachGroupParallelAction.GroupInfo)groups.get(thisKeyList);
                bool newGroup = info == null;
                // Watch capture is started before the group is created or its body runs, so
                // watches registered during that setup are collected into the scope; the matching
                // stop comes at the end of each iteration.
                global::com.weldelia.ee.stream.watch.WatchManager.GroupingScope scope = getWatchManager().startGroupingScope();
                getWatchManager().startCapturingGroupingWatches(scope);
                // A new group starts its iterator with this node; an existing group has the node
                // appended to its current group.
                if (newGroup)
                {
                    info = makeNewGroup(node, thisKeyList, thisDisplayKey);
                }
                else
                {
                    ((global::com.weldelia.ee.stream.watch.ManualGroupIterator)info.bodyContext.getCurrentGroupIterator()).appendToCurrentGroup(node);
                }

                // Replaced on every node, including nodes that join an existing group.
                info.scope = scope;
                // For a consuming body, the node's content must be streamed into the group. For a
                // non-consuming body, the body runs once when the group is created, and later
                // members are only appended to the group iterator.
                if (isActionConsuming())
                {
                    if (newGroup)
                    {
                        // The body's watch is built once per group, against the group's buffer and
                        // body context.
                        global::com.weldelia.ee.stream.feed.NoOpenOrCloseFeed buffer = new global::com.weldelia.ee.stream.feed.NoOpenOrCloseFeed(info.outputter, info.bodyContext);
                        global::com.weldelia.ee.stream.watch.Trigger trig = getInversion().getWatch(getWatchManager(), buffer, info.bodyContext);
                        global::net.sf.saxon.pattern.Pattern selection = trig.getSelection();
                        global::com.weldelia.ee.stream.feed.ItemFeed action = trig.getAction();
                        // An anchor pattern uses the action feed directly. Any other selection is
                        // wrapped in a FilteringFeed whose AnchorFilter passes only items that
                        // match beneath the current anchor node.
                        if (selection is global::net.sf.saxon.pattern.AnchorPattern)
                        {
                            info.feed = action;
                            info.feed.open(getTerminator());
                        }
                        else
                        {
                            info.feed = new global::com.weldelia.ee.stream.feed.FilteringFeed(action, getContext(), new global::com.weldelia.ee.stream.watch.ForEachGroupParallelAction.AnchorFilter(this, selection));
                            // For an ancestor-qualified selection, the trigger is also added to
                            // the watch manager, and the feed is wrapped in a NoCloseFeed.
                            if (selection is global::net.sf.saxon.pattern.AncestorQualifiedPattern)
                            {
                                getWatchManager().addWatch(trig, true);
                                info.feed = new global::com.weldelia.ee.stream.feed.NoCloseFeed(info.feed, getContext());
                            }
                        }
                    }
                    else if (info.watchList != null)
                    {
                        // An existing group's captured watches are re-anchored to the new node, so
                        // their matching is relative to this member.
                        for (global::java.util.Iterator iter = info.watchList.iterator(); iter.hasNext(); )
                        {
                            global::com.weldelia.ee.stream.watch.Watch w = (global::com.weldelia.ee.stream.watch.Watch)iter.next();
                            w.setAnchorNode(node);
                        }
                    }

                    // keyLists holds no duplicates, so each group's feed is added at most once per
                    // node.
                    feeds.add(info.feed);
                }
                else if (newGroup)
                {
                    // Evaluated immediately into the group's buffer, with the group's context.
                    global::net.sf.saxon.expr.Expression action = ((global::net.sf.saxon.expr.instruct.ForEachGroup)getExpression()).getActionExpression();
                    action.process(info.outputter, info.bodyContext);
                }

                if (newGroup)
                {
                    // Only watches captured while a group is being created are kept; scopes from
                    // later members are not stored in watchList.
                    info.watchList = info.scope.watches;
                }

                getWatchManager().stopCapturingGroupingWatches(scope);
            }

            // feeds is empty when the body is not consuming or the node has no key values;
            // currentItemFeed then stays null and null is returned.
            if (!feeds.isEmpty())
            {
                // One feed receives the node directly; several are fanned out through a
                // ForkingFeed that combines their receivers.
                if (feeds.size() == 1)
                {
                    currentItemFeed = (global::com.weldelia.ee.stream.feed.ItemFeed)feeds.get(0);
                    result = currentItemFeed.startSelectedParentNode(node, locationId);
                }
                else
                {
                    currentItemFeed = new global::com.weldelia.ee.stream.watch.ForEachGroupParallelAction.ForkingFeed(feeds, getResult(), getContext());
                    result = currentItemFeed.startSelectedParentNode(node, locationId);
                }
            }

            return result;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 160, 208, 104, 108, 135 })]
        public override void endSelectedParentNode(global::net.sf.saxon.s9api.Location locationId)
        {
            {
                // Only consuming bodies set currentItemFeed; clearing it lets getGroupingKey
                // accept the next selected node.
                if (isActionConsuming())
                {
                    currentItemFeed.endSelectedParentNode(locationId);
                    currentItemFeed = null;
                }
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 160, 216, 127, 4, 104, 127, 1, 102, 130, 104, 139, 104, 237, 69, 101, 104 })]
        public override void close()
        {
            // Runs over groups in creation order: it closes each group's watches and feed, then
            // replays its buffer, and calls base.close last.
            global::java.util.Iterator iter = groupList.iterator();
            while (iter.hasNext())
            {
                global::com.weldelia.ee.stream.watch.ForEachGroupParallelAction.GroupInfo info = (global::com.weldelia.ee.stream.watch.ForEachGroupParallelAction.GroupInfo)iter.next();
                if (info.watchList != null)
                {
                    for (global::java.util.Iterator iter2 = info.watchList.iterator(); iter2.hasNext(); )
                    {
                        global::com.weldelia.ee.stream.watch.Watch w = (global::com.weldelia.ee.stream.watch.Watch)iter2.next();
                        w.close();
                    }
                }

                if (info.feed != null)
                {
                    info.feed.close();
                }

                global::com.weldelia.ee.stream.adjunct.FeedToEventBuffer nextComp = info.outputter;
                // Buffered group output reaches the next outputter only here, one group after
                // another.
                nextComp.replay(getNextOutputter());
            }

            base.close();
        }

        /// <summary>
        /// Sends every feed call to each prong in list order, so one node's content reaches all
        /// groups it belongs to.
        /// </summary>
        [global::IKVM.Attributes.InnerClassAttribute(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
        internal class ForkingFeed : global::com.weldelia.ee.stream.feed.ItemFeed
        {
            [global::IKVM.Attributes.SignatureAttribute("Ljava/util/List<Lcom/weldelia/ee/stream/feed/ItemFeed;>;")]
            private global::java.util.List prongs;

            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.SignatureAttribute("(Ljava/util/List<Lcom/weldelia/ee/stream/feed/ItemFeed;>;Lcom/weldelia/ee/stream/feed/ItemFeed;Lnet/sf/saxon/expr/XPathContext;)V")]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 160, 240, 106, 103 })]
            public ForkingFeed(global::java.util.List prongs, global::com.weldelia.ee.stream.feed.ItemFeed result, global::net.sf.saxon.expr.XPathContext context)
                : base(result, context)
            {
                {
                    // The list is stored as given, not copied.
                    this.prongs = prongs;
                }
            }

            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 160, 246, 127, 1, 102, 98 })]
            public override void close()
            {
                {
                    for (global::java.util.Iterator iter = prongs.iterator(); iter.hasNext(); )
                    {
                        global::com.weldelia.ee.stream.feed.ItemFeed itemFeed = (global::com.weldelia.ee.stream.feed.ItemFeed)iter.next();
                        itemFeed.close();
                    }
                }
            }

            public override global::net.sf.saxon.@event.PipelineConfiguration getPipelineConfiguration()
            {
                return null;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 161, 2, 127, 1, 103, 98 })]
            public override void open(global::com.weldelia.ee.stream.watch.Terminator terminator)
            {
                {
                    for (global::java.util.Iterator iter = prongs.iterator(); iter.hasNext(); )
                    {
                        global::com.weldelia.ee.stream.feed.ItemFeed itemFeed = (global::com.weldelia.ee.stream.feed.ItemFeed)iter.next();
                        itemFeed.open(terminator);
                    }
                }
            }

            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 161, 9, 98, 127, 1, 105, 99, 159, 6, 98 })]
            public override global::net.sf.saxon.@event.Receiver startSelectedParentNode(global::com.weldelia.ee.stream.om.FleetingParentNode node, global::net.sf.saxon.s9api.Location locationId)
            {
                {
                    // Null receivers are skipped. One non-null receiver is returned as is; each
                    // further one is added by wrapping in a TeeOutputter, so three receivers give
                    // Tee(Tee(r1,r2),r3). If all are null, the result is null.
                    global::net.sf.saxon.@event.Receiver receiver = null;
                    for (global::java.util.Iterator iter = prongs.iterator(); iter.hasNext(); )
                    {
                        global::com.weldelia.ee.stream.feed.ItemFeed itemFeed = (global::com.weldelia.ee.stream.feed.ItemFeed)iter.next();
                        global::net.sf.saxon.@event.Receiver receiver2 = itemFeed.startSelectedParentNode(node, locationId);
                        if (receiver2 != null)
                        {
                            if (receiver == null)
                            {
                                receiver = receiver2;
                            }
                            else
                            {
                                receiver = new global::net.sf.saxon.@event.TeeOutputter(receiver, receiver2);
                            }
                        }
                    }

                    return receiver;
                }
            }

            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 161, 21, 127, 1, 103, 98 })]
            public override void endSelectedParentNode(global::net.sf.saxon.s9api.Location locationId)
            {
                {
                    for (global::java.util.Iterator iter = prongs.iterator(); iter.hasNext(); )
                    {
                        global::com.weldelia.ee.stream.feed.ItemFeed itemFeed = (global::com.weldelia.ee.stream.feed.ItemFeed)iter.next();
                        itemFeed.endSelectedParentNode(locationId);
                    }
                }
            }

            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 161, 28, 127, 1, 103, 98 })]
            public override void append(global::net.sf.saxon.om.Item item)
            {
                {
                    for (global::java.util.Iterator iter = prongs.iterator(); iter.hasNext(); )
                    {
                        global::com.weldelia.ee.stream.feed.ItemFeed itemFeed = (global::com.weldelia.ee.stream.feed.ItemFeed)iter.next();
                        itemFeed.append(item);
                    }
                }
            }
        }

        /// <summary>
        /// Per-group state: the body context with its group iterator, the feed for consuming
        /// bodies, the event buffer, the captured watches and the latest grouping scope.
        /// </summary>
        [global::IKVM.Attributes.InnerClassAttribute(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
        internal class GroupInfo : global::java.lang.Object
        {
            /// <summary>
            /// Major context whose current and current-group iterators are the group's
            /// ManualGroupIterator.
            /// </summary>
            public global::net.sf.saxon.expr.XPathContext bodyContext;

            /// <summary>
            /// Set only for consuming bodies; stays null otherwise, which close checks.
            /// </summary>
            public global::com.weldelia.ee.stream.feed.ItemFeed feed;

            /// <summary>
            /// Collects the group's output until close replays it downstream.
            /// </summary>
            public global::com.weldelia.ee.stream.adjunct.FeedToEventBuffer outputter;

            [global::IKVM.Attributes.SignatureAttribute("Ljava/util/List<Lcom/weldelia/ee/stream/watch/Watch;>;")]
            public global::java.util.List watchList;

            public global::com.weldelia.ee.stream.watch.WatchManager.GroupingScope scope;

            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)66)]
            internal GroupInfo(global::com.weldelia.ee.stream.watch.ForEachGroupParallelAction.AnchorFilter x0)
                : this()
            {
            }

            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)66)]
            private GroupInfo()
            {
            }
        }

        /// <summary>
        /// Filter used by FilteringFeed for groups whose selection is not an anchor pattern.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::IKVM.Attributes.EnclosingMethodAttribute(null, "startSelectedParentNode", "(Lcom.weldelia.ee.stream.om.FleetingParentNode;Lnet.sf.saxon.s9api.Location;)Lnet.sf.saxon.event.Receiver;")]
        internal class AnchorFilter : global::java.lang.Object, global::com.weldelia.ee.stream.feed.FilteringFeed.Filter
        {
            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            internal global::net.sf.saxon.pattern.Pattern pattern;

            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            internal global::com.weldelia.ee.stream.watch.ForEachGroupParallelAction owner;

            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)180)]
            internal AnchorFilter(global::com.weldelia.ee.stream.watch.ForEachGroupParallelAction owner, global::net.sf.saxon.pattern.Pattern pattern)
            {
                this.owner = owner;
                this.pattern = pattern;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
            [global::IKVM.Attributes.LineNumberTableAttribute((ushort)183)]
            public virtual int matches(global::net.sf.saxon.om.Item item, int arg)
            {
                // Returns 1 when the node matches the pattern beneath the owner's anchor node and
                // 0 otherwise; the anchor is read at call time, so it reflects the latest selected
                // node.
                return !pattern.matchesBeneathAnchor((global::net.sf.saxon.om.NodeInfo)item, global::com.weldelia.ee.stream.watch.ForEachGroupParallelAction.getAnchorNode(owner), owner.bodyContext) ? 0 : 1;
            }
        }

        /// <summary>
        /// Adapts an ItemFeed to Saxon's ItemConsumer: each accepted item is appended to the
        /// wrapped feed.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        private sealed class ItemAppender : global::net.sf.saxon.om.ItemConsumer
        {
            private readonly global::com.weldelia.ee.stream.feed.ItemFeed feed;

            internal ItemAppender(global::com.weldelia.ee.stream.feed.ItemFeed feed)
            {
                {
                    this.feed = feed;
                }
            }

            public void accept(global::net.sf.saxon.om.Item item)
            {
                this.feed.append(item);
            }
        }
    }
}
