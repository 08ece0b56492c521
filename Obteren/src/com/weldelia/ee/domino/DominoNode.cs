/*
 * Presents one node of a DominoTree as a Saxon NodeInfo, so XPath and XSLT can navigate a W3C DOM
 * through the tree's flat arrays. A node is identified by its tree and its nodeNr. Questions of
 * structure (parent, children, document order, ancestry) are answered from the tree's depth, next
 * and nameCode arrays. Names, attribute lookups and string values are read from the DOM node that
 * the tree returns for that number. iterateAxis maps each axis number to an iterator over those
 * arrays and builds attribute nodes on demand as DominoAttr, and getParent caches the parent it
 * finds in a field.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using java.util.function;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.s9api;
using net.sf.saxon.tree.iter;
using net.sf.saxon.tree.tiny;
using net.sf.saxon.tree.util;
using net.sf.saxon.tree.wrapper;
using net.sf.saxon.type;
using net.sf.saxon.value;
using org.w3c.dom;
using Class = java.lang.Class;

namespace com.weldelia.ee.domino
{
	/// <summary>
	/// Implements lists the Java interfaces this class stands for, including VirtualNode, through
	/// which getRealNode and getUnderlyingNode expose the wrapped DOM node.
	/// </summary>
	[Implements(new string[] {"net.sf.saxon.om.NodeInfo", "net.sf.saxon.tree.wrapper.VirtualNode"})]
	public class DominoNode : Object, NodeInfo, javax.xml.transform.Source, Item, GroundedValue, Sequence, Location, javax.xml.transform.SourceLocator, org.xml.sax.Locator, VirtualNode
	{
		// Two nodes are equal only when they refer to the same tree object (a reference
		// comparison) and have the same nodeNr; any other type, including null, gives false.
		[LineNumberTable(524)]
		public override bool equals(object other)
		{
			bool isDominoNode = other is DominoNode;
			bool result;
			if (isDominoNode)
			{
				bool sameTree = ((DominoNode)other).tree == this.tree;
				result = (sameTree && ((DominoNode)other).nodeNr == this.nodeNr);
			}
			else
			{
				result = false;
			}
			return result;
		}

		// Asks the tree for the DOM node at this number; the attribute, name and string-value
		// methods below go through this call.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(77)]
		public virtual Node getDomNode()
		{
			return tree.getDomNode(nodeNr);
		}

		// Picks an iterator by Saxon's axis number: 0 ancestor, 1 ancestor-or-self, 2 attribute, 3
		// child, 4 descendant, 5 descendant-or-self, 6 following, 7 following-sibling, 8
		// namespace, 9 parent, 10 preceding, 11 preceding-sibling, 12 self, 13
		// preceding-or-ancestor. Node kinds use Saxon's codes: 1 element, 2 attribute, 9 document,
		// 13 namespace. An unknown axis number throws IllegalArgumentException.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(ILjava/util/function/Predicate<-Lnet/sf/saxon/om/NodeInfo;>;)Lnet/sf/saxon/tree/iter/AxisIterator;")]
		[LineNumberTable(new byte[]
		{
			161, 174, 107, 103, 103, 159, 36, 168, 104, 105,
			136, 194, 104, 134, 103, 107, 109, 105, 131, 109,
			110, 118, 100, 144, 112, 150, 144, 105, 103, 104,
			103, 105, 108, 112, 112, 116, byte.MaxValue, 3, 60, 235,
			72, 117, 205, 104, 143, 198, 142, 104, 114, 104,
			142, 198, 104, 111, 105, 137, 163, 200, 105, 121,
			116, 134, 212, 125, 134, 207, 100, 166, 104, 104,
			106, 141, 103, 144, 98, 137, 169, 104, 169, 105,
			116, 116, 134, 207, 125, 134, 206, 168, 101, 230,
			70, 207, 191, 6, 98, 48
		})]
		public virtual AxisIterator iterateAxis(int axisNumber, Predicate predicate)
		{
			bool isNodeTest = predicate is NodeTest;
			AxisIterator result;
			if (isNodeTest)
			{
				NodeTest nodeTest = (NodeTest)predicate;
				int nodeKind = this.getNodeKind();
				switch (axisNumber)
				{
				case 0:
					result = new net.sf.saxon.tree.tiny.AncestorIterator(this, nodeTest);
					break;
				case 1:
				{
					net.sf.saxon.tree.tiny.AncestorIterator ancestorIterator = new net.sf.saxon.tree.tiny.AncestorIterator(this, nodeTest);
					bool selfMatches = nodeTest.test(this);
					if (selfMatches)
					{
						// The context node is placed in front of its ancestors, because
						// ancestor-or-self starts with the node itself.
						result = new PrependAxisIterator(this, ancestorIterator);
					}
					else
					{
						result = ancestorIterator;
					}
					break;
				}
				case 2:
				{
					bool noAttributes = !this.hasAttributes();
					if (noAttributes)
					{
						// Non-elements, and elements whose attribute flag bit is clear, yield an
						// empty iterator without reading the DOM.
						result = EmptyIterator.ofNodes();
					}
					else
					{
						Node domNode = this.getDomNode();
						bool isNameTest = nodeTest is NameTest;
						if (isNameTest)
						{
							// DOM's getNamedItemNS takes null, not an empty string, to mean no
							// namespace, so an empty URI from the name test is turned into null.
							string text = ((NameTest)nodeTest).getNamespaceURI();
							bool noNamespace = String.instancehelper_isEmpty(text);
							if (noNamespace)
							{
								text = null;
							}
							string localPart = ((NameTest)nodeTest).getLocalPart();
							Node lockedNode;
							// The DOM node's monitor is held while its attribute map is read and
							// the match is wrapped. A name test can match at most one attribute,
							// so a single-node iterator is returned directly from inside the try.
							Monitor.Enter(lockedNode = this.getDomNode());
							try
							{
								Attr attr = (Attr)domNode.getAttributes().getNamedItemNS(text, localPart);
								bool notFound = attr == null;
								if (notFound)
								{
									return EmptyIterator.ofNodes();
								}
								DominoAttr item = new DominoAttr(this.tree, this, attr);
								return SingleNodeIterator.makeIterator(item);
							}
							finally
							{
								Monitor.Exit(lockedNode);
							}
						}
						Node lockedDomNode = domNode;
						Monitor.Enter(lockedDomNode);
						try
						{
							ArrayList arrayList = new ArrayList();
							NamedNodeMap attributes = domNode.getAttributes();
							bool hasAttributeMap = attributes != null;
							if (hasAttributeMap)
							{
								int length = attributes.getLength();
								for (int i = 0; i < length; i++)
								{
									string nodeName = attributes.item(i).getNodeName();
									// Namespace declarations are DOM attributes but not XPath
									// attributes. A name equal to xmlns, or starting with xmlns:,
									// is skipped; a name such as xmlnsfoo is kept because its
									// sixth character is not a colon.
									bool isNamespaceDeclaration = String.instancehelper_startsWith(nodeName, "xmlns") && (String.instancehelper_length(nodeName) == 5 || String.instancehelper_charAt(nodeName, 5) == ':');
									if (!isNamespaceDeclaration)
									{
										((java.util.List)arrayList).add(new DominoAttr(this.tree, this, (Attr)attributes.item(i)));
									}
								}
							}
							// Node tests other than name tests (kind tests, wildcards) are applied
							// afterwards by AxisFilter over the collected list.
							result = new Navigator.AxisFilter(new net.sf.saxon.tree.iter.ListIterator.OfNodes(arrayList), nodeTest);
						}
						finally
						{
							Monitor.Exit(lockedDomNode);
						}
					}
					break;
				}
				case 3:
				{
					bool hasChildren = this.hasChildNodes();
					if (hasChildren)
					{
						// Children are walked by SiblingIterator starting from this node; the
						// hasChildNodes check lets leaf nodes return an empty iterator straight
						// away.
						result = new SiblingIterator(this.tree, this, nodeTest, true);
					}
					else
					{
						result = EmptyIterator.ofNodes();
					}
					break;
				}
				case 4:
					// A document node asked for elements by name uses the tree's per-fingerprint
					// element list instead of walking every descendant; primitive type 1 is
					// Saxon's element kind.
					if (nodeKind == 9 && nodeTest is NameTest && nodeTest.getPrimitiveType() == 1)
					{
						result = this.tree.getAllElements(nodeTest.getFingerprint());
					}
					else
					{
						bool hasChildren = this.hasChildNodes();
						if (hasChildren)
						{
							result = new DescendantIterator(this.tree, this, nodeTest);
						}
						else
						{
							result = EmptyIterator.ofNodes();
						}
					}
					break;
				case 5:
				{
					bool hasChildren = this.hasChildNodes();
					if (hasChildren)
					{
						DescendantIterator descendantIterator = new DescendantIterator(this.tree, this, nodeTest);
						bool selfMatches = nodeTest.test(this);
						if (selfMatches)
						{
							result = new PrependAxisIterator(this, descendantIterator);
						}
						else
						{
							result = descendantIterator;
						}
					}
					else
					{
						// A leaf can only match itself on descendant-or-self, so self is tested on
						// its own.
						result = Navigator.filteredSingleton(this, nodeTest);
					}
					break;
				}
				case 6:
					// Attributes and namespace nodes start the following axis from their parent
					// element. Nodes at depth 0 have nothing following and get an empty iterator.
					if (nodeKind == 2 || nodeKind == 13)
					{
						result = new FollowingIterator(this.tree, this.getParent(), nodeTest, true);
					}
					else
					{
						bool isTopLevel = this.tree.depth[this.nodeNr] == 0;
						if (isTopLevel)
						{
							result = EmptyIterator.ofNodes();
						}
						else
						{
							result = new FollowingIterator(this.tree, this, nodeTest, false);
						}
					}
					break;
				case 7:
					// Attributes, namespace nodes and top-level nodes have no siblings, so the
					// iterator is empty.
					if (nodeKind == 2 || nodeKind == 13 || this.tree.depth[this.nodeNr] == 0)
					{
						result = EmptyIterator.ofNodes();
					}
					else
					{
						result = new SiblingIterator(this.tree, this, nodeTest, false);
					}
					break;
				case 8:
				{
					bool notElement = nodeKind != 1;
					if (notElement)
					{
						result = EmptyIterator.ofNodes();
					}
					else
					{
						AxisIterator namespaces;
						// An element without its own namespace flag bit takes the namespace axis
						// of its parent element. Under a non-element parent such as the document,
						// only the built-in xml binding is returned.
						bool noOwnNamespaces = !this.hasNamespaces();
						if (noOwnNamespaces)
						{
							DominoNode parent = this.getParent();
							bool parentIsElement = parent.getNodeKind() == 1;
							if (parentIsElement)
							{
								namespaces = parent.iterateAxis(axisNumber, nodeTest);
							}
							else
							{
								NamespaceBinding xmlBinding = NamespaceBinding.XML_BINDING;
								namespaces = SingleNodeIterator.makeIterator(new net.sf.saxon.tree.NamespaceNode(this, xmlBinding, 0));
							}
						}
						else
						{
							namespaces = net.sf.saxon.tree.NamespaceNode.makeIterator(this, nodeTest);
						}
						// Whichever source was chosen, its results are filtered by the node test
						// once more here.
						result = new Navigator.AxisFilter(namespaces, nodeTest);
					}
					break;
				}
				case 9:
				{
					DominoNode parentNode = this.getParent();
					// For the root, getParent returns null, and that value is handed to
					// filteredSingleton as it is.
					result = Navigator.filteredSingleton(parentNode, nodeTest);
					break;
				}
				case 10:
				{
					bool isAttributeOrNamespace = nodeKind == 2 || nodeKind == 13;
					if (isAttributeOrNamespace)
					{
						// As on the following axis, attributes and namespace nodes are placed by
						// their parent element.
						result = new PrecedingIterator(this.tree, this.getParent(), nodeTest, false);
					}
					else
					{
						bool isTopLevel = this.tree.depth[this.nodeNr] == 0;
						if (isTopLevel)
						{
							result = EmptyIterator.ofNodes();
						}
						else
						{
							result = new PrecedingIterator(this.tree, this, nodeTest, false);
						}
					}
					break;
				}
				case 11:
				{
					bool noSiblings = nodeKind == 2 || nodeKind == 13 || this.tree.depth[this.nodeNr] == 0;
					if (noSiblings)
					{
						result = EmptyIterator.ofNodes();
					}
					else
					{
						result = new PrecedingSiblingIterator(this.tree, this, nodeTest);
					}
					break;
				}
				case 12:
					result = Navigator.filteredSingleton(this, nodeTest);
					break;
				case 13:
				{
					// The document node has neither preceding nodes nor ancestors, so it alone
					// gets an empty iterator here.
					bool isDocument = nodeKind == 9;
					if (isDocument)
					{
						result = EmptyIterator.ofNodes();
					}
					else
					{
						result = new PrecedingIterator(this.tree, this, nodeTest, true);
					}
					break;
				}
				default:
				{
					string message = new StringBuilder().append("Unknown axis number ").append(axisNumber).toString();
					throw new IllegalArgumentException(message);
				}
				}
			}
			else
			{
				// A predicate that is not a NodeTest cannot drive the tree iterators, so the axis
				// is walked with AnyNodeTest and the predicate is applied to each result
				// afterwards.
				result = new Navigator.AxisFilter(this.iterateAxis(axisNumber, AnyNodeTest.getInstance()), predicate);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			69, 104, 175, 139, 115, 130, 236, 70, 105, 194,
			105, 194, 104, 194, 127, 2, 226, 75, 135, 110,
			104, 98, 111, 98, 100, 164, 130, 130
		})]
		public virtual bool isAncestorOrSelf(NodeInfo d)
		{
			// Decides ancestry from document-order numbering: an ancestor has a smaller nodeNr and
			// a smaller depth than its descendants. An attribute is checked through its owning
			// element.
			bool isAttribute = d is DominoAttr;
			bool result;
			if (isAttribute)
			{
				result = this.isAncestorOrSelf(d.getParent());
			}
			else
			{
				bool isDominoNode = d is DominoNode;
				if (isDominoNode)
				{
					// Nodes from different trees are never related.
					bool otherTree = this.tree != ((DominoNode)d).tree;
					if (otherTree)
					{
						result = false;
					}
					else
					{
						int otherNr = ((DominoNode)d).nodeNr;
						bool isAfter = this.nodeNr > otherNr;
						if (isAfter)
						{
							result = false;
						}
						else
						{
							bool isSame = this.nodeNr == otherNr;
							if (isSame)
							{
								result = true;
							}
							else
							{
								bool noChildren = !this.hasChildNodes();
								if (noChildren)
								{
									result = false;
								}
								else
								{
									bool notShallower = this.tree.depth[this.nodeNr] >= this.tree.depth[otherNr];
									if (notShallower)
									{
										result = false;
									}
									else
									{
										// Follows the next array from this node. A negative entry,
										// or one past d, means d lies inside this subtree, and so
										// does reaching a depth-0 node. A larger entry that is
										// still at or before d means d comes after this subtree. A
										// smaller entry moves the walk to that node. Example with
										// this=3, d=5: next[3]=8 gives true, next[3]=4 gives
										// false, next[3]=1 continues from node 1.
										int currentNr = this.nodeNr;
										for (;;)
										{
											int nextNr = this.tree.next[currentNr];
											bool beyondOther = nextNr < 0 || nextNr > otherNr;
											if (beyondOther)
											{
												result = true;
												break;
											}
											bool isTopLevel = this.tree.depth[nextNr] == 0;
											if (isTopLevel)
											{
												result = true;
												break;
											}
											bool isParent = nextNr < currentNr;
											if (!isParent)
											{
												result = false;
												break;
											}
											currentNr = nextNr;
										}
									}
								}
							}
						}
					}
				}
				else
				{
					result = false;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161, 100, 103
		})]
		public virtual bool hasChildNodes()
		{
			int nodeKind = this.getNodeKind();
			// Only elements and documents can have children. Nodes are numbered in document order,
			// so a first child would be the very next number at a greater depth. For example, an
			// element at depth 2 whose next node has depth 3 has children; a next node at depth 2
			// or 1 means it has none.
			bool hasChildren = (nodeKind == 1 || nodeKind == 9) && this.tree.depth[this.nodeNr + 1] > this.tree.depth[this.nodeNr];
			return hasChildren;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(359)]
		public virtual int getNodeKind()
		{
			return this.tree.getNodeKind(this.nodeNr);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(480)]
		public virtual bool hasAttributes()
		{
			// Combines the element check with a flag bit in the tree's nameCode entry; the DOM is
			// not consulted.
			return this.getNodeKind() == 1 && (this.tree.nameCode[this.nodeNr] & 33554432) != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 225, 103, 127, 24, 97, 102
		})]
		public virtual string getLocalPart()
		{
			string result;
			try
			{
				// A fingerprint of -1 marks an unnamed node such as text or a comment, and gives
				// an empty local part. A NullPointerException has its stack trace printed and is
				// then rethrown; other exceptions pass through unchanged.
				int nameCode = this.getFingerprint();
				result = ((nameCode != -1) ? this.tree.getNamePool().getLocalName(nameCode) : "");
			}
			catch (System.Exception caught)
			{
				ByteCodeHelper.MapFlags mapFlags = ByteCodeHelper.MapFlags.None;
				NullPointerException mapped = ByteCodeHelper.MapException<NullPointerException>(caught, mapFlags);
				if (mapped == null)
				{
					throw;
				}
				NullPointerException ex = mapped;
				Throwable.instancehelper_printStackTrace(ex);
				throw;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(301)]
		public virtual int getFingerprint()
		{
			return this.tree.getFingerprint(this.nodeNr);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161, 0, 104, 135, 114, 100, 137, 146
		})]
		public virtual DominoNode getParent()
		{
			// The parent is cached once found. When the tree reports -1 the cache stays null, so a
			// root node repeats the lookup on every call.
			bool hasCachedParent = this.parent != null;
			DominoNode result;
			if (hasCachedParent)
			{
				result = this.parent;
			}
			else
			{
				int parentNodeNr = this.tree.getParentNodeNr(this.nodeNr);
				bool isRoot = parentNodeNr == -1;
				if (isRoot)
				{
					this.parent = null;
				}
				else
				{
					this.parent = this.tree.getNode(parentNodeNr);
				}
				result = this.parent;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(490)]
		public virtual bool hasNamespaces()
		{
			// Same pattern as hasAttributes, but tests a different flag bit of the nameCode entry.
			return this.getNodeKind() == 1 && (this.tree.nameCode[this.nodeNr] & 67108864) != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			162, 116, 191, 23, 104, 108, 104, 103, 146, 216,
			191, 11, 114, 125, 122, 104, 108, 148, 148, 245,
			69, 191, 6
		})]
		public virtual CharSequence getStringValueCS()
		{
			// Builds the XPath string value for each node kind; a null DOM value becomes an empty
			// string.
			switch (this.getNodeKind())
			{
			case 1:
			case 9:
			{
				bool hasChildren = this.hasChildNodes();
				if (hasChildren)
				{
					// Elements and documents concatenate their descendant text through Saxon's DOM
					// wrapper helper, reading the live DOM children.
					NodeList childNodes = this.getDomNode().getChildNodes();
					FastStringBuffer fastStringBuffer = new FastStringBuffer(16);
					net.sf.saxon.dom.DOMNodeWrapper.expandStringValue(childNodes, fastStringBuffer);
					return CharSequence.Cast(fastStringBuffer);
				}
				return CharSequence.Cast("");
			}
			case 2:
			{
				string value = ((Attr)this.getDomNode()).getValue();
				return CharSequence.Cast(emptyIfNull(value));
			}
			case 3:
			{
				string text = emptyIfNull(this.getDomNode().getNodeValue());
				// A flag bit on the name code marks a text node whose value runs on into following
				// DOM siblings. It is set for adjacent DOM text nodes that form one XPath text
				// node. Each directly following text sibling's value is appended until a non-text
				// sibling or the end of the list.
				bool joinsFollowing = (this.tree.nameCode[this.nodeNr] & 134217728) != 0;
				if (joinsFollowing)
				{
					FastStringBuffer fastStringBuffer2 = new FastStringBuffer(CharSequence.Cast(text));
					// DOM node types 3 and 4 are text and CDATA sections, and both are joined into
					// the same value.
					for (Node node = this.getDomNode(); (node = node.getNextSibling()) != null && (node.getNodeType() == 3 || node.getNodeType() == 4);)
					{
						fastStringBuffer2.append(emptyIfNull(node.getNodeValue()));
					}
					return CharSequence.Cast(fastStringBuffer2);
				}
				return CharSequence.Cast(text);
			}
			case 7:
			case 8:
			{
				// Processing instructions (7) and comments (8) return the DOM node value directly.
				string nodeValue = this.getDomNode().getNodeValue();
				return CharSequence.Cast(emptyIfNull(nodeValue));
			}
			default:
				return CharSequence.Cast("");
			}
		}

		// Lets DOM values that may be null go straight into string buffers and CharSequence casts.
		private static string emptyIfNull(string s)
		{
			return (s != null) ? s : "";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(416)]
		public virtual DominoNode getRoot()
		{
			return this.tree.getRootNode();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(838)]
		public virtual Node getRealNode()
		{
			return this.getDomNode();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(853)]
		public virtual Node getUnderlyingNode()
		{
			return this.getDomNode();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 180, 104, 103, 103
		})]
		public DominoNode(DominoTree tree, int nodeNr)
		{
			// The parent is left unset here and is found later by getParent.
			this.tree = tree;
			this.nodeNr = nodeNr;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 185, 104, 103, 103, 103
		})]
		public DominoNode(DominoTree tree, int nodeNr, DominoNode parent)
		{
			// Presets the parent cache, so getParent skips the tree lookup.
			this.tree = tree;
			this.nodeNr = nodeNr;
			this.parent = parent;
		}

		protected internal virtual void setParentNode(DominoNode parent)
		{
			// Lets the tree set or replace the cached parent.
			this.parent = parent;
		}

		[ThrowsAttribute(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		public virtual bool effectiveBooleanValue()
		{
			// In XPath a single node always has effective boolean value true.
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			47, 104, 115, 106, 104, 105, 104, 137
		})]
		public virtual int compareOrder(NodeInfo other)
		{
			bool isDominoNode = other is DominoNode;
			int result;
			if (isDominoNode)
			{
				// Between DominoNodes, order is the numeric order of nodeNr, returned as -1, 0 or
				// 1; for example, 4 against 9 gives -1. The trees are not compared. For attribute
				// and namespace nodes, the other node does the comparison and the result is
				// negated. Any other NodeInfo raises an AssertionError that carries its class.
				int difference = this.nodeNr - ((DominoNode)other).nodeNr;
				result = Integer.compare(difference, 0);
			}
			else
			{
				bool isAttribute = other is DominoAttr;
				if (isAttribute)
				{
					result = -other.compareOrder(this);
				}
				else
				{
					bool isNamespace = other is net.sf.saxon.tree.NamespaceNode;
					if (isNamespace)
					{
						result = -other.compareOrder(this);
					}
					else
					{
						Class otherClass = Object.instancehelper_getClass(other);
						throw new AssertionError(otherClass);
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 74, 107, 118, 115, 115
		})]
		public virtual void generateId(FastStringBuffer buffer)
		{
			// Builds the id as "d", the tree's document number, a letter for the node kind, and
			// then nodeNr; document 3 and node 12 give d3, the kind letter, then 12. The document
			// number keeps ids apart across trees, and the node number keeps them apart within one
			// tree.
			buffer.append("d");
			buffer.append(Long.toString(this.tree.getDocumentNumber()));
			buffer.cat(TinyNodeImpl.NODE_LETTER[this.getNodeKind()]);
			buffer.append(Integer.toString(this.nodeNr));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 91, 104, 110, 115, 143
		})]
		public virtual string getAttributeValue(string uri, string local)
		{
			// Returns null both when the attribute flag is clear and when no attribute has that
			// name. An empty URI is turned into null for the DOM lookup.
			bool noAttributes = !this.hasAttributes();
			string result;
			if (noAttributes)
			{
				result = null;
			}
			else
			{
				uri = ((!String.instancehelper_isEmpty(uri)) ? uri : null);
				Node namedItemNS = this.getDomNode().getAttributes().getNamedItemNS(uri, local);
				bool found = namedItemNS != null;
				if (found)
				{
					result = namedItemNS.getNodeValue();
				}
				else
				{
					result = null;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(225)]
		public virtual string getBaseURI()
		{
			return Navigator.getBaseURI(this);
		}

		[LineNumberTable(248)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual NamespaceBinding[] getDeclaredNamespaces(NamespaceBinding[] buffer)
		{
			// Declared namespaces are not offered here; getAllNamespaces reads the tree's
			// namespace map for this node instead.
			throw new UnsupportedOperationException();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(263)]
		public virtual NamespaceMap getAllNamespaces()
		{
			return this.tree.getNamespaceMap(this.nodeNr);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 162, 105, 110, 105, 137
		})]
		public virtual string getDisplayName()
		{
			// Elements report the DOM qualified name, including any prefix, and processing
			// instructions report their name through getLocalPart; every other kind has an empty
			// display name.
			int nodeKind = this.getNodeKind();
			string result;
			if (nodeKind == 1)
			{
				result = this.getDomNode().getNodeName();
			}
			else
			{
				bool isProcessingInstruction = nodeKind == 7;
				if (isProcessingInstruction)
				{
					result = this.getLocalPart();
				}
				else
				{
					result = "";
				}
			}
			return result;
		}

		public virtual int getLineNumber()
		{
			// A value of -1 means no line number is known.
			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161, 22, 137, 108, 105, 100, 134, 171
		})]
		public virtual string getPrefix()
		{
			// Takes the text before the first colon (char 58) of the DOM element name, so
			// "xs:element" gives "xs" and "item" gives an empty prefix. Non-elements have no
			// prefix.
			int nodeKind = this.getNodeKind();
			string result;
			if (nodeKind == 1)
			{
				string nodeName = this.getDomNode().getNodeName();
				int colon = String.instancehelper_indexOf(nodeName, 58);
				bool noPrefix = colon < 0;
				if (noPrefix)
				{
					result = "";
				}
				else
				{
					result = String.instancehelper_substring(nodeName, 0, colon);
				}
			}
			else
			{
				result = "";
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(434)]
		public virtual string getSystemId()
		{
			return this.tree.getSystemId();
		}

		public virtual TreeInfo getTreeInfo()
		{
			return this.tree;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161, 87, 103
		})]
		public virtual string getURI()
		{
			int fingerprint = this.getFingerprint();
			// An unnamed node (fingerprint -1) is given the empty namespace URI.
			return (fingerprint != -1) ? this.tree.getNamePool().getURI(fingerprint) : "";
		}

		public virtual bool hasFingerprint()
		{
			// Reports that getFingerprint can be used for name matching on this node.
			return true;
		}

		[ThrowsAttribute(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			162, 87, 183, 159, 12
		})]
		public virtual AtomicSequence atomize()
		{
			// Processing instructions and comments atomize to xs:string. Every other kind atomizes
			// to xs:untypedAtomic, because no schema type is attached to these nodes.
			int nodeKind = this.getNodeKind();
			AtomicSequence result;
			if (nodeKind == 7 || nodeKind == 8)
			{
				CharSequence stringValueCS = this.getStringValueCS();
				result = new StringValue(stringValueCS);
			}
			else
			{
				CharSequence stringValueCS2 = this.getStringValueCS();
				result = new UntypedAtomicValue(stringValueCS2);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(800)]
		public virtual string getStringValue()
		{
			CharSequence stringValueCS = this.getStringValueCS();
			return stringValueCS.toString();
		}

		public virtual Location saveLocation()
		{
			// No location is saved; callers get null.
			return null;
		}

		// The system id comes from the tree, so setting it on a node has no effect.
		public virtual void setSystemId(string systemId)
		{
		}

		// Bridges VirtualNode's object-typed members to the DOM-typed public ones.
		object VirtualNode.getRealNode()
		{
			return this.getRealNode();
		}

		object VirtualNode.getUnderlyingNode()
		{
			return this.getUnderlyingNode();
		}

		// The members marked HideFromJava forward to the interface default implementations, so
		// they behave as Saxon's defaults.
		[HideFromJava]
		public virtual Item head()
		{
			return Item.__DefaultMethods.head(this);
		}

		[HideFromJava]
		public virtual GroundedValue materialize()
		{
			return GroundedValue.__DefaultMethods.materialize(this);
		}

		[HideFromJava]
		public virtual Sequence makeRepeatable()
		{
			return Sequence.__DefaultMethods.makeRepeatable(this);
		}

		[HideFromJava]
		public virtual Item itemAt(int index)
		{
			return Item.__DefaultMethods.itemAt(this, index);
		}

		[HideFromJava]
		public virtual GroundedValue subsequence(int start, int length)
		{
			return Item.__DefaultMethods.subsequence(this, start, length);
		}

		[HideFromJava]
		public virtual int getLength()
		{
			return Item.__DefaultMethods.getLength(this);
		}

		[HideFromJava]
		public virtual GroundedValue reduce()
		{
			return Item.__DefaultMethods.reduce(this);
		}

		[HideFromJava]
		public virtual string toShortString()
		{
			return NodeInfo.__DefaultMethods.toShortString(this);
		}

		[HideFromJava]
		public virtual Iterable asIterable()
		{
			return GroundedValue.__DefaultMethods.asIterable(this);
		}

		[HideFromJava]
		public virtual bool containsNode(NodeInfo node)
		{
			return GroundedValue.__DefaultMethods.containsNode(this, node);
		}

		[HideFromJava]
		public virtual GroundedValue concatenate(GroundedValue[] others)
		{
			return GroundedValue.__DefaultMethods.concatenate(this, others);
		}

		[HideFromJava]
		public virtual Genre getGenre()
		{
			return NodeInfo.__DefaultMethods.getGenre(this);
		}

		[HideFromJava]
		public virtual SingletonIterator iterate()
		{
			return Item.__DefaultMethods.iterate(this);
		}

		[HideFromJava]
		public virtual bool isStreamed()
		{
			return NodeInfo.__DefaultMethods.isStreamed(this);
		}

		[HideFromJava]
		public virtual string getPublicId()
		{
			return NodeInfo.__DefaultMethods.getPublicId(this);
		}

		[HideFromJava]
		public virtual int getColumnNumber()
		{
			return NodeInfo.__DefaultMethods.getColumnNumber(this);
		}

		[HideFromJava]
		public virtual net.sf.saxon.Configuration getConfiguration()
		{
			return NodeInfo.__DefaultMethods.getConfiguration(this);
		}

		[HideFromJava]
		public virtual bool isSameNodeInfo(NodeInfo other)
		{
			return NodeInfo.__DefaultMethods.isSameNodeInfo(this, other);
		}

		[HideFromJava]
		public virtual SchemaType getSchemaType()
		{
			return NodeInfo.__DefaultMethods.getSchemaType(this);
		}

		[HideFromJava]
		public virtual AxisIterator iterateAxis(int axisNumber)
		{
			return NodeInfo.__DefaultMethods.iterateAxis(this, axisNumber);
		}

		[HideFromJava]
		public virtual Iterable children()
		{
			return NodeInfo.__DefaultMethods.children(this);
		}

		[HideFromJava]
		public virtual Iterable children(Predicate nodeTest)
		{
			return NodeInfo.__DefaultMethods.children(this, nodeTest);
		}

		[HideFromJava]
		public virtual AttributeMap attributes()
		{
			return NodeInfo.__DefaultMethods.attributes(this);
		}

		[HideFromJava]
		public virtual void copy(Receiver receiver, int whichNamespaces, Location locationId)
		{
			NodeInfo.__DefaultMethods.copy(this, receiver, whichNamespaces, locationId);
		}

		[HideFromJava]
		public virtual bool isId()
		{
			return NodeInfo.__DefaultMethods.isId(this);
		}

		[HideFromJava]
		public virtual bool isIdref()
		{
			return NodeInfo.__DefaultMethods.isIdref(this);
		}

		[HideFromJava]
		public virtual bool isNilled()
		{
			return NodeInfo.__DefaultMethods.isNilled(this);
		}
		// The explicit interface members below forward to the public methods and return their
		// results under each interface's declared type.
		int NodeInfo.hashCode()
		{
			return this.hashCode();
		}
		NodeInfo NodeInfo.getParent()
		{
			return this.getParent();
		}
		NodeInfo NodeInfo.getRoot()
		{
			return this.getRoot();
		}
		UnfailingIterator Item.iterate()
		{
			return this.iterate();
		}
		SequenceIterator GroundedValue.iterate()
		{
			return this.iterate();
		}
		// The owning tree, which holds the arrays and the DOM mapping that all navigation uses.
		private DominoTree tree;
		// This node's index in the tree's arrays; indexes follow document order.
		private int nodeNr;
		// Cached parent, set by getParent, the three-argument constructor or setParentNode; it is
		// null until found.
		private DominoNode parent;
		// Exposes the array index, so other classes can read this node's entries in the tree.
		public int getNodeNr()
		{
			return this.nodeNr;
		}
	}
}
