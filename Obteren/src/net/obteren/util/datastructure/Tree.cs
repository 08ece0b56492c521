using System;

namespace net.obteren.util.datastructure
{
    /// <summary>
    /// A general purpose tree where each node has a value and zero or more children.<p/>
    /// 
    /// This is not efficient for operations like visiting all nodes.
    /// </summary>
	public class Tree
	{

		/// <summary>
		/// The root node of this tree.
		/// </summary>
		private TreeNode root;

		/// <summary>
		/// Initializes the tree with a root value.
		/// </summary>
		/// <param name="value"> The root value. </param>
		public Tree(object value)
		{
			this.root = new TreeNode(value);
		}

		/// <summary>
		/// Returns the root node of this tree. </summary>
		/// <returns> The root node of this tree. </returns>
		public virtual TreeNode getRoot()
		{
			return this.root;
		}

		/// <summary>
		/// Returns the first found tree node for the given node. This is a search operation and
		/// therefore not intended for high use.
		/// </summary>
		/// <param name="value"> A value belonging to a node. </param>
		/// <returns> A node with the given value, or null if no such node exists. </returns>
		public virtual TreeNode getNode(object value)
		{
			return getNode(value, this.root);
		}

		/// <summary>
		/// Recursive helper method for <seealso cref="getNode(object)"/>. </summary>
		/// <param name="value"> A value to search for. </param>
		/// <param name="treeNode"> The node to start searching at. </param>
		/// <returns> The first such node matching, or null if none found. </returns>
		private TreeNode getNode(object value, TreeNode treeNode)
		{
			if (treeNode == null)
			{
				return null;
			}

			if (treeNode.getValue().Equals(value))
			{
				return treeNode;
			}

			for (java.util.Iterator it = treeNode.getChildren().iterator(); it.hasNext(); )
			{
				TreeNode childNode = (TreeNode) it.next();
				TreeNode matchingNode = getNode(value, childNode);
				if (matchingNode != null)
				{
					return matchingNode;
				}
			}
			return null;
		}

		/// <summary>
		/// Recursive helper method for getNumNodes. </summary>
		/// <param name="node"> The node to start counting at. </param>
		/// <returns> The sum of this node and recursively all its children. </returns>
		private int getNumNodes(TreeNode node)
		{
			var count = 1;
			for (java.util.Iterator it = node.getChildren().iterator(); it.hasNext(); )
			{
				TreeNode childNode = (TreeNode) it.next();
				count += getNumNodes(childNode);
			}
			return count;
		}

		/// <summary>
		/// Returns the total number of nodes in this tree, excluding the root. </summary>
		/// <returns> The total number of nodes in this tree, excluding the root. </returns>
		public virtual int getNumNodes()
		{
			return getNumNodes(this.root) - 1;
		}
	}
}
