/*
 * Represents one node of a streamed tree as a Saxon NodeInfo. Each node keeps only its kind, name,
 * type annotation, optional string value, parent link and a number handed out by the document
 * node. The setters fill these fields in, and setParent must run before any call that reaches
 * root, because it copies the parent's root and takes the node number from it. Navigation covers
 * only the self, parent and ancestor axes. Identity and document order come from the parent chain,
 * and the parent element supplies the positions of attribute and namespace nodes.
 */
#pragma warning disable 109
namespace com.weldelia.ee.stream.om
{
	using jlCharSequence = java.lang.CharSequence;
	using jlIllegalStateException = java.lang.IllegalStateException;
	using nsType = net.sf.saxon.type.Type;
	using nsNamespaceBinding = net.sf.saxon.om.NamespaceBinding;
	using nsEmptyIterator = net.sf.saxon.tree.iter.EmptyIterator;
	using nsXPathException = net.sf.saxon.trans.XPathException;
	using System;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;
	
	
	[ImplementsAttribute(new string[] { "net.sf.saxon.om.NodeInfo" })]
	public class FleetingNode : java.lang.Object, net.sf.saxon.om.NodeInfo
	{
		// Null when no parent has been set, and getDepth then counts the node as depth 0.
		private FleetingNode parent;
		
		// Shared with the parent through setParent, and used for the system id, name pool,
		// configuration and tree info.
		protected internal FleetingDocumentNode root;
		
		private int nodeKind;
		
		private net.sf.saxon.om.NodeName nodeName;
		
		private net.sf.saxon.type.SchemaType typeAnnotation;
		
		// Stays null unless setStringValue is called, and getStringValue throws in that case.
		private java.lang.CharSequence stringValue;
		
		// Taken from the root when the parent is set, and used in the ids that generateId writes
		// for nodes other than attributes, namespaces and documents.
		private int nodeNumber;
		
		public int getNodeKind()
		{
			return nodeKind;
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(172)]
		public virtual string getBaseURI()
		//
		// This is an interface function. The interface is declared in class net.sf.saxon.om.NodeInfo.
		//
		{
			return net.sf.saxon.tree.util.Navigator.getBaseURI(this);
		}
		
		public net.sf.saxon.type.SchemaType getSchemaType()
		{
			return typeAnnotation;
		}
		
