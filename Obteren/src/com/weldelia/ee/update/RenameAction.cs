/*
 * Holds one pending rename of a node and carries it out when apply is called. The constructor
 * stores the new name after passing it through fixNodeName. apply records the node's root as
 * affected, renames the node, and then drops the type annotation of a renamed element or
 * attribute, because the old type may no longer fit the new name.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;


namespace com.weldelia.ee.update
{
	public class RenameAction : com.weldelia.ee.update.PendingUpdateAction
	{
		private net.sf.saxon.om.NodeInfo node;

		private net.sf.saxon.om.NodeName newName;

		private const int PHASE = 0;
		
		public virtual net.sf.saxon.om.NodeName getNewName()
		{
			return newName;
		}


		[LineNumberTable(new byte[]{159, 168, 104, 103, 109})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal RenameAction(net.sf.saxon.om.NodeInfo node, net.sf.saxon.om.NodeName newName):base()
		{
			this.node = node;
			this.newName = fixNodeName(newName);
		}
		
		[IKVM.Attributes.Signature("(Lnet/sf/saxon/expr/XPathContext;Ljava/util/Set<Lnet/sf/saxon/om/MutableNodeInfo;>;)V")]
		[LineNumberTable(new byte[]{159, 180, 119, 118, 108, 104, 146})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void  apply(net.sf.saxon.expr.XPathContext context, java.util.Set affectedRootSet)
		{
			// The root is added before the rename, and the casts assume a mutable node;
			// RenameExpression rejects non-mutable targets before it creates this action.
			affectedRootSet.add((net.sf.saxon.om.MutableNodeInfo) node.getRoot());
			((net.sf.saxon.om.MutableNodeInfo) node).rename(newName);
			switch (node.getNodeKind())
			{
				
				case net.sf.saxon.type.Type.ELEMENT: 
				case net.sf.saxon.type.Type.ATTRIBUTE: 
					((net.sf.saxon.om.MutableNodeInfo) node).removeTypeAnnotation();
					break;
				}
		}
		
		public override net.sf.saxon.om.NodeInfo getTargetNode()
		{
			return node;
		}
		
		public override int getApplyPhase()
		{
			return PHASE;
		}
	}
}
