using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;

#pragma warning disable 108, 109

namespace com.weldelia.ee.domino
{
	/// <summary>
	/// Read-only attribute node over a DOM Attr, owned by one element of a DominoTree. Identity is
	/// the pair of parent and expanded name, not the DOM object, so two wrappers built for the same
	/// attribute compare equal.
	/// </summary>
	[Implements(new string[] { "net.sf.saxon.om.NodeInfo" })]
	public class DominoAttr : global::java.lang.Object, global::net.sf.saxon.om.NodeInfo, global::javax.xml.transform.Source, global::net.sf.saxon.om.Item, global::net.sf.saxon.om.GroundedValue, global::net.sf.saxon.om.Sequence, global::net.sf.saxon.s9api.Location, global::javax.xml.transform.SourceLocator, global::org.xml.sax.Locator
	{

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(214)]
		public virtual string getLocalPart()
		{
			// DOM only fills the local name for namespace-aware nodes, so for an Attr created
			// without namespace support the node name after its first colon, as getPrefix splits
			// it, stands in.
			return domAttr.getLocalName() ?? domAttr.getNodeName().Substring(domAttr.getNodeName().IndexOf(':') + 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 114, 108 })]
		public virtual string getURI()
		{
			// DOM reports "no namespace" as null, but the node model expects an empty string, so
			// null is mapped to "".
			var hilfsString = domAttr.getNamespaceURI();

			return hilfsString != null ? hilfsString : "";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 38, 121, 104, 120, 251, 61 })]
		public override bool equals(object other)
		{
			// Two wrappers are the same attribute when their parents are equal and the local name
			// and namespace URI match. The prefix is ignored, so "a:x" and "b:x" bound to one URI
			// count as equal, and a name is unique within one element.
			return (!(other is DominoAttr) || !parent.equals(((DominoAttr)other).parent) || !getLocalPart().Equals(((DominoAttr)other).getLocalPart()) || !getURI().Equals(((DominoAttr)other).getURI())) ? false : true;
		}

		/// <summary>
		/// Gets the parent node of this attribute node.
		/// </summary>
		/// <returns>the parent. For a top-level attribute this will be an element node. Can
		/// return null for an attribute node that has no parent.
		/// </returns>
		public virtual global::net.sf.saxon.om.NodeInfo getParent()
		{
			return parent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(465)]
		public virtual string getStringValue()
		{
			return domAttr.getValue();
		}

		// Parent must not be null: getRoot, generateId and most axes dereference it without a
		// check.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 171, 104, 103, 103, 103 })]
		public DominoAttr(DominoTree tree, DominoNode parent, global::org.w3c.dom.Attr domAttr)
		{
			this.tree = tree;
			this.parent = parent;
			this.domAttr = domAttr;
		}

		/// <summary>
		/// Return the effective boolean value of this node
		/// </summary>
		/// <returns>the effective boolean value, which is true: all nodes are true</returns>
		[IKVM.Attributes.ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		public virtual bool effectiveBooleanValue()
		{
			return true;
		}

		/// <summary>
		/// Get the tree info for the document containing this node
		/// </summary>
		/// <returns>the TreeInfo</returns>
		public virtual global::net.sf.saxon.om.TreeInfo getTreeInfo()
		{
			return tree;
		}

		/// <summary>
		/// Determine the node kind
		/// </summary>
		/// <returns>Type.ATTRIBUTE</returns>
		public virtual int getNodeKind()
		{
			return 2;
		}

		/// <summary>
		/// Get the System ID for the node.
		/// </summary>
		/// <returns>the System ID of the document containing the node</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(110)]
		public virtual string getSystemId()
		{
			return tree.getSystemId();
		}

		/// <summary>
		/// Get the base URI for the node.
		/// </summary>
		/// <returns>
		/// the base URI of the node
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(124)]
		public virtual string getBaseURI()
		{
			return global::net.sf.saxon.tree.util.Navigator.getBaseURI(this);
		}

		/// <summary>
		/// Compare the relative position of this node and another node in document order.
		/// The other node may be in a different document. Document order for nodes
		/// in different documents is stable within a query (that is, A before B implies
		/// A.compareOrder(B) returns &lt;0, and vice versa; but the relative order of two nodes in
		/// different documents may vary from one query to another).
		/// If the nodes are is distinct documents, it is <i>implementation-dependent</i> whether
		/// the first node is deemed to come before or after the second, but the result will be
		/// consistent with the order returned by <code>getDocumentNumber()</code>: if the
		/// document number of the first node is lower, then the nodes will be deemed to be in the same
		/// order as their document numbers.
		/// </summary>
		/// <param name="other">the other node, whose position is to be compared with this
		/// node
		/// </param>
		/// <returns>
		/// -1 if this node precedes the other node, +1 if it follows the other
		/// node, or 0 if they are the same node. (In this case, isSameNode()
		/// will always return true, and the two nodes will produce the same result
		/// for generateId())
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 95, 104, 110, 104, 174, 169, 105, 130, 109,
			127, 1, 134, 106, 134, 138, 121 })]
		public virtual int compareOrder(global::net.sf.saxon.om.NodeInfo other)
		{
			// Holds the DOM node to compare against, taken from whichever wrapper type the other
			// node is.
			object theOther;
			if (other is DominoAttr)
			{
				theOther = ((DominoAttr)other).domAttr;
			}
			else
			{
				// A node of some other model cannot be positioned by DOM, so that node is asked
				// instead and its answer negated. For example, if it returns -1 (it precedes
				// this), this returns 1.
				if (!(other is DominoNode))
				{
					return -other.compareOrder(this);
				}
				theOther = ((DominoNode)other).getDomNode();
			}
			// This check runs before DOM is asked, because compareDocumentPosition on the same
			// attribute sets no ordering bits and would reach the AssertionError below.
			if (this.equals(other))
			{
				return 0;
			}
			// Calls on the same attribute are serialised by locking the wrapped DOM node.
			lock (domAttr)
			{
				var i = domAttr.compareDocumentPosition((global::org.w3c.dom.Node)theOther);
				// 10 is DOCUMENT_POSITION_PRECEDING (2) plus DOCUMENT_POSITION_CONTAINS (8). Here
				// the other node lies before this one or is one of its ancestors, so this node
				// comes after it.
				if ((i & 10) != 0)
				{
					return 1;
				}

				// 20 is DOCUMENT_POSITION_FOLLOWING (4) plus DOCUMENT_POSITION_CONTAINED_BY (16).
				// Here the other node lies after this one or inside it, so this node comes first.
				if ((i & 20) != 0)
				{
					return -1;
				}
			}
			// Reached only when DOM sets none of those bits, as it does for nodes that are not
			// connected to each other.
			throw new global::java.lang.AssertionError();
		}

		/// <summary>
		/// Determine whether the node has any children.
		/// </summary>
		/// <returns>False.</returns>
		public virtual bool hasChildNodes()
		{
			return false;
		}

		/// <summary>
		/// Determine whether the node has a fingerprint
		/// </summary>
		/// <returns>false</returns>
		public virtual bool hasFingerprint()
		{
			return false;
		}

		/// <summary>
		/// Get fingerprint. Returns -1 always.
		/// </summary>
		/// <returns>the fingerprint of the node or -1.</returns>
		public virtual int getFingerprint()
		{
			return -1;
		}

		/// <summary>
		/// Get display name of the node. This is the same as the result of calling
		/// getNodeName() for an element node, but for other node types it is a non-null
		/// string.
		/// </summary>
		/// <returns>the display name of the node.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(243)]
		public virtual string getDisplayName()
		{
			return domAttr.getNodeName();
		}

		/// <summary>
		/// Get prefix part of the name.
		/// </summary>
		/// <returns>The prefix part of the name, or an empty string if there is none.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 141, 108, 105, 100, 134 })]
		public virtual string getPrefix()
		{
			// Split on the first colon: "xml:lang" gives "xml"; "class" has no colon and gives "".
			var str = domAttr.getNodeName();
			var i = str.IndexOf(':');
			if (i < 0)
			{
				return "";
			}
			return str.Substring(0, i);
		}

		/// <summary>
		/// Get the schema type annotation
		/// </summary>
		/// <returns>the type annotation</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(278)]
		public virtual global::net.sf.saxon.type.SchemaType getSchemaType()
		{
			return global::net.sf.saxon.type.BuiltInAtomicType.UNTYPED_ATOMIC;
		}

		/// <summary>
		/// Get an enumeration of the axis having this node as origin.
		/// This method is guaranteed to return nodes in the appropriate axis order: that is,
		/// document order for a forwards axis, and reverse document order for a reverse axis.
		/// </summary>
		/// <param name="axisNumber">an integer identifying the axis; one of the constants
		/// defined in class {@link net.sf.saxon.om.AxisInfo}
		/// </param>
		/// <param name="nodeTest">A pattern to be matched by the returned nodes</param>
		/// <returns>a NodeEnumeration that scans the nodes reached by this axis in
		/// turn.
		/// </returns>
		/// <exception cref="java.lang.IllegalArgumentException">if the axis number is unknown</exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.SignatureAttribute("(ILjava/util/function/Predicate<-Lnet/sf/saxon/om/NodeInfo;>;)Lnet/sf/saxon/tree/iter/AxisIterator;")]
		[LineNumberTable(new byte[]
  		{
			160, 196, 159, 36, 176, 105, 150, 240, 74, 168,
			239, 69, 175, 240, 69, 170, 208
		})]
		public virtual global::net.sf.saxon.tree.iter.AxisIterator iterateAxis(int axisNumber, global::java.util.function.Predicate nodeTest)
		{
			// Axis numbers follow Saxon's AxisInfo. The ancestors of an attribute are its parent
			// element and that element's ancestors.
			switch (axisNumber)
			{
				// Ancestor: the parent's ancestor-or-self axis, which begins with the parent.
				case 0:
					return parent.iterateAxis(1, nodeTest);
				// Ancestor-or-self: this node is put in front only when it passes the test, so
				// order stays nearest first.
				case 1:
					if (nodeTest.test(this))
					{
						return new global::net.sf.saxon.tree.iter.PrependAxisIterator(this, parent.iterateAxis(1, nodeTest));
					}
					return parent.iterateAxis(1, nodeTest);
				// Attribute, child, descendant, following-sibling, namespace and
				// preceding-sibling. An attribute has none of these.
				case 2:
				case 3:
				case 4:
				case 7:
				case 8:
				case 11:
					return global::net.sf.saxon.tree.iter.EmptyIterator.ofNodes();
				// Following: computed generically from this node, then filtered by the test.
				case 6:
					return new global::net.sf.saxon.tree.util.Navigator.AxisFilter(new global::net.sf.saxon.tree.util.Navigator.FollowingEnumeration(this), nodeTest);
				// Parent: yields the parent when it passes the test, otherwise nothing.
				case 9:
					return global::net.sf.saxon.tree.util.Navigator.filteredSingleton(parent, nodeTest);
				// Preceding: false leaves ancestors out, as the preceding axis requires.
				case 10:
					return new global::net.sf.saxon.tree.util.Navigator.AxisFilter(new global::net.sf.saxon.tree.util.Navigator.PrecedingEnumeration(this, false), nodeTest);
				case 5:
				case 12:
					return global::net.sf.saxon.tree.util.Navigator.filteredSingleton(this, nodeTest);
				// Preceding-or-ancestor: true keeps ancestors in the result.
				case 13:
					return new global::net.sf.saxon.tree.util.Navigator.AxisFilter(new global::net.sf.saxon.tree.util.Navigator.PrecedingEnumeration(this, true), nodeTest);
			}
			// Any number outside 0 to 13 is rejected.
			throw new global::java.lang.IllegalArgumentException(new global::java.lang.StringBuilder().append("Unknown axis number ").append(axisNumber).toString());
		}

		// An attribute carries no attributes, so every lookup gives null.
		public virtual string getAttributeValue(string uri, string local)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(380)]
		public virtual global::net.sf.saxon.om.NodeInfo getRoot()
		{
			// An attribute has the same root as its parent.
			return getParent().getRoot();
		}

		/// <summary>
		/// Generate id.
		/// </summary>
		/// <param name="buffer">Buffer to contain the generated id.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 161, 35, 108, 107,
			127, 10 })]
		public virtual void generateId(global::net.sf.saxon.tree.util.FastStringBuffer buffer)
		{
			// The id is the parent's id, then "a", then the name pool fingerprint of URI and local
			// name. For example, a parent id "d1e3" and fingerprint 257 give "d1e3a257". The pool
			// hands out one number per expanded name, so the id stays stable across calls and is
			// unique among one element's attributes, matching how equals defines identity.
			getParent().generateId(buffer);
			buffer.append("a");
			buffer.append(global::java.lang.Integer.toString(tree.getNamePool().allocateFingerprint(getURI(), getLocalPart())));
		}

		/// <summary>
		/// Get the namespace declarations made on this node.
		/// This method is for internal use only. It is not implemented for attribute or text nodes.
		/// </summary>
		/// <param name="buffer">a list to which namespace bindings might be appended.</param>
		/// <returns>null, as attributes have no namespace declarations.</returns>
		public virtual global::net.sf.saxon.om.NamespaceBinding[] getDeclaredNamespaces(global::net.sf.saxon.om.NamespaceBinding[] buffer)
		{
			return null;
		}

		/// <summary>
		/// Get all namespace undeclarations and undeclarations defined on this element.
		/// This method is for internal use only. It is not implemented for attribute or text nodes.
		/// </summary>
		/// <returns>null in this case as no namespace nodes are available.</returns>
		public virtual global::net.sf.saxon.om.NamespaceMap getAllNamespaces()
		{
			return null;
		}

		/// <summary>
		/// Get string value of the node.
		/// </summary>
		/// <returns>The attribute value.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(487)]
		public virtual global::java.lang.CharSequence getStringValueCS()
		{
			// Returns the same text as getStringValue; it is cast rather than copied.
			object attrValue = domAttr.getValue();
			return global::java.lang.CharSequence.Cast(attrValue);
		}

		/// <summary>
		/// Get the typed value of the item.
		/// </summary>
		/// <returns>
		/// The typed value. It will be a value
		/// from the value space of the item's type.
		/// Because this model does not yet deal with schema types
		/// the node is untyped.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		[LineNumberTable(499)]
		public virtual global::net.sf.saxon.om.AtomicSequence atomize()
		{
			// No schema types are applied, so the value always atomizes to xs:untypedAtomic,
			// matching getSchemaType.
			object value = getStringValue();
			return new global::net.sf.saxon.value.UntypedAtomicValue(global::java.lang.CharSequence.Cast(value));
		}

		/// <summary>
		/// Get an immutable copy of the location of this node.
		/// </summary>
		/// <returns>
		/// null, as no location is kept.
		/// </returns>
		public virtual global::net.sf.saxon.s9api.Location saveLocation()
		{
			return null;
		}

		/// <summary>
		/// Set the system ID of this node. Has no effect for attribute nodes.
		/// </summary>
		/// <param name="systemId">the system identifier
		/// </param>
		public virtual void setSystemId(string systemId)
		{
		}

		// The tree supplies the system ID and the name pool used by generateId.
		private DominoTree tree;
		// Parent is the element this attribute belongs to, and it takes part in equals.
		private DominoNode parent;
		private readonly global::org.w3c.dom.Attr domAttr;

		// Explicit implementation that sends NodeInfo.hashCode to the object's own hashCode.
		int global::net.sf.saxon.om.NodeInfo.hashCode()
		{
			return this.hashCode();
		}

		// The members below have no logic of their own and pass straight to the interface default
		// methods on Saxon's side.
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::net.sf.saxon.om.Item head()
		{
			return global::net.sf.saxon.om.Item.__DefaultMethods.head(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::net.sf.saxon.om.GroundedValue materialize()
		{
			return global::net.sf.saxon.om.GroundedValue.__DefaultMethods.materialize(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::net.sf.saxon.om.Sequence makeRepeatable()
		{
			return global::net.sf.saxon.om.Sequence.__DefaultMethods.makeRepeatable(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::net.sf.saxon.om.Item itemAt(int arg0)
		{
			return global::net.sf.saxon.om.Item.__DefaultMethods.itemAt(this, arg0);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::net.sf.saxon.om.GroundedValue subsequence(int arg0, int arg1)
		{
			return global::net.sf.saxon.om.Item.__DefaultMethods.subsequence(this, arg0, arg1);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual int getLength()
		{
			return global::net.sf.saxon.om.Item.__DefaultMethods.getLength(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::net.sf.saxon.om.GroundedValue reduce()
		{
			return global::net.sf.saxon.om.Item.__DefaultMethods.reduce(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual string toShortString()
		{
			return global::net.sf.saxon.om.NodeInfo.__DefaultMethods.toShortString(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::java.lang.Iterable asIterable()
		{
			return global::net.sf.saxon.om.GroundedValue.__DefaultMethods.asIterable(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual bool containsNode(global::net.sf.saxon.om.NodeInfo arg0)
		{
			return global::net.sf.saxon.om.GroundedValue.__DefaultMethods.containsNode(this, arg0);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::net.sf.saxon.om.GroundedValue concatenate(global::net.sf.saxon.om.GroundedValue[] arg0)
		{
			return global::net.sf.saxon.om.GroundedValue.__DefaultMethods.concatenate(this, arg0);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::net.sf.saxon.om.Genre getGenre()
		{
			return global::net.sf.saxon.om.NodeInfo.__DefaultMethods.getGenre(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::net.sf.saxon.tree.iter.SingletonIterator iterate()
		{
			return global::net.sf.saxon.om.Item.__DefaultMethods.iterate(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual bool isStreamed()
		{
			return global::net.sf.saxon.om.NodeInfo.__DefaultMethods.isStreamed(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual string getPublicId()
		{
			return global::net.sf.saxon.om.NodeInfo.__DefaultMethods.getPublicId(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual int getLineNumber()
		{
			return global::net.sf.saxon.om.NodeInfo.__DefaultMethods.getLineNumber(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual int getColumnNumber()
		{
			return global::net.sf.saxon.om.NodeInfo.__DefaultMethods.getColumnNumber(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::net.sf.saxon.Configuration getConfiguration()
		{
			return global::net.sf.saxon.om.NodeInfo.__DefaultMethods.getConfiguration(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual bool isSameNodeInfo(global::net.sf.saxon.om.NodeInfo arg0)
		{
			return global::net.sf.saxon.om.NodeInfo.__DefaultMethods.isSameNodeInfo(this, arg0);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::net.sf.saxon.tree.iter.AxisIterator iterateAxis(int arg0)
		{
			return global::net.sf.saxon.om.NodeInfo.__DefaultMethods.iterateAxis(this, arg0);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::java.lang.Iterable children()
		{
			return global::net.sf.saxon.om.NodeInfo.__DefaultMethods.children(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::java.lang.Iterable children(global::java.util.function.Predicate arg0)
		{
			return global::net.sf.saxon.om.NodeInfo.__DefaultMethods.children(this, arg0);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual global::net.sf.saxon.om.AttributeMap attributes()
		{
			return global::net.sf.saxon.om.NodeInfo.__DefaultMethods.attributes(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual void copy(global::net.sf.saxon.@event.Receiver arg0, int arg1, global::net.sf.saxon.s9api.Location arg2)
		{
			global::net.sf.saxon.om.NodeInfo.__DefaultMethods.copy(this, arg0, arg1, arg2);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual bool isId()
		{
			return global::net.sf.saxon.om.NodeInfo.__DefaultMethods.isId(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual bool isIdref()
		{
			return global::net.sf.saxon.om.NodeInfo.__DefaultMethods.isIdref(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual bool isNilled()
		{
			return global::net.sf.saxon.om.NodeInfo.__DefaultMethods.isNilled(this);
		}
	}
}
