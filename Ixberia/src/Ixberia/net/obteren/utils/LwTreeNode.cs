using System.Collections.Generic;

namespace Ixberia.net.obteren.utils;

/// <summary>
/// very lightweight tree node. Good for in-memory stuff.
/// </summary>
public class LwTreeNode<T> 
{
    /// <summary>
    /// user defined data (extra information about this node).
    /// </summary>
    private Dictionary<object, object> nodeInfo;

    /// <summary>
    /// data in this node.
    /// </summary>
    public T Value { get; set; }

    /// <summary>
    /// user defined data (extra information about this node).
    /// </summary>
    /// <returns>the nodeInfo inside this node.</returns>
    public Dictionary<object, object> NodeInfo
    {
        get
        {
            // Created on first read, so the getter never returns null unless null was set through
            // the setter.
            if (nodeInfo == null)
                nodeInfo = new Dictionary<object, object>();

            return nodeInfo;
        }
        set => nodeInfo = value;
    }

    /// <summary>
    /// the nodes below the current one. empty if leaf.
    /// </summary>
    public LinkedList<LwTreeNode<T>> Children { get; set; }

    /// <summary>
    /// Constructs a node with data<br/>
    /// Set children to a new linked list.
    /// </summary>
    /// <param name="data">data to set in node.</param>
    public LwTreeNode(T data)
    {
        Value = data;
        Children = new LinkedList<LwTreeNode<T>>();
    }

    /// <summary>
    /// add a new node below this one (child).
    /// </summary>
    /// <param name="data">node to add.</param>
    public void AddNode(LwTreeNode<T> data)
    {
        // Added at the front, so children come out in reverse order of insertion and index 0 is
        // the newest.
        Children.AddFirst(data);
    }

    public void AddChild(T value)
    {
        Children.AddFirst(new LwTreeNode<T>(value));
    }

    /// <summary>
    /// return child i.
    /// </summary>
    /// <param name="i">child number to return.</param>
    /// <returns>null if none found, else child.</returns>
    public LwTreeNode<T> GetChild(int i)
    {
        foreach (var wt in Children)
        {
            // Zero-based: i=0 returns the first child; an index that is negative or past the end
            // returns null.
            if (--i == -1)
                return wt;
        }
        return null;
    }
}
