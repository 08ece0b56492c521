/*
 * Returns the nodes that follow a start node in document order, optionally including its
 * descendants. It scans node numbers forward and yields the ones the NodeTest's matcher accepts.
 * The first call finds where to start: either the node right after start, or the first following
 * sibling of start or of its nearest ancestor that has one. Later calls resume one past the node
 * last returned. The scan ends at the first depth-0 entry, such as the one Erector.close appends.
 */
using System;
using java.util;
using java.util.function;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.tree.iter;
namespace com.weldelia.ee.domino
{
	internal sealed class FollowingIterator : Object, AxisIterator, IDisposable
	{
		internal static bool assertionsDisabled;

		static FollowingIterator()
		{
			assertionsDisabled = !ikvm.@internal.ClassLiteral<FollowingIterator>.Value.desiredAssertionStatus();
		}

		public FollowingIterator(DominoTree tree, DominoNode start, NodeTest test, bool includeDescendants)
		{
			this.position = 0;
			this.tree = tree;
			this.test = test;
			startNode = start;
			this.includeDescendants = includeDescendants;
			matcher = test.getMatcher(tree);
		}

		public NodeInfo next()
		{
			int nodeNr;
			// position is 0 before the first call, counts the matches returned after that, and is
			// -1 once the iterator is exhausted.
			if (this.position <= 0)
			{
				if (this.position < 0)
				{
					return null;
				}
				nodeNr = this.startNode.getNodeNr();
				if (this.includeDescendants)
				{
					nodeNr++;
				}
				else
				{
					// Skips start's subtree by climbing next links. A next greater than the node
					// is its following sibling; any other value is its parent. The climb repeats
					// from the parent until a sibling turns up, or until the parent is at depth 0,
					// where nothing can follow.
					for (;;)
					{
						int nextNr = this.tree.next[nodeNr];
						if (nextNr > nodeNr)
						{
							nodeNr = nextNr;
							break;
						}
						if (this.tree.depth[nextNr] == 0)
						{
							this.current = null;
							this.position = -1;
							return null;
						}
						nodeNr = nextNr;
					}
				}
			}
			else
			{
				if (!assertionsDisabled && this.current == null)
				{
					throw new java.lang.AssertionError();
				}
				// Resuming one past the last match works because node numbers are in document
				// order.
				nodeNr = ((DominoNode)this.current).getNodeNr() + 1;
			}
			while (this.tree.depth[nodeNr] != 0)
			{
				if (this.matcher.test(nodeNr))
				{
					this.position++;
					this.current = this.tree.getNode(nodeNr);
					return this.current;
				}
				nodeNr++;
			}
			this.current = null;
			this.position = -1;
			return null;
		}

		Item AxisIterator.next()
		{
			return next();
		}

		void IDisposable.Dispose()
		{
			close();
		}

		public void close()
		{
			SequenceIterator.__DefaultMethods.close(this);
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

		private NodeInfo current;

		private NodeTest test;

		private bool includeDescendants;

		private readonly IntPredicate matcher;

		internal int position;
	}
}
