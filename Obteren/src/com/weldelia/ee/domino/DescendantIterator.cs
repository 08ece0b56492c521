/*
 * Walks the descendants of one node in a tree that numbers nodes in document order and records a
 * depth for each, returning only the nodes that the node test's matcher accepts. A node's
 * descendants take the consecutive numbers after it, so next steps forward one number at a time.
 * The walk ends at the first node at the start depth or shallower, or at the end of the depth
 * array. The other members forward to the interface default methods.
 */
using System;
using System.Collections.Generic;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.tree.iter;
using Object = java.lang.Object;

namespace com.weldelia.ee.domino
{
    sealed class DescendantIterator : Object, net.sf.saxon.tree.iter.AxisIterator
    {

        private DominoTree tree;
        private DominoNode startNode;
        private int nextNodeNr;
        private int startDepth;
        private net.sf.saxon.pattern.NodeTest test;
        /// <summary>
        /// Tests node numbers directly, so nodes are built only for matches.
        /// </summary>
        private readonly java.util.function.IntPredicate matcher;

        internal DescendantIterator(DominoTree tree, DominoNode startNode, net.sf.saxon.pattern.NodeTest test){
            this.tree = tree;
            this.startNode = startNode;
            this.test = test;
            nextNodeNr = startNode.getNodeNr();
            // The start node's depth is the cutoff: any later node at this depth or above is
            // outside the subtree.
            startDepth = tree.depth[nextNodeNr];
            matcher = test.getMatcher(tree);
        }

        public net.sf.saxon.om.NodeInfo next() {
            do {
                nextNodeNr++;
                try {
                    // Running past the last node raises an index error; it is caught and ends the
                    // walk just like reaching a shallower node.
                    if (tree.depth[nextNodeNr] <= startDepth) {
                        // The -1 marker records that the walk is over before null is returned.
                        nextNodeNr = -1;
                        return null;
                    }
                } catch (System.IndexOutOfRangeException) {
                    nextNodeNr = -1;
                    return null;
                }
            } while (!matcher.test(nextNodeNr));

            return tree.getNode(nextNodeNr);
        }

        /// <summary>
        /// The untyped sequence-iterator form of next hands out the same node as the typed form.
        /// </summary>
        net.sf.saxon.om.Item net.sf.saxon.om.SequenceIterator.next() {
            return next();
        }

        public void close() {
            net.sf.saxon.om.SequenceIterator.__DefaultMethods.close(this);
        }

        public java.util.EnumSet getProperties() {
            return net.sf.saxon.om.SequenceIterator.__DefaultMethods.getProperties(this);
        }

        public void forEachOrFail(net.sf.saxon.om.ItemConsumer consumer) {
            net.sf.saxon.om.SequenceIterator.__DefaultMethods.forEachOrFail(this, consumer);
        }

        public net.sf.saxon.om.GroundedValue materialize() {
            return net.sf.saxon.om.SequenceIterator.__DefaultMethods.materialize(this);
        }

        public void forEach(java.util.function.Consumer consumer) {
            net.sf.saxon.tree.iter.UnfailingIterator.__DefaultMethods.forEach(this, consumer);
        }

        public java.util.List toList() {
            return net.sf.saxon.tree.iter.UnfailingIterator.__DefaultMethods.toList(this);
        }

        public java.util.Iterator asIterator() {
            return net.sf.saxon.tree.iter.AxisIterator.__DefaultMethods.asIterator(this);
        }

        public void forEachNode(java.util.function.Consumer consumer) {
            net.sf.saxon.tree.iter.AxisIterator.__DefaultMethods.forEachNode(this, consumer);
        }

        /// <summary>
        /// Disposing the iterator closes it, so a using block releases it like an explicit close.
        /// </summary>
        void System.IDisposable.Dispose() {
            close();
        }
    }
}
