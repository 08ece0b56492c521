/*
 * Holds a pending replacement of one attribute of an element by a set of new attributes, carried
 * out by apply. apply requires a mutable element and records its root as affected. It then removes
 * the old attribute, adds each new attribute in iteration order and finally drops the element's
 * type annotation. Its phase is 3, the same as ReplaceNodeAction.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;


namespace com.weldelia.ee.update
{
	public class ReplaceAttributeAction : com.weldelia.ee.update.PendingUpdateAction
	{
		private net.sf.saxon.om.NodeInfo element;

		private net.sf.saxon.om.NodeInfo oldAttribute;

		private net.sf.saxon.om.AttributeMap newAttributes;
		
		public virtual net.sf.saxon.om.NodeInfo getOldAttribute()
		{
			return oldAttribute;
		}

		
		public virtual net.sf.saxon.om.AttributeMap getNewAttributes()
		{
			return newAttributes;
		}



		[LineNumberTable(new byte[]{159, 171, 104, 103, 103, 103})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ReplaceAttributeAction(net.sf.saxon.om.NodeInfo element, net.sf.saxon.om.NodeInfo oldAtt, net.sf.saxon.om.AttributeMap newAttributes):base()
		{
			this.element = element;
			this.oldAttribute = oldAtt;
			this.newAttributes = newAttributes;
		}
		
		[IKVM.Attributes.Signature("(Lnet/sf/saxon/expr/XPathContext;Ljava/util/Set<Lnet/sf/saxon/om/MutableNodeInfo;>;)V")]
		[LineNumberTable(new byte[]{159, 188, 109, 144, 183, 118, 108, 127, 4, 103, 103, 104, 
			104, 121, 144, 127, 13, 101, 114})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new System.String[]{"net.sf.saxon.trans.XPathException"})]
		public override void  apply(net.sf.saxon.expr.XPathContext context, java.util.Set affectedRootSet)
		{
			if (!(element is net.sf.saxon.om.MutableNodeInfo))
			{
				System.String msg = "Attempting to update a non-updateable element";
				throw new net.sf.saxon.trans.XPathException(msg);
			}
			// The root is registered before any change, so it is already in the set if a later add
			// throws partway through.
			affectedRootSet.add((net.sf.saxon.om.MutableNodeInfo) element.getRoot());
			((net.sf.saxon.om.MutableNodeInfo) element).removeAttribute(oldAttribute);
			int properties = 0;
			for (java.util.Iterator iter = newAttributes.iterator(); iter.hasNext(); )
			{
				net.sf.saxon.om.AttributeInfo att = (net.sf.saxon.om.AttributeInfo) iter.next();
				net.sf.saxon.om.NodeName nameCode = att.getNodeName();
				net.sf.saxon.type.SimpleType type = att.getType();
				System.String value_Renamed = att.getValue();
				properties = att.getProperties();
				// The existing-attribute test runs after the old attribute has been removed, so a
				// new attribute may reuse the old one's name. A clash with any other attribute,
				// including one added earlier in this loop, throws and leaves the attributes
				// already added in place.
				if (element.getAttributeValue(nameCode.getURI(), nameCode.getLocalPart()) != null)
				{
					System.String msg = "Attempting to add an attribute that already exists";
					throw new net.sf.saxon.trans.XPathException(msg);
				}
				((net.sf.saxon.om.MutableNodeInfo) element).addAttribute(nameCode, type, value_Renamed, properties);
			}
			((net.sf.saxon.om.MutableNodeInfo) element).removeTypeAnnotation();
		}
		
		public override net.sf.saxon.om.NodeInfo getTargetNode()
		{
			return element;
		}
		
		public override int getApplyPhase()
		{
			return 3;
		}
	}
}
