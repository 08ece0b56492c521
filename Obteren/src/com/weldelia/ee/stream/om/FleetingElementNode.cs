/*
 * Represents one element in a streamed tree, holding its attribute map and in-scope namespace map
 * directly instead of child nodes for them. Attribute nodes are built only on demand: the
 * attribute axis either looks up a single attribute through a name test, or wraps every attribute
 * through AttributeNodeFactory and filters the result. The namespace axis is delegated to
 * NamespaceNode, and every other axis goes to FleetingParentNode. Index helpers report positions
 * in attribute-map order and namespace-axis order. Notifying a Receiver emits a start-element
 * event carrying these maps, and copying is refused.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using java.util.function;
using net.sf.saxon;
using net.sf.saxon.expr.parser;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.tree.iter;
using net.sf.saxon.tree.util;

namespace com.weldelia.ee.stream.om
{
	public class FleetingElementNode : com.weldelia.ee.stream.om.FleetingParentNode
	{
		// a map containing the namespace bindings for namespaces in scope on this element
		private net.sf.saxon.om.NamespaceMap inScopeNamespaces;

		// Attribute collection (name/value/type)
		private net.sf.saxon.om.AttributeMap attributes;

		/// <param name="one">first name to compare</param>
		/// <param name="two">second name to compare</param>
		/// <returns>-1 if <code>one</code> precedes <code>two</code>,
		/// 0 if they are the same, or +1 if <code>one</code> follows <code>two</code></returns>
		[LineNumberTable(new byte[]
			{
				160, 89, 105, 130, 127, 1, 103, 105, 98, 105,
				130, 98
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compareAttributeOrder(net.sf.saxon.om.NodeName one, net.sf.saxon.om.NodeName two)
		{

			// Equal names give 0 without scanning. Otherwise whichever name appears first in map
			// order decides. For attributes [a, b, c] with one = c and two = a, the scan meets a
			// first, which matches two, so the result is +1.
			if (one.Equals(two)) return 0;
			for (Iterator iter = attributes.iterator(); iter.hasNext();)
			{
				net.sf.saxon.om.AttributeInfo att = (net.sf.saxon.om.AttributeInfo) iter.next();
				net.sf.saxon.om.NodeName test = att.getNodeName();
				if (test.Equals(one))
				{
					return -1;
				}
				else if (test.Equals(two))
				{
					return +1;
				}
			}
			// Reached only when neither name is in the map, including when the map is empty.
			throw new java.lang.IllegalStateException("Attribute not found in attribute list");
		}

		/// <summary>Get the position of the namespace node having a given prefix
		/// </summary>
		/// <param name="prefix">the namespace prefix</param>
		/// <returns>the position if found; otherwise -1</returns>
		[LineNumberTable(new byte[]
			{
				160, 109, 98, 136, 106, 100, 110, 162
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getNamespaceNodeIndex(string prefix)
		{
			// Counts positions along the namespace axis and compares each node's local part, which
			// is the prefix. If the axis yields prefixes "", "x", "y", asking for "y" returns 2.
			int index = 0;
			AxisIterator it = iterateAxis(net.sf.saxon.om.AxisInfo.NAMESPACE);
			net.sf.saxon.om.NodeInfo next;
			while ((next = (net.sf.saxon.om.NodeInfo) it.next()) != null)
			{
				if (next.getLocalPart().Equals(prefix))
				{
					return index;
				}

				index++;
			}
			return -1;
		}

		/// <summary>Get the index position of an attribute having a given QName
		/// </summary>
		/// <param name="uri">the namespace URI</param>
		/// <param name="local">the local part of the name</param>
		/// <returns>the index position if found; otherwise <code>int.MaxValue</code></returns>
		[LineNumberTable(new byte[]
			{
				160, 76, 98, 127, 1, 103, 119, 130, 132, 98
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getAttributeIndex(string uri, string local)
		{
			// Matches both the namespace URI and the local name, and counts in map order. Unlike
			// getNamespaceNodeIndex, a miss returns int.MaxValue rather than -1.
			int index = 0;
			for (Iterator iter = attributes.iterator(); iter.hasNext();)
			{
				net.sf.saxon.om.AttributeInfo att = (net.sf.saxon.om.AttributeInfo) iter.next();
				net.sf.saxon.om.NodeName name = att.getNodeName();
				if (name.hasURI(uri) && name.getLocalPart().Equals(local))
				{
					return index;
				}

				index++;
			}
			return int.MaxValue;
		}

		public virtual void setAttributes(net.sf.saxon.om.AttributeMap attributes)
		{
			this.attributes = attributes;
		}

		public virtual void setNamespaceMap(net.sf.saxon.om.NamespaceMap namespaces)
		{
			inScopeNamespaces = namespaces;
		}

		/// <summary>Get a Fleeting node for an attribute with a given index position, which must be valid</summary>
		[LineNumberTable(new byte[]
			{
				88, 103, 102, 103, 103, 108, 108, 124
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private FleetingNode makeAttributeNode(net.sf.saxon.om.AttributeInfo a)
		{
			// A null AttributeInfo fails here with NullPointerException before any node is built.
			Objects.requireNonNull(a);
			// Each call builds a new node parented to this element, so iterating the attribute
			// axis twice yields distinct node objects with equal content.
			FleetingNode fan = new FleetingNode();
			fan.setParent(this);
			fan.setNodeKind(net.sf.saxon.type.Type.ATTRIBUTE);
			fan.setNodeName(a.getNodeName());
			fan.setTypeAnnotation(a.getType());
			fan.setStringValue(a.getValue());
			return fan;
		}

		public virtual net.sf.saxon.om.AttributeMap getAttributes()
		{
			return attributes;
		}

		/// <summary>
		/// Returns the stored map as-is. The two-argument constructor leaves it null until
		/// setNamespaceMap is called.
		/// </summary>
		public override net.sf.saxon.om.NamespaceMap getAllNamespaces()
		{
			// overrides default method which uses node-finding axes
			return inScopeNamespaces;
		}

		[LineNumberTable(new byte[]
			{
				159, 171, 104, 103, 103, 105
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FleetingElementNode(net.sf.saxon.om.NodeName name, net.sf.saxon.type.SchemaType type)
		{
			// This constructor leaves the attribute and namespace maps unset, so setAttributes and
			// setNamespaceMap must be called before the attribute axis or attribute lookups are
			// used, since both dereference the map.
			setNodeKind(net.sf.saxon.type.Type.ELEMENT);
			setNodeName(name);
			setTypeAnnotation(type);
		}

		[LineNumberTable(new byte[]
			{
				159, 177, 104, 103, 103, 103, 103, 106
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FleetingElementNode(net.sf.saxon.om.NodeName name, net.sf.saxon.type.SchemaType type,
			net.sf.saxon.om.AttributeMap attributes, net.sf.saxon.om.NamespaceMap namespaces)
		{
			setNodeKind(net.sf.saxon.type.Type.ELEMENT);
			setNodeName(name);
			setTypeAnnotation(type);
			setAttributes(attributes);
			setNamespaceMap(namespaces);
		}

		/// <summary>
		/// <code>copy()</code> has not been implemented on this class.
		/// </summary>
		[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
		[LineNumberTable(new byte[]
			{
				34, 112
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void copy(net.sf.saxon.@event.Receiver @out, int copyOptions, net.sf.saxon.s9api.Location locationId)
		{
			// The message embeds the element's display name as formatted by Err.wrap.
			throw new java.lang.UnsupportedOperationException(
				"copy() is not supported for streamed " + net.sf.saxon.trans.Err.wrap(getDisplayName(), 1) + " element node");
		}

		[Signature("(ILjava/util/function/Predicate<-Lnet/sf/saxon/om/NodeInfo;>;)Lnet/sf/saxon/tree/iter/AxisIterator;")]
		[LineNumberTable(new byte[]
			{
				57, 152, 109, 104, 104, 108, 48, 134, 153, 151,
				202, 170
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override AxisIterator iterateAxis(int axisNumber, Predicate nodeTest)
		{
			switch (axisNumber)
			{

				case net.sf.saxon.om.AxisInfo.ATTRIBUTE:
					// An empty attribute map returns an empty iterator without building any node.
					if (attributes.size() == 0) return net.sf.saxon.tree.iter.EmptyIterator.ofNodes();
					// A name test allows a direct lookup by fingerprint through the
					// configuration's name pool, which yields at most one node.
					if (nodeTest is net.sf.saxon.pattern.NameTest)
					{
						net.sf.saxon.om.AttributeInfo att = attributes.getByFingerprint(
							((NameTest) nodeTest).getFingerprint(), getConfiguration().getNamePool());
						return att != null ? net.sf.saxon.tree.iter.SingleNodeIterator.makeIterator(makeAttributeNode(att)) : net.sf.saxon.tree.iter.EmptyIterator.ofNodes();
					}
					else
					{
						// For any other test, every attribute is turned into a node by the
						// factory, and AxisFilter keeps only those that satisfy nodeTest.
						AttributeIterator subsiter = new AttributeIterator(this, attributes,
							new AttributeNodeFactory());
						return new Navigator.AxisFilter(subsiter, nodeTest);
					}

				case net.sf.saxon.om.AxisInfo.NAMESPACE:
					// Namespace nodes are produced by NamespaceNode.makeIterator for this element
					// and filtered there by nodeTest.
					return net.sf.saxon.tree.NamespaceNode.makeIterator(this, nodeTest);

				default:
					// Child, descendant, parent and the other axes follow FleetingParentNode's
					// handling.
					return base.iterateAxis(axisNumber, nodeTest);

			}
		}

		public override net.sf.saxon.om.NamespaceMap getInScopeNamespaces()
		{
			// overrides default method which uses a temporary tree
			return inScopeNamespaces;
		}

		[LineNumberTable((ushort) 182)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getAttributeValue(string uri, string local)
		{
			return attributes.getValue(uri, local);
		}

		[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
		[LineNumberTable(new byte[]
			{
				160, 128, 127, 3
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void notify(net.sf.saxon.@event.Receiver @out)
		{
			// Passes this node as the location. Only the start event is sent; content and the end
			// event are not.
			@out.startElement(this.getNodeName(), this.getSchemaType(), this.getAttributes(), this.getAllNamespaces(),
				this, net.sf.saxon.@event.ReceiverOption.NONE);
		}

		// builds the attribute node for an element and one of its attributes
		private sealed class AttributeNodeFactory : java.util.function.BiFunction
		{
			internal AttributeNodeFactory()
			{
			}

			/// <summary>
			/// Called by AttributeIterator with this element and one AttributeInfo, and returns the
			/// node built by makeAttributeNode.
			/// </summary>
			public object apply(object element, object attribute)
			{
				return ((FleetingElementNode) element).makeAttributeNode((net.sf.saxon.om.AttributeInfo) attribute);
			}

			public java.util.function.BiFunction andThen(java.util.function.Function after)
			{
				// Composition is left to BiFunction's default behaviour.
				return java.util.function.BiFunction.__DefaultMethods.andThen(this, after);
			}
		}
	}
}
