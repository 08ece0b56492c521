/*
 * Builds a DominoTree from a DOM Document. The constructor connects a DOMSender to this Receiver
 * so that the sender walks the document and calls back into this class, and erect() runs that walk
 * and returns the tree. Each callback appends a node to the tree and threads it into the next
 * chain. In that chain a node's next holds its following sibling, or its parent if it is the last
 * sibling. The per-depth cursors prevAtDepth and siblingsAtDepth are shared by all the callbacks,
 * so events must arrive in document order, starting with startDocument or a top-level
 * startElement.
 */
using System;
using net.sf.saxon;
using net.sf.saxon.dom;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.type;
using java.util;
using org.w3c.dom;
namespace com.weldelia.ee.domino
{
	public class Erector : java.lang.Object, Receiver, javax.xml.transform.Result
	{
		internal static bool assertionsDisabled;

		static Erector()
		{
			assertionsDisabled = !ikvm.@internal.ClassLiteral<Erector>.Value.desiredAssertionStatus();
		}

		/// <summary>
		/// Both per-depth arrays start with 100 slots, and startElement doubles them when needed.
		/// The tree itself is created later, by open() or startDocument().
		/// </summary>
		public Erector(Document doc, string systemId, Configuration config)
		{
			currentDepth = 0;
			nodeNr = 0;
			ended = false;
			prevAtDepth = new int[100];
			siblingsAtDepth = new int[100];
			sender = new DOMSender(doc, this);
			sender.setSystemId(systemId);
			this.setSystemId(systemId);
			domDocument = doc;
			this.config = config;
			namePool = config.getNamePool();
		}

		/// <summary>
		/// The tree is built entirely inside send() through the callbacks below, so it is complete
		/// only once send() returns.
		/// </summary>
		public virtual DominoTree erect()
		{
			sender.send();
			this.tree.setSystemId(systemId);
			return this.tree;
		}

		public virtual void setSystemId(string systemId)
		{
			this.systemId = systemId;
			if (this.tree != null)
			{
				this.tree.setSystemId(systemId);
			}
		}

		public virtual void open()
		{
			if (this.tree == null)
			{
				this.tree = new DominoTree(config);
				this.tree.setSystemId(systemId);
				currentDepth = 0;
			}
		}

		/// <summary>
		/// Adjacent text at one depth is merged: if the last node is already text (kind 3) at
		/// currentDepth, bit 1&lt;&lt;27 is set on its name code and no node is added. Otherwise
		/// the new node becomes the next of the previous node at this depth, and its own next
		/// points to the parent, prevAtDepth[currentDepth - 1]. The character content is not stored
		/// here.
		/// </summary>
		protected internal virtual int makeTextNode(java.lang.CharSequence chars, int len)
		{
			DominoTree dominoTree = this.tree;
			int last = dominoTree.numberOfNodes - 1;
			if (last >= 0 && dominoTree.nodeKind[last] == 3 && dominoTree.depth[last] == currentDepth)
			{
				dominoTree.nameCode[last] |= 134217728;
				return last;
			}
			nodeNr = dominoTree.addNode(3, currentDepth, NULL_FP, sender.getCurrentNode());
			int prev = prevAtDepth[currentDepth];
			// A prev of 0 (the first node) or -1 (no node yet at this depth) is not linked to.
			if (prev > 0)
			{
				dominoTree.next[prev] = nodeNr;
			}
			dominoTree.next[nodeNr] = prevAtDepth[currentDepth - 1];
			prevAtDepth[currentDepth] = nodeNr;
			siblingsAtDepth[currentDepth]++;
			return nodeNr;
		}

		public virtual string getSystemId()
		{
			return null;
		}

		public virtual DominoTree getTree()
		{
			return this.tree;
		}

		public virtual int getCurrentDepth()
		{
			return this.currentDepth;
		}

		/// <summary>
		/// Node 0 becomes the document node (kind 9) at depth 0 with a next of -1. Depth 1 is reset
		/// so that the first top-level child starts a fresh chain, and currentDepth ends at 1,
		/// where the children go.
		/// </summary>
		public virtual void startDocument(int properties)
		{
			if (this.tree == null)
			{
				this.open();
			}
			DominoTree dominoTree = this.tree;
			if (!assertionsDisabled && dominoTree == null)
			{
				throw new java.lang.AssertionError();
			}
			this.currentRoot = new DominoNode(dominoTree, 0);
			this.currentRoot.setSystemId(this.getSystemId());
			this.currentDepth = 0;
			int docNr = dominoTree.addNode(9, 0, -1, this.domDocument);
			this.prevAtDepth[0] = docNr;
			this.prevAtDepth[1] = -1;
			this.siblingsAtDepth[0] = 0;
			this.siblingsAtDepth[1] = 0;
			dominoTree.next[docNr] = -1;
			this.currentDepth++;
		}

