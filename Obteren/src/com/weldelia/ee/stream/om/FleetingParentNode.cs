/*
 * Base class for streamed nodes that can have children. It keeps a flag, false until
 * setHasChildren changes it, which hasChildNodes returns in place of the base class's constant
 * false, and subclasses implement notify.
 */
#pragma warning disable 109
namespace com.weldelia.ee.stream.om
{
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;
	
	
	public abstract class FleetingParentNode : FleetingNode
	{
		private bool hasChildren;
		
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		public abstract void  notify(net.sf.saxon.@event.Receiver r);
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 151, 136})]
		public FleetingParentNode()
		{
			hasChildren = false;
		}
		
		public override bool hasChildNodes()
		{
			return hasChildren;
		}
		
		public virtual void  setHasChildren(bool has)
		{
			hasChildren = has;
		}
	}
}
