/*
 * Copies the event stream to a second receiver: a TinyBuilder between activate and deactivate, the
 * sink otherwise. While a builder is held, markAncestorNodesUntyped can relabel part of the tree
 * it has built.
 */
using com.weldelia.ee.schema;
using net.sf.saxon.expr.parser;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.@event;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.tree.tiny;
using net.sf.saxon.type;
using IKVM.Attributes;
using ikvm.@internal;
using com.weldelia.ee.validate;


namespace com.weldelia.ee.validate
{
	public class AssertionTreeBuilder : TeeOutputter
	{
		private Sink sink;

		internal virtual void markAncestorNodesUntyped()
		{
			if (builder != null)
			{
				TinyTree tree = builder.getTree();
				// Starts from the most recently added node and walks its parent chain up to the
				// root, setting each one's entry in the tree's type array to AnyType.
				TinyNodeImpl node = tree.getNode(tree.getNumberOfNodes() - 1);
				SchemaType[] array = tree.getTypeArray();
				if (array != null)
				{
					while (node != null)
					{
						array[node.getNodeNumber()] = AnyType.getInstance();
						node = node.getParent();
					}
				}
			}
		}

		public virtual void activate(TinyBuilder builder)
		{
			this.builder = builder;
			// Unless comments are retained, a CommentStripper sits in front of the builder.
			setSecondDestination(retainComments ? (Receiver)builder : new CommentStripper(builder));
		}

		public virtual void deactivate()
		{
			builder = null;
			setSecondDestination(sink);
		}

		private bool retainComments;

		private TinyBuilder builder;
	}
}
