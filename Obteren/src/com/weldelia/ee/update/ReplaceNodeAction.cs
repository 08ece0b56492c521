/*
 * Holds a pending replacement of a mutable node by a sequence of nodes, carried out by apply.
 * apply reads the target's root and parent first. It replaces the target only if neither the
 * target nor its parent is marked deleted, and then records the root as affected and drops the
 * parent's type annotation.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;


namespace com.weldelia.ee.update
{
	public class ReplaceNodeAction : com.weldelia.ee.update.PendingUpdateAction
	{
		private net.sf.saxon.om.NodeInfo[] content;
		private net.sf.saxon.om.MutableNodeInfo targetNode;
		
		[LineNumberTable(new byte[]{159, 169, 104, 103, 103})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ReplaceNodeAction(net.sf.saxon.om.NodeInfo[] content, net.sf.saxon.om.MutableNodeInfo target):base()
		{
			this.content = content;
			this.targetNode = target;
		}
		
		[IKVM.Attributes.Signature("(Lnet/sf/saxon/expr/XPathContext;Ljava/util/Set<Lnet/sf/saxon/om/MutableNodeInfo;>;)V")]
		[LineNumberTable(new byte[]{159, 181, 108, 113, 117, 114, 109, 136})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void  apply(net.sf.saxon.expr.XPathContext context, java.util.Set affectedRootSet)
		{
			// Root and parent are fetched before the replacement changes the tree. If either node
			// is already marked deleted, nothing happens and the root is not added to the set.
			net.sf.saxon.om.NodeInfo root = getTargetNode().getRoot();
			net.sf.saxon.om.MutableNodeInfo parent = (net.sf.saxon.om.MutableNodeInfo) getTargetNode().getParent();
			if (!parent.isDeleted() && !targetNode.isDeleted())
			{
				targetNode.replace(content, true);
				affectedRootSet.add((net.sf.saxon.om.MutableNodeInfo) root);
				parent.removeTypeAnnotation();
			}
		}
		
		public override net.sf.saxon.om.NodeInfo getTargetNode()
		{
			return (net.sf.saxon.om.NodeInfo) targetNode;
		}

		
		public virtual net.sf.saxon.om.NodeInfo[] getNewContent()
		{
			return content;
		}
		
		public override int getApplyPhase()
		{
			return 3;
		}
	}
}