		public virtual void  setStringValue(jlCharSequence stringValue)
		{
			this.stringValue = stringValue;
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		[LineNumberTable(438)]
		public virtual net.sf.saxon.om.AtomicSequence atomize()
		{
			// The type annotation does the atomizing, so setTypeAnnotation must have been called
			// first.
			return typeAnnotation.atomize(this);
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(64)]
		public virtual int getDepth()
		{
			// Counts parent links recursively, so a node with no parent is at depth 0, its child
			// at 1 and a grandchild at 2.
			return (parent != null?parent.getDepth() + 1:0);
		}
		
		public net.sf.saxon.om.NodeInfo getParent()
		{
			return parent;
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(363)]
		public string getURI()
		{
			// A node without a name gives an empty string here, not null, and the same holds for
			// the local part, display name and prefix below.
			return (nodeName != null?nodeName.getURI():"");
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(349)]
		public string getLocalPart()
		{
			return (nodeName != null?nodeName.getLocalPart():"");
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(159)]
		public virtual string getSystemId()
		{
			// Reads root, which only setParent or a subclass sets.
			return root.getSystemId();
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{79, 100, 98, 107, 103, 97, 114, 127, 21, 116, 255, 5, 60, 225, 70})]
		public sealed override bool equals(System.Object other)
		{
			// After the identity check, two distinct objects are equal only if both are attributes
			// with the same parent object (compared by reference), URI and local name, or both are
			// namespace nodes with the same parent and local name. Elements and all other kinds
			// are equal only to themselves.
			if ((System.Object) this == other)
				return true;
			if (other is FleetingNode)
			{
				FleetingNode node = (FleetingNode) other;
				return (getNodeKind() == nsType.ATTRIBUTE && node.getNodeKind() == nsType.ATTRIBUTE && getParent() == node.getParent() && java.lang.String.instancehelper_equals(getURI(), node.getURI()) && java.lang.String.instancehelper_equals(getLocalPart(), node.getLocalPart())) || (getNodeKind() == nsType.NAMESPACE && node.getNodeKind() == nsType.NAMESPACE && getParent() == node.getParent() && java.lang.String.instancehelper_equals(getLocalPart(), node.getLocalPart()));
			}
			return false;
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{160, 89, 105, 130, 159, 39, 130, 115, 110, 130, 175, 105, 130, 105, 130, 203, 130, 105, 179, 255, 0, 69, 148, 106, 115, 130, 148, 110, 130, 175, 106, 179, 119, 119, 137, 148, 105, 115, 130, 148, 110, 130, 207})]
		public int compareOrder(net.sf.saxon.om.NodeInfo other)
		{
			if (equals(other))
			{
				return 0;
			}
			switch (getNodeKind())
			{
				
				// The document node comes before every node it is not equal to.
				case nsType.DOCUMENT:  return - 1;
				
				case nsType.ELEMENT:  // Element
				// Attributes and namespaces follow their owning element, so the element is
				// compared with that node's parent instead, and it comes first when that parent is
				// this element.
				if (other.getNodeKind() == nsType.ATTRIBUTE || other.getNodeKind() == nsType.NAMESPACE)
				{
					if (equals(other.getParent()))
					{
						return - 1;
					}
					return compareOrder(other.getParent());
				}
				else if (net.sf.saxon.tree.util.Navigator.isAncestorOrSelf(this, other))
				{
					return - 1;
				}
				else if (net.sf.saxon.tree.util.Navigator.isAncestorOrSelf(other, this))
				{
					return +1;
				}
				else
				{
					throw new jlIllegalStateException();
				}
				
				case nsType.TEXT: 
				
				case nsType.PROCESSING_INSTRUCTION: 
				
				case nsType.COMMENT:  // Text, comment or PI
				// Text, comment and processing-instruction nodes sort after any node they are not
				// equal to.
				return 1;
				
				case nsType.ATTRIBUTE:  // Attribute
				// Two attributes of the same element follow that element's attribute order, and
				// otherwise their owning elements decide.
				if (other.getNodeKind() == nsType.ATTRIBUTE)
				{
					if (getParent().equals(other.getParent()))
					{
						FleetingElementNode parent = (FleetingElementNode) getParent();
						return parent.compareAttributeOrder(net.sf.saxon.om.NameOfNode.makeName(this), net.sf.saxon.om.NameOfNode.makeName(other));
					}
					else
					{
						return getParent().compareOrder(other.getParent());
					}
				}
				else if (other.getNodeKind() == nsType.NAMESPACE)
				{
					// Namespace nodes come before the attributes of the same element.
					if (getParent().equals(other.getParent()))
					{
						return +1;
					}
					else
					{
						return getParent().compareOrder(other.getParent());
					}
				}
				else if (other.equals(getParent()))
				{
					// An attribute follows its own element, and for any other node its element
					// stands in for it.
					return + 1;
				}
				else
				{
					return getParent().compareOrder(other);
				}
				
				case nsType.NAMESPACE:  // Namespace
				if (other.getNodeKind() == nsType.NAMESPACE)
				{
					if (getParent().equals(other.getParent()))
					{
						FleetingElementNode parent = (FleetingElementNode) getParent();
						// Namespace nodes of one element are ordered by their index, which is
						// looked up by local name. Equal indexes give 1, not 0. For example,
						// indexes 2 and 1 give 1, and 1 and 2 give -1.
						int a = parent.getNamespaceNodeIndex(getLocalPart());
						int b = parent.getNamespaceNodeIndex(other.getLocalPart());
						return (a >= b?1:- 1);
					}
					else
					{
						return getParent().compareOrder(other.getParent());
					}
				}
				else if (other.getNodeKind() == nsType.ATTRIBUTE)
				{
					if (getParent().equals(other.getParent()))
					{
						return - 1;
					}
					else
					{
						return getParent().compareOrder(other.getParent());
					}
				}
				else if (other.equals(getParent()))
				{
					return + 1;
				}
				else
				{
					return getParent().compareOrder(other);
				}
				
				default: 
				// Any other node kind raises an exception.
				throw new jlIllegalStateException();
				
			}
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(411)]
		public virtual net.sf.saxon.om.NamePool getNamePool()
		{
			return root.getNamePool();
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(400)]
		public virtual net.sf.saxon.Configuration getConfiguration()
		{
			return root.getConfiguration();
		}
		
