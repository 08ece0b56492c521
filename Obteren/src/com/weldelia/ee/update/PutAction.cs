/*
 * Records a request to serialize a node to an output URI as a pending update, to be carried out
 * later. The constructor captures the node and URI. apply builds a stream result for the URI and
 * serializes the node using the primary serialization properties of the executable run by the
 * context's controller.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;


namespace com.weldelia.ee.update
{
	public class PutAction : com.weldelia.ee.update.PendingUpdateAction
	{
		private net.sf.saxon.om.NodeInfo node;

		private System.String outputUri;

		/// <summary>
		/// Phase value reported by getApplyPhase; it is higher than the rename action's 0 and the
		/// replace actions' 3.
		/// </summary>
		public const int PHASE = 6;

		[LineNumberTable(new byte[]{159, 165, 104, 103, 103})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PutAction(net.sf.saxon.om.NodeInfo node, System.String outputUri):base()
		{
			this.node = node;
			this.outputUri = outputUri;
		}
		
		
		[IKVM.Attributes.Signature("(Lnet/sf/saxon/expr/XPathContext;Ljava/util/Set<Lnet/sf/saxon/om/MutableNodeInfo;>;)V")]
		[LineNumberTable(new byte[]{159, 181, 108, 118, 111})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new System.String[]{"net.sf.saxon.trans.XPathException"})]
		public override void  apply(net.sf.saxon.expr.XPathContext context, java.util.Set affectedRootSet)
		{
			// The URI is given to StreamResult as its system id, so output goes to that location.
			// No tree is modified, so affectedRootSet is left untouched.
			javax.xml.transform.stream.StreamResult target = new javax.xml.transform.stream.StreamResult(outputUri);
			java.util.Properties props = context.getController().getExecutable().getPrimarySerializationProperties().getProperties();
			net.sf.saxon.query.QueryResult.serialize(node, target, props);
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
