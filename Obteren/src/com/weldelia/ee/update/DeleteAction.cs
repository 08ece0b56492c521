using IKVM.Attributes;
using java.lang;
using java.util;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using System.Runtime.CompilerServices;

namespace com.weldelia.ee.update
{
  /// <summary>A pending update representing the deletion of a single node when the pending updates are finalised.</summary>
  [SourceFile("DeleteAction.java")]
  public class DeleteAction : PendingUpdateAction
  {
    private NodeInfo targetNode;
    /// <summary>
    /// Deletions use apply phase 5, the value also returned by getApplyPhase. Lists that order
    /// actions by phase put a delete after actions with a lower phase number.
    /// </summary>
    public const int PHASE = 5;

    [LineNumberTable(new byte[] {159, 166, 104, 103, 104, 144})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DeleteAction(NodeInfo node)
    {
      this.targetNode = node;
      // The node is stored before the check, but a non-mutable node always causes an exception, so
      // the action is never built for one.
      if (!(node is MutableNodeInfo))
      {
        string msg = "Attempting to delete a non-updateable node";
        throw new IllegalArgumentException(msg);
      }
    }

    /// <summary>Execute the action</summary>
    /// <param name="context">the XPath dynamic evaluation context</param>
    /// <param name="affectedRootSet">the set of root trees that have been altered by the update</param>
    [LineNumberTable(new byte[] {159, 185, 146, 108, 113, 119, 112, 108, 168})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    [Signature("(Lnet/sf/saxon/expr/XPathContext;Ljava/util/Set<Lnet/sf/saxon/om/MutableNodeInfo;>;)V")]
    public override void apply(XPathContext context, Set affectedRootSet)
    {
      // A node already removed, for example one listed twice or one inside a subtree deleted
      // earlier, is skipped. It does not count its tree as affected.
      if (((MutableNodeInfo) this.targetNode).isDeleted())
        return;
      int nodeKind = this.targetNode.getNodeKind();
      // The parent and root are read before delete(), while the node is still attached. After
      // deletion they may no longer be reachable from it.
      MutableNodeInfo parent = (MutableNodeInfo) this.targetNode.getParent();
      // The root is recorded so that CopyModifyExpression can check that only copied trees were
      // changed.
      affectedRootSet.add((object) (MutableNodeInfo) this.targetNode.getRoot());
      ((MutableNodeInfo) this.targetNode).delete();
      // For the three node kinds tested here, removing the node changes the parent's content. The
      // parent's type annotation can then no longer be relied on, so it is removed. Other kinds
      // leave the parent's annotation as it is.
      if (nodeKind != 1 && nodeKind != 2 && nodeKind != 3)
        return;
      parent.removeTypeAnnotation();
    }

    /// <summary>Get the node affected by this update action. For a Rename, Replace, or
    /// ReplaceValue action, this is the node whose (name, type, or value) is changed.
    /// For deletion, the node to be removed. For the various "add" instructions, the target
    /// node which is the node before or after which the new nodes are to be inserted, or the
    /// parent node to which new children are to be appended.
    /// This method is used primarily for diagnostic output.</summary>
    /// <returns>the target node</returns>
    public override NodeInfo getTargetNode()
    {
      return this.targetNode;
    }

    /// <summary>Get the "apply" phase. It is possible that the target node of an updating expression is created
    /// dynamically (by a transform, say) in which case the single pending update list is used, even though
    /// the pending updates are a mixture of XSLT and XQuery Update. In this case we need to apply the
    /// updates in the right order.</summary>
    /// <returns>the apply phase</returns>
    public override int getApplyPhase()
    {
      return 5;
    }
  }
}
