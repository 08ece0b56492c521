namespace net.obteren.util.datastructure
{
	using System.Collections.Generic;

    /// <summary>
    /// A general purpose node in a tree where each node has a value and zero or more children.<p/>
    /// 
    /// A child element does not know its parent.
    /// </summary>
	public class TreeNode 
	{

		/// <summary>
		/// The value of this element. </summary>

		private object value;

		/// <summary>
		/// The children of this node, or an empty list if there are none.
		/// </summary>
		private java.util.List children;

		/// <summary>
		/// Returns the value of this node. </summary>
		/// <returns> The value of this node. </returns>
		public virtual object getValue()
		{
			return value;
		}

		/// <summary>
		/// Returns the children of this node.<p/>
		/// 
		/// Note that this list will be empty if the node has no children (it will not be null).
		/// </summary>
		/// <returns> The children of this node. </returns>
		public virtual java.util.List getChildren()
		{
			return children;
		}

		/// <summary>
		/// Initializes a new node with the given value. The node is initialized with no child nodes.
		/// </summary>
		/// <param name="value"> A value belonging to this node. </param>
		public TreeNode(object value) 
		{
		   	this.value = value;
		   	this.children = new java.util.ArrayList();
		}

		/// <summary>
		/// Adds a node to the list of children of this node.<p/>
		/// 
		/// It is not itself added to the children of the child node.
		/// </summary>
		/// <param name="node"> The child node to add to this node. </param>
		public virtual void addChild(TreeNode node) 
		{
			children.add(node);
		}
	}
}