		public virtual net.sf.saxon.om.TreeInfo getTreeInfo()
		{
			// The document node also serves as the TreeInfo.
			return root;
		}
		
		public virtual net.sf.saxon.om.NodeInfo head()
		{
			// A single node is a sequence of one item, so it is its own head.
			return this;
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 176, 104})]
		public FleetingNode()
		{
		}
		
		public virtual int getNodeNumber()
		{
			return nodeNumber;
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{27, 103, 108, 113})]
		public virtual void  setParent(FleetingNode parent)
		{
			// The parent must not be null. The node joins the parent's tree and takes the next
			// number from the root, so every call uses up a new number.
			this.parent = parent;
			root = parent.root;
			nodeNumber = root.allocateNodeNumber();
		}
		
		public virtual void  setNodeName(net.sf.saxon.om.NodeName name)
		{
			nodeName = name;
		}
		
		public virtual void  setNodeKind(int nodeKind)
		{
			this.nodeKind = nodeKind;
		}
		
		public virtual void  setTypeAnnotation(net.sf.saxon.type.SchemaType typeAnnotation)
		{
			this.typeAnnotation = typeAnnotation;
		}
		
		public virtual net.sf.saxon.s9api.Location saveLocation()
		{
			// The node serves as its own Location and is returned as is.
			return this;
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{160, 179, 112, 144})]
		public string getStringValue()
		{
			// A streamed node has a string value only if one was supplied, and otherwise this
			// throws instead of returning an empty string.
			if (stringValue == null)
			{
				throw new java.lang.UnsupportedOperationException("The string value of a streamed node is not available");
			}
			return stringValue.toString();
		}
		
		public virtual bool hasFingerprint()
		{
			return true;
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{160, 215, 104, 130})]
		public int getFingerprint()
		{
			// A node without a name gives -1 even though hasFingerprint reports true. Otherwise
			// the root's name pool resolves the fingerprint.
			if (nodeName == null)
			{
				return -1;
			}
			return nodeName.obtainFingerprint(getNamePool());
		}
		
		public net.sf.saxon.om.NodeName getNodeName()
		{
			return nodeName;
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(377)]
		public string getDisplayName()
		{
			return (nodeName != null?nodeName.getDisplayName():"");
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(389)]
		public string getPrefix()
		{
			return (nodeName != null?nodeName.getPrefix():"");
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[Signature("(ILjava/util/function/Predicate<-Lnet/sf/saxon/om/NodeInfo;>;)Lnet/sf/saxon/tree/iter/AxisIterator;")]
		[LineNumberTable(new byte[]{161, 97, 110, 136, 159, 29, 106, 136, 240, 69, 106, 138, 240, 69, 175, 170, 168, 168, 191, 22})]
		public virtual net.sf.saxon.tree.iter.AxisIterator iterateAxis(int axisNumber, java.util.function.Predicate nodeTest)
		{
			// Axes that AxisInfo reports as empty for this node kind return an empty iterator
			// straight away.
			if (net.sf.saxon.om.AxisInfo.isAlwaysEmpty(axisNumber, nodeKind))
			{
				return nsEmptyIterator.ofNodes();
			}
			switch (axisNumber)
			{
				
				case net.sf.saxon.om.AxisInfo.ANCESTOR:
				// The document node has no ancestors. Other nodes walk the parent chain and leave
				// themselves out.
				if (nodeKind == nsType.DOCUMENT)
				{
					return nsEmptyIterator.ofNodes();
				}
				return new net.sf.saxon.tree.util.Navigator.AxisFilter(new net.sf.saxon.tree.util.Navigator.AncestorEnumeration(this, false), nodeTest);
				
				
				case net.sf.saxon.om.AxisInfo.ANCESTOR_OR_SELF:
				if (nodeKind == nsType.DOCUMENT)
				{
					return net.sf.saxon.tree.util.Navigator.filteredSingleton(this, nodeTest);
				}
				return new net.sf.saxon.tree.util.Navigator.AxisFilter(new net.sf.saxon.tree.util.Navigator.AncestorEnumeration(this, true), nodeTest);
				
				
				// The parent, which may be null, is wrapped as a filtered singleton.
				case net.sf.saxon.om.AxisInfo.PARENT:  return net.sf.saxon.tree.util.Navigator.filteredSingleton(getParent(), nodeTest);
				
				
				case net.sf.saxon.om.AxisInfo.SELF:  return net.sf.saxon.tree.util.Navigator.filteredSingleton(this, nodeTest);
				
				
				// The attribute and namespace axes give nothing from these nodes.
				case net.sf.saxon.om.AxisInfo.ATTRIBUTE:  return nsEmptyIterator.ofNodes();
				
				
				case net.sf.saxon.om.AxisInfo.NAMESPACE:  return nsEmptyIterator.ofNodes();
				
				
				// everything else
				default: 
				// Every other axis, such as child or following, is refused with error code
				// SXST0061 naming the axis, wrapped in an unsupported-operation exception.
				throw new java.lang.UnsupportedOperationException(new nsXPathException("Navigation using " + net.sf.saxon.om.AxisInfo.axisName[axisNumber] + " axis is not supported from a streamed input node", "SXST0061"));
				
			}
		}
		
		public virtual string getAttributeValue(string uri, string local)
		{
			// This base version returns null for every name.
			return null;
		}
		
		public virtual net.sf.saxon.om.NodeInfo getRoot()
		{
			return root;
		}
		
		public virtual bool hasChildNodes()
		{
			return false;
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{161, 189, 159, 7, 108, 105, 127, 28, 133, 108, 105, 127, 22, 133, 127, 16, 130, 127, 16, 159, 8})]
		public virtual void  generateId(net.sf.saxon.tree.util.FastStringBuffer buffer)
		{
			// An attribute or namespace id extends its parent's id with 'a' or 'n' and its index
			// in the parent. A document writes 's' and its absolute document number, and other
			// nodes add 'f' and their node number. For example, an element numbered 7 in document
			// 3 gives s3f7, and its attribute at index 0 gives s3f7a0.
			switch (getNodeKind())
			{
				
				case nsType.ATTRIBUTE:  
					getParent().generateId(buffer);
					buffer.cat('a');
					// The cast requires the parent of an attribute to be a FleetingElementNode.
					buffer.append("" + ((FleetingElementNode) getParent()).getAttributeIndex(getURI(), getLocalPart()));
					break;
				
				
				case nsType.NAMESPACE:  
					getParent().generateId(buffer);
					buffer.cat('n');
					buffer.append("" + ((FleetingElementNode) getParent()).getNamespaceNodeIndex(getLocalPart()));
					break;
				
				
				case nsType.DOCUMENT:  
					// Math.abs keeps a minus sign out of the id when the document number is
					// negative.
					buffer.append("s" + java.lang.Math.abs(getTreeInfo().getDocumentNumber()));
					break;
				
				
				default: 
					buffer.append("s" + java.lang.Math.abs(getTreeInfo().getDocumentNumber()));
					buffer.append("f" + nodeNumber);
					break;
				
			}
		}
		
		public virtual net.sf.saxon.om.NamespaceMap getInScopeNamespaces()
		{
			return null;
		}
		
		public virtual bool isStreamed()
		{
			return true;
		}
		
		// The value is ignored, because getSystemId always reads it from the root.
		public virtual void  setSystemId(string systemId)
		{
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(631)]
		public virtual jlCharSequence getStringValueCS()
		{
			// Needs a string value set through setStringValue.
			return stringValue.toString();
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		[LineNumberTable(637)]
		public virtual nsNamespaceBinding[] getDeclaredNamespaces(nsNamespaceBinding[] buffer)
		{
			// Declared namespaces are not available from this class.
			throw new java.lang.UnsupportedOperationException();
		}
		
		public virtual net.sf.saxon.om.NamespaceMap getAllNamespaces()
		{
			return null;
		}
	}
}
