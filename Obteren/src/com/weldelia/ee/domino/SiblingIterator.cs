/*
 * Iterates in a DominoTree either over the children of a node or over its following siblings,
 * filtered by a node test and able to look ahead. The constructor picks the first candidate number
 * and the parent to report, and marks that candidate for skipping if it fails the test. next()
 * then walks the tree's next array, treating any value lower than the number it started from as
 * the end of the chain. needToAdvance records whether the current number has already been returned
 * or rejected, so the walk moves on only when needed. hasNext() repeats the same walk on a local
 * copy and leaves the iterator's state unchanged.
 */
using System;

namespace com.weldelia.ee.domino
{
	/// <summary>Iterator over the children of a node, or the following siblings of a node</summary>
	[global::IKVM.Attributes.Implements(new string[] { "net.sf.saxon.tree.iter.AxisIterator", "net.sf.saxon.tree.iter.LookaheadIterator" })]
	internal sealed class SiblingIterator : global::java.lang.Object, global::net.sf.saxon.tree.iter.AxisIterator, global::net.sf.saxon.tree.iter.UnfailingIterator, global::net.sf.saxon.om.SequenceIterator, global::java.io.Closeable, global::java.lang.AutoCloseable, global::net.sf.saxon.tree.iter.LookaheadIterator
	{
		// Tree whose next array is followed from one candidate to the following one.
		private global::com.weldelia.ee.domino.DominoTree tree;

		// Current candidate. It is either the node to return on the next call or, when
		// needToAdvance is set, the node last returned or rejected; it is -1 once the iterator is
		// exhausted.
		private int nextNodeNr;

		[global::IKVM.Attributes.Signature("Lnet/sf/saxon/pattern/NodeTest<Ljava/lang/Integer;Lcom/weldelia/ee/domino/DominoTree;Lcom/weldelia/ee/domino/DominoNode;>;")]
		private global::net.sf.saxon.pattern.NodeTest test;

		[global::IKVM.Attributes.Signature("Lcom/weldelia/ee/domino/DominoNode<Ljava/lang/Integer;Lcom/weldelia/ee/domino/DominoTree;>;")]
		private global::com.weldelia.ee.domino.DominoNode startNode;

		[global::IKVM.Attributes.Signature("Lcom/weldelia/ee/domino/DominoNode<Ljava/lang/Integer;Lcom/weldelia/ee/domino/DominoTree;>;")]
		private global::com.weldelia.ee.domino.DominoNode parentNode;

		private bool getChildren;

		// True when nextNodeNr must be moved on before anything can be returned. It starts false
		// when the first candidate already passes the test.
		private bool needToAdvance;

