/*
 * An abstract base for item-by-item group boundary tests in a streamed ForEachGroup. It holds the
 * grouping expression and the XPath context that subclasses read in notifyItem. The subclasses
 * shown evaluate their key or pattern against the context item of getLocalContext(). So that
 * context must be on the current item when notifyItem is called.
 */
using System;
namespace com.weldelia.ee.stream.adjunct
{
	
	public abstract class GroupBoundaryTester : global::java.lang.Object
	{
		/// <summary>
		/// Called once per item, in input order; the shown subclasses carry state from one call to
		/// the next.
		/// </summary>
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		public abstract bool notifyItem();
		
		private net.sf.saxon.expr.XPathContext localContext;
		
		private net.sf.saxon.expr.instruct.ForEachGroup controllingExpression;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 175, 104, 103, 103
			})]
		public GroupBoundaryTester(net.sf.saxon.expr.instruct.ForEachGroup expression, net.sf.saxon.expr.XPathContext context) : base()
		{
			controllingExpression = expression;
			localContext = context;
		}
		
		protected internal virtual net.sf.saxon.expr.XPathContext getLocalContext()
		{
			return localContext;
		}
		
		/// <summary>
		/// GroupStartingTester and GroupEndingTester copy the pattern in their constructors, so a
		/// later change here does not affect them. GroupAdjacentTester reads the key on every call
		/// and does pick it up.
		/// </summary>
		public virtual void  setControllingExpression(net.sf.saxon.expr.instruct.ForEachGroup controllingExpression)
		{
			this.controllingExpression = controllingExpression;
		}
		
		public virtual net.sf.saxon.expr.instruct.ForEachGroup getControllingExpression()
		{
			return controllingExpression;
		}
	}
}
