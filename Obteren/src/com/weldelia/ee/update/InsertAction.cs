/*
 * Holds one pending insertion of a node array relative to a mutable target node and performs it in
 * apply. The position code chooses between insertChildren and insertSiblings and also sets the
 * apply phase. The target's root is added to the affected set after the insertion.
 */
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 109


namespace com.weldelia.ee.update
{
	public class InsertAction : PendingUpdateAction
	{
		private net.sf.saxon.om.NodeInfo[] content;
		private net.sf.saxon.om.MutableNodeInfo targetNode;
		private int position;
		private bool inheritNamespaces;

		public InsertAction(net.sf.saxon.om.NodeInfo[] content, net.sf.saxon.om.MutableNodeInfo targetNode, int position, bool inherit)
		{
			this.content = content;
			this.targetNode = targetNode;
			this.position = position;
			inheritNamespaces = inherit;
		}

		public override void apply(global::net.sf.saxon.expr.XPathContext context, java.util.Set affectedRootSet)
		{
			// Checks whether any content node has kind 1 or 3; the scan stops at the first match.
			// For example, kinds 2 then 1 set the flag at the second node.
			bool changesContent = false;
			foreach (net.sf.saxon.om.NodeInfo node in content)
			{
				int kind = node.getNodeKind();
				if (kind == 1 || kind == 3)
				{
					changesContent = true;
					break;
				}
			}
			// Codes 116, 117 and 120 insert children, with the flag true only for 116. Codes 118
			// and 119 insert siblings, with the flag true only for 119. Any other code throws.
			switch (position)
			{
			case 116:
				targetNode.insertChildren(content, true, inheritNamespaces);
				if (changesContent)
				{
					targetNode.removeTypeAnnotation();
				}
				break;
			case 117:
			case 120:
				targetNode.insertChildren(content, false, inheritNamespaces);
				if (changesContent)
				{
					targetNode.removeTypeAnnotation();
				}
				break;
			case 119:
				targetNode.insertSiblings(content, true, inheritNamespaces);
				if (changesContent)
				{
					((global::net.sf.saxon.om.MutableNodeInfo)targetNode.getParent()).removeTypeAnnotation();
				}
				break;
			case 118:
				targetNode.insertSiblings(content, false, inheritNamespaces);
				if (changesContent)
				{
					((global::net.sf.saxon.om.MutableNodeInfo)targetNode.getParent()).removeTypeAnnotation();
				}
				break;
			default:
				throw new java.lang.UnsupportedOperationException("Unknown insert position " + position);
			}
			// The root is cast to MutableNodeInfo before it goes into the set.
			affectedRootSet.add((global::net.sf.saxon.om.MutableNodeInfo)targetNode.getRoot());
		}

        public override global::net.sf.saxon.om.NodeInfo getTargetNode()
		{
			return targetNode;
		}

		public override int getApplyPhase()
		{
			// Position 120 runs in phase 1, and every other position runs in phase 2.
			return position != 120 ? 2 : 1;
		}
	}
}
