/*
 * Holds one pending update that replaces a mutable node's string value. apply writes the stored
 * content, drops the type annotation of element, text and attribute targets, and records the
 * target's root as affected. getApplyPhase places element targets in phase 4 and every other
 * target in phase 1.
 */
using ikvm.@lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using System.Runtime.CompilerServices;

namespace com.weldelia.ee.update
{
	public class ReplaceValueAction : PendingUpdateAction
	{
		private string content;

		private MutableNodeInfo targetNode;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			185,
			108,
			127,
			2,
			108,
			108,
			139,
			109
		})]
		public override void apply(XPathContext context, Set affectedRootSet)
		{
			// The root is read before the value changes, and that root is the one recorded in
			// affectedRootSet.
			NodeInfo root = targetNode.getRoot();
			targetNode.replaceStringValue(CharSequence.Cast(content));
			int nodeKind = ((NodeInfo)targetNode).getNodeKind();
			if (nodeKind == 1 || nodeKind == 3 || nodeKind == 2)
			{
				targetNode.removeTypeAnnotation();
			}
			affectedRootSet.add((MutableNodeInfo)root);
		}

		public override NodeInfo getTargetNode()
		{
			return targetNode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			173,
			104,
			103,
			103
		})]
		internal ReplaceValueAction(string content, MutableNodeInfo targetNode)
		{
			this.content = content;
			this.targetNode = targetNode;
		}

		[LineNumberTable(72)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int getApplyPhase()
		{
			return ((NodeInfo)targetNode).getNodeKind() != 1 ? 1 : 4;
		}
	}
}