		/// <summary>
		/// numberOfNodes is decremented right after the kind-11 addNode call, so that entry is not
		/// counted. Only the outermost call (depth 1), and only the first one, unwinds the depth to
		/// 0; nested or repeated calls return early.
		/// </summary>
		public virtual void endDocument()
		{
			this.tree.addNode(11, 0, -1, null);
			this.tree.numberOfNodes--;
			if (this.currentDepth > 1)
			{
				return;
			}
			if (this.ended)
			{
				return;
			}
			this.ended = true;
			prevAtDepth[currentDepth] = -1;
			this.currentDepth--;
		}

		/// <summary>
		/// Drops the tree so that the next open() or startDocument() builds a new one. The
		/// per-depth arrays are not cleared here; the slots are reset as startDocument and
		/// startElement enter each depth.
		/// </summary>
		public virtual void reset()
		{
			this.tree = null;
			this.currentDepth = 0;
			this.nodeNr = 0;
			this.ended = false;
		}

		/// <summary>
		/// Appends a final kind-11 entry at depth 0, then calls condense() on the tree.
		/// FollowingIterator's forward scan stops at the first depth-0 entry it meets.
		/// </summary>
		public virtual void close()
		{
			DominoTree dominoTree = this.tree;
			if (dominoTree != null)
			{
				dominoTree.addNode(11, 0, -1, null);
				dominoTree.condense();
			}
		}

		public virtual void startElement(
			NodeName elemName, 
			SchemaType type, 
			AttributeMap attributes, 
			NamespaceMap namespaces, 
			Location location, 
			int properties)
		{
			DominoTree dominoTree = this.tree;
			if (!assertionsDisabled && dominoTree == null)
			{
				throw new java.lang.AssertionError();
			}
			// The sibling counter must exceed PARENT_POINTER_INTERVAL. With 10, the 12th sibling
			// at a depth gets a parent pointer (the counter is 11, which is greater than 10, so it
			// is reset to 0 and then bumped to 1), and after that the 23rd, the 34th and so on.
			// Text, comment and processing-instruction siblings also bump the counter.
			bool needsParentPointer = false;
			if (siblingsAtDepth[currentDepth] > PARENT_POINTER_INTERVAL)
			{
				needsParentPointer = true;
				this.siblingsAtDepth[currentDepth] = 0;
			}
			int nameCode = elemName.obtainFingerprint(namePool);
			if (needsParentPointer)
			{
				nameCode |= 16777216;
			}
			nodeNr = dominoTree.addNode(1, currentDepth, nameCode, sender.getCurrentNode());
			if (needsParentPointer)
			{
				dominoTree.addParentPointer(nodeNr, prevAtDepth[currentDepth - 1]);
			}
			// With no document node, an element at depth 0 becomes the root. It starts depth 0's
			// cursor, currentRoot points to it, and it is not linked as anyone's sibling.
			if (currentDepth == 0)
			{
				prevAtDepth[0] = nodeNr;
				prevAtDepth[1] = -1;
				currentRoot = dominoTree.getNode(nodeNr);
			}
			else
			{
				int prev = prevAtDepth[currentDepth];
				if (prev > 0)
				{
					dominoTree.next[prev] = nodeNr;
				}
				dominoTree.next[nodeNr] = prevAtDepth[currentDepth - 1];
				prevAtDepth[currentDepth] = nodeNr;
				siblingsAtDepth[currentDepth]++;
			}
			currentDepth++;
			// Doubles both per-depth arrays once the depth reaches their length, for example from
			// 100 to 200 slots, so the child-level slot written next is in range.
			if (currentDepth == prevAtDepth.Length)
			{
				prevAtDepth = Arrays.copyOf(prevAtDepth, currentDepth * 2);
				siblingsAtDepth = Arrays.copyOf(siblingsAtDepth, currentDepth * 2);
			}
			prevAtDepth[currentDepth] = -1;
			siblingsAtDepth[currentDepth] = 0;
			// Bit 1<<26 is set on every element, and bit 1<<25 is also set when the element has at
			// least one attribute. Attributes add no nodes of their own, only ID registrations.
			this.tree.setNamespaceMap(nodeNr, namespaces);
			this.tree.nameCode[nodeNr] |= 67108864;
			for (Iterator iterator = attributes.iterator(); iterator.hasNext(); )
			{
				AttributeInfo attributeInfo = (AttributeInfo)iterator.next();
				this.tree.nameCode[nodeNr] |= 33554432;
				NodeName attName = attributeInfo.getNodeName();
				// The value is registered as an ID when the attribute's properties flag 2048 is set, or when
				// the attribute is xml:id.
				if (ReceiverOption.contains(attributeInfo.getProperties(), 2048) || java.lang.String.instancehelper_equals(attName.getLocalPart(), "id") && attName.hasURI("http://www.w3.org/XML/1998/namespace"))
				{
					this.tree.registerID(nodeNr, attributeInfo.getValue());
				}
			}
			nodeNr++;
		}