		// Predicate over node numbers, built once from the test for this tree.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Ljava/util/function/IntPredicate;")]
		private global::java.util.function.IntPredicate matcher;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 163, 232, 49, 231, 80, 103, 103, 109, 103, 103, 99, 167, 176, 108, 104, 169, 115, 142, 231, 70, 108, 115, 167 })]
		internal SiblingIterator(global::com.weldelia.ee.domino.DominoTree tree, [global::IKVM.Attributes.Signature("Lcom/weldelia/ee/domino/DominoNode<*Lcom/weldelia/ee/domino/DominoTree;>;")]
		global::com.weldelia.ee.domino.DominoNode start, [global::IKVM.Attributes.Signature("Lnet/sf/saxon/pattern/NodeTest<Ljava/lang/Integer;Lcom/weldelia/ee/domino/DominoTree;Lcom/weldelia/ee/domino/DominoNode;>;")]
		global::net.sf.saxon.pattern.NodeTest test, bool getChildren)
		{
			this.needToAdvance = false;
			this.tree = tree;
			this.test = test;
			this.matcher = test.getMatcher(tree);
			this.startNode = start;
			this.getChildren = getChildren;
			// In child mode the start node is the parent, and the node numbered directly after it
			// is taken as the first candidate.
			if (getChildren)
			{
				this.parentNode = start;
				this.nextNodeNr = start.getNodeNr() + 1;
			}
			else
			{
				this.parentNode = start.getParent();
				// A node without a parent gets no siblings, so the iterator starts exhausted.
				if (this.parentNode == null)
				{
					this.nextNodeNr = -1;
				}
				else
				{
					this.nextNodeNr = tree.next[start.getNodeNr()];
					// A next value below the start node's own number is treated as leaving the
					// sibling chain, so there is no following sibling.
					if (this.nextNodeNr < start.getNodeNr())
					{
						this.nextNodeNr = -1;
					}
				}
			}
			// The first candidate has not been tested yet. If it fails, needToAdvance makes the
			// first next() or hasNext() step past it instead of returning it.
			if (this.nextNodeNr >= 0 && test != null && !this.matcher.test(this.nextNodeNr))
			{
				this.needToAdvance = true;
			}
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 39, 107, 103, 108, 103, 131, 110, 183, 110, 188, 105, 103, 103, 194, 105, 130, 103, 114, 108 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public global::net.sf.saxon.om.NodeInfo next()
		{
			if (this.needToAdvance)
			{
				// old is the number the walk starts from; any step that lands below it marks the
				// end of the chain.
				int old = this.nextNodeNr;
				int[] next = this.tree.next;
				global::net.sf.saxon.pattern.NodeTest test = this.test;
				// Without a test, the walk skips only nodes of kind 12 and does not compare
				// against old inside the loop; the check below still catches a step backwards.
				if (test == null)
				{
					do
					{
						this.nextNodeNr = next[this.nextNodeNr];
					}
					while (this.tree.getNodeKind(this.nextNodeNr) == 12);
				}
				else
				{
					// With a test, stepping stops at the first number that passes the matcher or
					// at the first that drops below old.
					do
					{
						this.nextNodeNr = next[this.nextNodeNr];
					}
					while (this.nextNodeNr >= old && !this.matcher.test(this.nextNodeNr));
				}
				// For the children of node 3, with next[4] = 7, next[7] = 9, next[9] = 3 and every
				// node passing the test, the first three calls return nodes 4, 7 and 9. The fourth
				// call steps from 9 to 3, which is below old, so it sets -1 and returns null.
				if (this.nextNodeNr < old)
				{
					this.nextNodeNr = -1;
					// Clearing the flag lets later calls reach the -1 check without indexing the
					// next array again.
					this.needToAdvance = false;
					return null;
				}
			}
			if (this.nextNodeNr == -1)
			{
				return null;
			}
			else
			{
				// Set before returning, so the following call first moves past this node.
				this.needToAdvance = true;
				global::com.weldelia.ee.domino.DominoNode toReturn = this.tree.getNode(this.nextNodeNr);
				// Returned nodes carry the parent chosen in the constructor.
				toReturn.setParentNode(this.parentNode);
				return toReturn;
			}
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 78, 103, 107, 103, 108, 131, 100, 179, 100, 183, 105, 194 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool hasNext()
		{
			// Works on the local n, so asking consumes nothing. The walk mirrors next(), but it
			// compares against the stored nextNodeNr in place of old.
			int n = this.nextNodeNr;
			if (this.needToAdvance)
			{
				global::net.sf.saxon.pattern.NodeTest test = this.test;
				int[] next = this.tree.next;
				if (test == null)
				{
					do
					{
						n = next[n];
					}
					while (this.tree.nodeKind[n] == 12);
				}
				else
				{
					do
					{
						n = next[n];
					}
					while (n >= this.nextNodeNr && !this.matcher.test(n));
				}
				// Stepping below the current number means no further match exists.
				if (n < this.nextNodeNr)
				{
					return false;
				}
			}
			// With no advance pending, the answer depends only on whether the current candidate is
			// -1.
			return n != -1;
		}

		[global::IKVM.Attributes.Signature("()Ljava/util/EnumSet<Lnet/sf/saxon/om/SequenceIterator$Property;>;")]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(151)]
		public global::java.util.EnumSet getProperties()
		{
			// Advertises LOOKAHEAD so that consumers may call hasNext() before next().
			return global::java.util.EnumSet.of(global::net.sf.saxon.om.SequenceIterator.Property.LOOKAHEAD);
		}

		// These members use the defaults of the Saxon iterator interfaces.
		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
		public void close()
		{
			global::net.sf.saxon.om.SequenceIterator.__DefaultMethods.close(this);
		}

		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
		public void forEachOrFail(global::net.sf.saxon.om.ItemConsumer action)
		{
			global::net.sf.saxon.om.SequenceIterator.__DefaultMethods.forEachOrFail(this, action);
		}

		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
		public global::net.sf.saxon.om.GroundedValue materialize()
		{
			return global::net.sf.saxon.om.SequenceIterator.__DefaultMethods.materialize(this);
		}

		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
		public void forEach(global::java.util.function.Consumer action)
		{
			global::net.sf.saxon.tree.iter.UnfailingIterator.__DefaultMethods.forEach(this, action);
		}

		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
		public global::java.util.List toList()
		{
			return global::net.sf.saxon.tree.iter.UnfailingIterator.__DefaultMethods.toList(this);
		}

		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
		public global::java.util.Iterator asIterator()
		{
			return global::net.sf.saxon.tree.iter.AxisIterator.__DefaultMethods.asIterator(this);
		}

		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
		public void forEachNode(global::java.util.function.Consumer action2)
		{
			global::net.sf.saxon.tree.iter.AxisIterator.__DefaultMethods.forEachNode(this, action2);
		}

		// Interface versions of next() forward to the typed next(), so all of them share one
		// cursor.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		[global::IKVM.Attributes.LineNumberTable(21)]
		global::net.sf.saxon.om.Item global::net.sf.saxon.tree.iter.UnfailingIterator.next()
		{
			return this.next();
		}

		global::net.sf.saxon.om.Item global::net.sf.saxon.om.SequenceIterator.next()
		{
			return this.next();
		}

		global::net.sf.saxon.om.Item global::net.sf.saxon.tree.iter.AxisIterator.__nd605ac004b3d4aa9663ba898()
		{
			return this.next();
		}

		// Disposing closes the iterator, which allows a C# using block.
		void global::System.IDisposable.Dispose()
		{
			this.close();
		}
	}
}
