using System;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 109


namespace com.weldelia.ee.update
{
	
	
	///
	/// <para>Insert Attribute Action.</para>
	/// 
	public class InsertAttributeAction : PendingUpdateAction
	{
		private net.sf.saxon.om.MutableNodeInfo element;
		private net.sf.saxon.om.NodeName name;
		private net.sf.saxon.type.SimpleType typeCode;
		private java.lang.CharSequence value;
		private int properties;

		/// @param element       the element to which the attribute is to be added
		/// @param name          the name of the attribute
		/// @param typeCode      the type annotation of the new attribute
		/// @param value         the string value of the new attribute
		/// 
		internal InsertAttributeAction(net.sf.saxon.om.MutableNodeInfo element, net.sf.saxon.om.NodeName name, net.sf.saxon.type.SimpleType typeCode, java.lang.CharSequence value, int properties)
		{
			this.element = element;
			// The name is stored after fixNodeName, so the duplicate check and getAttributeName
			// both use the adjusted name.
			this.name = fixNodeName(name);
			this.typeCode = typeCode;
			this.value = value;
			this.properties = properties;
		}

		/// 
		/// Applies this update action. Typically this involves modifying the document
		/// to which the action relates. If the update action cannot be applied for some
		/// reason the method should throw an exception.
		/// 
		/// @param context        the dynamic evaluation context
		/// @param affectedRootSet a place to return the set of roots of documents affected
		/// by the update.
		/// @throws XPathException if the update action fails
		/// 
		public override void apply(global::net.sf.saxon.expr.XPathContext context, global::java.util.Set affectedRootSet)
		{
			// An attribute with the same namespace URI and local name already on the element
			// raises XUDY0021 before anything is changed.
			if (element.getAttributeValue(name.getURI(), name.getLocalPart()) != null)
			{
				throw new net.sf.saxon.trans.XPathException("Attempt to insert an attribute " + name.getDisplayName() + " that is already present on the target element", "XUDY0021");
			}
			// The root is added before the attribute, so it is already recorded if addAttribute
			// throws.
			affectedRootSet.add((net.sf.saxon.om.MutableNodeInfo)element.getRoot());
			element.addAttribute(name, typeCode, value, properties);
			// Adding an attribute changes the element, so its own type annotation is dropped while
			// the new attribute keeps typeCode.
			element.removeTypeAnnotation();
		}

		public override net.sf.saxon.om.NodeInfo getTargetNode()
		{
			return element;
		}

		public virtual net.sf.saxon.om.NodeName getAttributeName()
		{
			return name;
		}

		public virtual net.sf.saxon.type.SimpleType getNewTypeCode()
		{
			return typeCode;
		}

		public virtual java.lang.CharSequence getNewStringValue()
		{
			return value;
		}

		public override int getApplyPhase()
		{
			// Always phase 2, the same phase as inserts other than position 120.
			return 2;
		}
	}
}
