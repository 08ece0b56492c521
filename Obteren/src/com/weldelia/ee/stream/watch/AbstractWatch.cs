/*
 * Base class for Watch implementations that stores the pipeline configuration and namespace
 * resolver given to it and returns them unchanged. open, processItem and close do nothing here, so
 * subclasses override only the steps they need. Node matching, the anchor node, and the start and
 * end of a selected parent node are left abstract, and the start returns a Receiver.
 */
#pragma warning disable 109
namespace com.weldelia.ee.stream.watch
{
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;
	
	
	public abstract class AbstractWatch : java.lang.Object, com.weldelia.ee.stream.watch.Watch
	{
		/// <summary>
		/// Null until setPipelineConfiguration is called, and likewise the resolver until
		/// setNamespaceResolver is called.
		/// </summary>
		private net.sf.saxon.@event.PipelineConfiguration pipe;
		
		private net.sf.saxon.om.NamespaceResolver namespaceResolver;
		
		public void  setPipelineConfiguration(net.sf.saxon.@event.PipelineConfiguration pipe)
		{
			this.pipe = pipe;
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 161, 104})]
		public AbstractWatch()
		{
		}
		
		public net.sf.saxon.@event.PipelineConfiguration getPipelineConfiguration()
		{
			return pipe;
		}
		
		public void  setNamespaceResolver(net.sf.saxon.om.NamespaceResolver resolver)
		{
			this.namespaceResolver = resolver;
		}
		
		public net.sf.saxon.om.NamespaceResolver getNamespaceResolver()
		{
			return namespaceResolver;
		}
		
		/// <summary>
		/// The Terminator passed in is ignored by this base version.
		/// </summary>
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		public virtual void  open(com.weldelia.ee.stream.watch.Terminator terminator)
		{
		}
		
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		public virtual void  processItem(net.sf.saxon.om.Item item)
		{
		}
		
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		public virtual void  close()
		{
		}
		
		/// <summary>
		/// Subclasses decide whether a streamed node matches, given the evaluation context.
		/// </summary>
		[HideFromJava]
		public abstract bool matchesNode(com.weldelia.ee.stream.om.FleetingNode p0, net.sf.saxon.expr.XPathContext p1);
		
		[HideFromJava]
		public abstract bool matchesNodesOfKind(net.sf.saxon.type.UType p0);
		
		[HideFromJava]
		public abstract void  setAnchorNode(com.weldelia.ee.stream.om.FleetingParentNode p0);
		
		[HideFromJava]
		public abstract com.weldelia.ee.stream.om.FleetingParentNode getAnchorNode();
		
		[HideFromJava]
		public abstract net.sf.saxon.@event.Receiver startSelectedParentNode(com.weldelia.ee.stream.om.FleetingParentNode p0, net.sf.saxon.s9api.Location p1);
		
		[HideFromJava]
		public abstract void  endSelectedParentNode(net.sf.saxon.s9api.Location p0);
	}
}
