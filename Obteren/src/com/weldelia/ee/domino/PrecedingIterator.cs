/*
 * Returns the nodes before a start node in reverse document order, stepping node numbers downward
 * and yielding the ones the NodeTest's matcher accepts. current is both the last node returned and
 * the resume point, and it is null once the walk has finished. Without includeAncestors, ancestors
 * are skipped by tracking the depth the next ancestor must have.
 */
using System;
using java.util;
using java.util.function;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.tree.iter;
namespace com.weldelia.ee.domino
{
	internal sealed class PrecedingIterator : Object, AxisIterator, IDisposable
	{
		public PrecedingIterator(DominoTree tree, DominoNode start, NodeTest test, bool includeAncestors)
		{
			this.includeAncestors = includeAncestors;
			this.test = test;
			this.tree = tree;
			startNode = start;
			current = startNode;
			// Going backward from a node at depth d, the first node found at depth d - 1 is its
			// parent, and the next at d - 2 is the grandparent, so one expected depth identifies
			// each ancestor. For example, a start node at depth 3 begins this at 2.
			nextAncestorDepth = tree.depth[start.getNodeNr()] - 1;
			matcher = test.getMatcher(tree);
		}

		public NodeInfo next()
		{
			if (this.current == null)
			{
				return null;
			}
			int nodeNr = this.current.getNodeNr();
			do
			{
				if (!this.includeAncestors)
				{
					nodeNr--;
					// A node at the expected depth is an ancestor, so it is skipped and the
					// expected depth drops by one. Meeting it while the expected depth is already
					// 0 means the walk has reached the root, and iteration ends without returning
					// the root.
					while (this.nextAncestorDepth >= 0 && this.tree.depth[nodeNr] == this.nextAncestorDepth)
					{
						if (this.nextAncestorDepth-- <= 0)
						{
							this.current = null;
							return null;
						}
						nodeNr--;
					}
				}
				else
				{
					// With ancestors included, every earlier node is a candidate, and the walk
					// stops once the node last visited is at depth 0.
					if (this.tree.depth[nodeNr] == 0)
					{
						this.current = null;
						return null;
					}
					nodeNr--;
				}
				if (this.matcher.test(nodeNr))
				{
					this.current = this.tree.getNode(nodeNr);
					return this.current;
				}
			} while (this.tree.depth[nodeNr] != 0);
			this.current = null;
			return null;
		}

		Item AxisIterator.next()
		{
			return next();
		}

		public void close()
		{
			SequenceIterator.__DefaultMethods.close(this);
		}

		void IDisposable.Dispose()
		{
			close();
		}

		public EnumSet getProperties()
		{
			return SequenceIterator.__DefaultMethods.getProperties(this);
		}

		public void forEachOrFail(ItemConsumer action)
		{
			SequenceIterator.__DefaultMethods.forEachOrFail(this, action);
		}

		public GroundedValue materialize()
		{
			return SequenceIterator.__DefaultMethods.materialize(this);
		}

		public void forEach(Consumer action)
		{
			UnfailingIterator.__DefaultMethods.forEach(this, action);
		}

		public List toList()
		{
			return UnfailingIterator.__DefaultMethods.toList(this);
		}

		public Iterator asIterator()
		{
			return AxisIterator.__DefaultMethods.asIterator(this);
		}

		public void forEachNode(Consumer action)
		{
			AxisIterator.__DefaultMethods.forEachNode(this, action);
		}

		private DominoTree tree;

		private DominoNode startNode;

		private DominoNode current;

		private NodeTest test;

		private int nextAncestorDepth;

		private bool includeAncestors;

		private readonly IntPredicate matcher;
	}
}