		/// <summary>
		/// Clears the child-level slot being left and steps back up a level. prevAtDepth at the new
		/// currentDepth still holds the element just closed, and getLastCompletedElement returns
		/// that element.
		/// </summary>
		public virtual void endElement()
		{
			DominoTree dominoTree = this.tree;
			if (!assertionsDisabled && dominoTree == null)
			{
				throw new java.lang.AssertionError();
			}
			prevAtDepth[currentDepth] = -1;
			siblingsAtDepth[currentDepth] = 0;
			currentDepth--;
		}

		public virtual DominoNode getLastCompletedElement()
		{
			if (this.tree == null)
			{
				return null;
			}
			// A negative depth falls back to node 0.
			return this.tree.getNode((currentDepth >= 0) ? prevAtDepth[currentDepth] : 0);
		}

		public virtual void characters(java.lang.CharSequence chars, Location locationId, int properties)
		{
			int len = chars.length();
			// Empty character events add nothing. Other text goes through makeTextNode, which may
			// merge it into the previous text node.
			if (len > 0)
			{
				nodeNr = makeTextNode(chars, len);
			}
		}

		public virtual void processingInstruction(string piname, java.lang.CharSequence remainder, Location locationId, int properties)
		{
			DominoTree dominoTree = this.tree;
			// The processing-instruction target is interned with an empty namespace URI. The node
			// is then linked into its depth's chain in the same way as in makeTextNode.
			int fingerprint = namePool.allocateFingerprint("", piname);
			nodeNr = dominoTree.addNode(7, currentDepth, fingerprint, sender.getCurrentNode());
			int prev = prevAtDepth[currentDepth];
			if (prev > 0)
			{
				dominoTree.next[prev] = nodeNr;
			}
			dominoTree.next[nodeNr] = prevAtDepth[currentDepth - 1];
			prevAtDepth[currentDepth] = nodeNr;
			siblingsAtDepth[currentDepth]++;
		}

		public virtual void comment(java.lang.CharSequence chars, Location locationId, int properties)
		{
			DominoTree dominoTree = this.tree;
			// Comments carry NULL_FP as their name code, like text nodes.
			nodeNr = dominoTree.addNode(8, currentDepth, NULL_FP, sender.getCurrentNode());
			int prev = prevAtDepth[currentDepth];
			if (prev > 0)
			{
				dominoTree.next[prev] = nodeNr;
			}
			dominoTree.next[nodeNr] = prevAtDepth[currentDepth - 1];
			prevAtDepth[currentDepth] = nodeNr;
			siblingsAtDepth[currentDepth]++;
		}

		public virtual void setUnparsedEntity(string name, string uri, string publicId)
		{
			this.tree.addUnparsedEntity(name, uri, publicId);
		}

		public virtual PipelineConfiguration getPipelineConfiguration()
		{
			return null;
		}

		/// <summary>
		/// The pipeline configuration passed in is ignored, and getPipelineConfiguration reports
		/// none.
		/// </summary>
		public virtual void setPipelineConfiguration(PipelineConfiguration pipe)
		{
		}

		public virtual bool usesTypeAnnotations()
		{
			return false;
		}

		public virtual void append(Item item, Location locationId, int properties)
		{
			Receiver.__DefaultMethods.append(this, item, locationId, properties);
		}

		public virtual void append(Item item)
		{
			Receiver.__DefaultMethods.append(this, item);
		}

		public virtual bool handlesAppend()
		{
			return Receiver.__DefaultMethods.handlesAppend(this);
		}

		/// <summary>
		/// Threshold for siblingsAtDepth in startElement: a sibling gets a parent pointer once the
		/// count exceeds it.
		/// </summary>
		public const int PARENT_POINTER_INTERVAL = 10;

		private Configuration config;

		private Document domDocument;

		private DOMSender sender;

		private DominoNode currentRoot;

		private NamePool namePool;

		private string systemId;

		private DominoTree tree;

		private int currentDepth;

		private int nodeNr;

		private bool ended;

		/// <summary>
		/// Name code given to nodes that have no name, which here are text and comments.
		/// </summary>
		private const int NULL_FP = 1048575;

		/// <summary>
		/// prevAtDepth[d] is the most recent node at depth d, or -1 when depth d has no node yet
		/// under the current parent.
		/// </summary>
		private int[] prevAtDepth;

		/// <summary>
		/// Number of nodes added at each depth since that depth was entered or since its last
		/// parent pointer.
		/// </summary>
		private int[] siblingsAtDepth;
	}
}
