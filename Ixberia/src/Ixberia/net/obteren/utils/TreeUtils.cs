/*
 * Flattens TreeNode hierarchies into lists, breadth-first from one node or depth-first from all
 * roots of a TreeView.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Ixberia.net.obteren.utils
{
    /// <summary>
    /// different ways to flatten the tree
    /// </summary>
    public class TreeUtils
    {
        /// <summary>
        /// Includes the start node itself and lists nodes level by level, in child order within
        /// each parent.
        /// </summary>
        public static List<TreeNode> FlattenBreath(TreeNode treeNode)
        {
            List<TreeNode> lst = new List<TreeNode>();
            Queue<TreeNode> queue = new Queue<TreeNode>();
            queue.Enqueue(treeNode);

            while (queue.Count > 0)
            {
                TreeNode node = queue.Dequeue();
                // Null entries, including a null start node, are skipped, so a null start yields
                // an empty list.
                if (node != null)
                {
                    lst.Add(node);
                    if (node.Nodes != null && node.Nodes.Count > 0)
                    {
                        foreach (TreeNode child in node.Nodes)
                        {
                            queue.Enqueue(child);
                        }
                    }
                }
            }
            return lst;
        }

        /// <summary>
        /// Children are pushed in order and popped last-first, so siblings come out reversed: roots
        /// A, B with A holding A1, A2 give B, A, A2, A1.
        /// </summary>
        public static List<TreeNode> FlattenDepth(TreeView tree)
        {
            List<TreeNode> lst = new List<TreeNode>();
            Stack<TreeNode> stack = new Stack<TreeNode>();
            foreach (TreeNode node in tree.Nodes)
                stack.Push(node);
            while (stack.Count > 0)
            {
                TreeNode node = stack.Pop();
                if (node != null)
                {
                    lst.Add(node);
                    if (node.Nodes != null && node.Nodes.Count > 0)
                    {
                        foreach (TreeNode child in node.Nodes)
                        {
                            stack.Push(child);
                        }
                    }
                }
            }
            return lst;
        }
    }
}
