/*
 * Walks backwards from a start node through its earlier siblings in a DominoTree, yielding only
 * those whose node number satisfies a node test. The constructor makes sure the tree's prior index
 * exists, then records the start node's number and parent. Each next() call follows the prior
 * array one step at a time until a number passes the matcher or the chain reaches a negative
 * value. Node objects are built from the tree only when they are returned, and each one is given
 * the start node's parent. The remaining iterator members use the library's interface defaults or
 * forward to next().
 */
using System;

namespace com.weldelia.ee.domino
{
	/// <summary>This class iterates over the preceding siblings of a given node</summary>
	[global::IKVM.Attributes.Implements(new string[] { "net.sf.saxon.tree.iter.AxisIterator" })]
	internal sealed class PrecedingSiblingIterator : global::java.lang.Object, global::net.sf.saxon.tree.iter.AxisIterator, global::net.sf.saxon.tree.iter.UnfailingIterator, global::net.sf.saxon.om.SequenceIterator, global::java.io.Closeable, global::java.lang.AutoCloseable
	{
		// The node test supplied by the caller; only the matcher taken from it in the constructor
		// is consulted while iterating.
		[global::IKVM.Attributes.Signature("Lnet/sf/saxon/pattern/NodeTest<Ljava/lang/Integer;Lcom/weldelia/ee/domino/DominoTree;Lcom/weldelia/ee/domino/DominoNode;>;")]
		private global::net.sf.saxon.pattern.NodeTest test;

		// Tree supplying the prior array that next() follows; a negative entry ends the walk.
		private global::com.weldelia.ee.domino.DominoTree document;

		// The node the walk starts from; it is never returned itself, because next() steps before
		// it tests.
		[global::IKVM.Attributes.Signature("Lcom/weldelia/ee/domino/DominoNode<Ljava/lang/Integer;Lcom/weldelia/ee/domino/DominoTree;>;")]
		private global::com.weldelia.ee.domino.DominoNode startNode;

		// Parent of the start node, attached to every node returned so its parent need not be
		// looked up again.
		[global::IKVM.Attributes.Signature("Lcom/weldelia/ee/domino/DominoNode<Ljava/lang/Integer;Lcom/weldelia/ee/domino/DominoTree;>;")]
		private global::com.weldelia.ee.domino.DominoNode parentNode;

		// Number of the node most recently reached. It starts at the start node's number and
		// becomes negative once the chain is exhausted, after which next() keeps returning null.
		private int nextNodeNr;

		// Predicate over node numbers, taken once from the test for this tree, so candidates are
		// checked without building node objects.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Ljava/util/function/IntPredicate;")]
		private global::java.util.function.IntPredicate matcher;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 166, 104, 103, 107, 103, 109, 103, 108, 108 })]
		internal PrecedingSiblingIterator(global::com.weldelia.ee.domino.DominoTree tree, [global::IKVM.Attributes.Signature("Lcom/weldelia/ee/domino/DominoNode<*Lcom/weldelia/ee/domino/DominoTree;>;")]
		global::com.weldelia.ee.domino.DominoNode start, [global::IKVM.Attributes.Signature("Lnet/sf/saxon/pattern/NodeTest<Ljava/lang/Integer;Lcom/weldelia/ee/domino/DominoTree;Lcom/weldelia/ee/domino/DominoNode;>;")]
		global::net.sf.saxon.pattern.NodeTest test)
		{
			this.document = tree;
			// Must run before any call to next(), which indexes document.prior directly.
			this.document.ensurePriorIndex();
			this.test = test;
			this.matcher = test.getMatcher(tree);
			this.startNode = start;
			// Starting at the start node's own number means the first step of next() moves to the
			// entry prior holds for it.
			this.nextNodeNr = start.getNodeNr();
			this.parentNode = start.getParent();
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 178, 137, 162, 120, 105, 130, 115, 114, 108 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public global::net.sf.saxon.om.NodeInfo next()
		{
			// Exits early for an exhausted iterator, so the prior array is never indexed with a
			// negative number.
			if (this.nextNodeNr < 0)
			{
				return null;
			}
			do
			{
				// Each step moves one link back. For example, with start node 7, prior[7] = 4,
				// prior[4] = -1 and node 4 passing the test, the first call returns node 4. The
				// second call reaches -1 and returns null, and later calls return null at the
				// guard above.
				this.nextNodeNr = this.document.prior[this.nextNodeNr];
				if (this.nextNodeNr < 0)
				{
					return null;
				}
			}
			while (!this.matcher.test(this.nextNodeNr));
			// The node object is created only for a match.
			global::com.weldelia.ee.domino.DominoNode toReturn = this.document.getNode(this.nextNodeNr);
			toReturn.setParentNode(this.parentNode);
			return toReturn;
		}

		// Interface versions of next() forward to the typed next(), so every route through the
		// iterator shares the same cursor.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		[global::IKVM.Attributes.LineNumberTable(15)]
		global::net.sf.saxon.om.Item global::net.sf.saxon.tree.iter.UnfailingIterator.next()
		{
			return this.next();
		}

		global::net.sf.saxon.om.Item global::net.sf.saxon.om.SequenceIterator.next()
		{
			return this.next();
		}

		// close and the following members use the defaults of the Saxon iterator interfaces; none
		// of them changes nextNodeNr.
		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
		public void close()
		{
			global::net.sf.saxon.om.SequenceIterator.__DefaultMethods.close(this);
		}

		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
		public global::java.util.EnumSet getProperties()
		{
			return global::net.sf.saxon.om.SequenceIterator.__DefaultMethods.getProperties(this);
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

		// Forwards to next(), like the other interface members.
		global::net.sf.saxon.om.Item global::net.sf.saxon.tree.iter.AxisIterator.__nd605ac004b3d4aa9663ba898()
		{
			return this.next();
		}

		// Lets the iterator be used in a C# using block; disposing simply closes it.
		void global::System.IDisposable.Dispose()
		{
			this.close();
		}
	}
}
