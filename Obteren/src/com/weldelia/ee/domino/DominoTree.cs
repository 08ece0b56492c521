/*
 * Builds a read-only index over a DOM Document as parallel arrays with one slot per node, so Saxon
 * can navigate the DOM by node number. Nodes are appended in document order through addNode, which
 * records kind, depth, name code and DOM node. setCurrentNode, setNamespaceMap, addParentPointer,
 * registerID and addUnparsedEntity attach further data, and condense trims spare capacity
 * afterwards. DominoNode objects are made on demand from a node number, and navigation reads the
 * next array, whose links run forward to a following sibling or back to a parent. The prior index,
 * the per-name element lists and the document root are built lazily on first use.
 */
using System.Runtime.CompilerServices;
using java.util;
using net.sf.saxon;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.tree.iter;
using net.sf.saxon.tree.tiny;
using net.sf.saxon.type;
using net.sf.saxon.z;
using org.w3c.dom;

namespace com.weldelia.ee.domino
{
	public sealed class DominoTree : net.sf.saxon.om.GenericTreeInfo, NodeVectorTree, TreeInfo
	{
		/// <summary>
		/// The four flags occupy bits 24 to 27 of a name code, above the 20-bit fingerprint read by
		/// getFingerprint; HAS_PARENT_POINTER marks a node whose parent number is held in
		/// extraParentPointers.
		/// </summary>
		public const int HAS_PARENT_POINTER = 16777216;

		public const int HAS_ATTRIBUTES = 33554432;

		public const int HAS_NAMESPACES = 67108864;

		public const int HAS_CONTINUATION = 134217728;

		protected internal int numberOfNodes;

		public byte[] nodeKind;

		protected internal short[] depth;

		/// <summary>
		/// addNode sets each entry to -1; a value greater than the node's own number is read as its
		/// following sibling and a smaller one as its parent, which is how getParentNodeNr and
		/// makePriorIndex interpret it.
		/// </summary>
		protected internal int[] next;

		protected internal int[] nameCode;

		/// <summary>
		/// Preceding-sibling index, null until ensurePriorIndex builds it from next.
		/// </summary>
		protected internal int[] prior;

		protected internal Node[] domNodes;

		private NamespaceMap[] namespaces;

		private IntToIntHashMap extraParentPointers;

		private IntHashMap elementsByFingerprint;

		private HashMap unparsedEntities;

		private DominoNode root;

		private HashMap idTable;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DominoNode getNode(int nr)
		{
			DominoNode result = default(DominoNode);
			DominoNode dominoNode = new DominoNode(this, nr);
			result = dominoNode;
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NamePool getNamePool()
		{
			NamePool result = default(NamePool);
			NamePool namePool = getConfiguration().getNamePool();
			result = namePool;
			return result;
		}

		public Node getDomNode(int nodeNr)
		{
			return domNodes[nodeNr];
		}

		internal NamespaceMap getNamespaceMap(int nodeNr)
		{
			return namespaces[nodeNr];
		}

		public int getFingerprint(int nodeNr)
		{
			// The low 20 bits hold the fingerprint; all 20 bits set (1048575) means the node has
			// no name, reported as -1.
			int fingerprint = nameCode[nodeNr] & 1048575;
			return (fingerprint != 1048575) ? fingerprint : (-1);
		}

		public int getNodeKind(int nodeNr)
		{
			// Casting through sbyte sign-extends the stored byte, so kinds come back as the signed
			// values addNode stored.
			return (sbyte)nodeKind[nodeNr];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal int getParentNodeNr(int nodeNr)
		{
			int result = default(int);
			// Depth 0 is the top of the tree, which has no parent.
			if (depth[nodeNr] == 0)
			{
				result = -1;
			}
			else
			{
				int nextNr = next[nodeNr];
				// Walks forward along siblings until a link points backwards, which is the parent:
				// with node 1 holding children 2 and 3, next[2]=3 and next[3]=1, so the parent of
				// 2 is found as 1 in two steps. A flagged node on the way ends the walk with its
				// stored pointer.
				while (true)
				{
					if (nextNr < nodeNr)
					{
						result = nextNr;
						break;
					}
					if ((nameCode[nextNr] & HAS_PARENT_POINTER) != 0)
					{
						result = extraParentPointers.get(nextNr);
						break;
					}
					nextNr = next[nextNr];
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DominoNode getRootNode()
		{
			DominoNode result = default(DominoNode);
			// Kind 9 is a document node; only that root is cached, any other root yields a fresh
			// DominoNode on each call.
			if (getNodeKind(0) == 9)
			{
				if (root == null)
				{
					root = new DominoNode(this, 0);
				}
				result = root;
			}
			else
			{
				result = getNode(0);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		public AxisIterator getAllElements(int fingerprint)
		{
			AxisIterator result = default(AxisIterator);
			// Synchronized so concurrent callers share one cache; each list is built once per
			// fingerprint and is not rebuilt if nodes are added later.
			if (elementsByFingerprint == null)
			{
				elementsByFingerprint = new IntHashMap(20);
			}
			List list = (List)elementsByFingerprint.get(fingerprint);
			if (list == null)
			{
				list = makeElementList(fingerprint);
				elementsByFingerprint.put(fingerprint, list);
			}
			net.sf.saxon.tree.iter.ListIterator.OfNodes ofNodes = new net.sf.saxon.tree.iter.ListIterator.OfNodes(list);
			result = ofNodes;
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ensureNodeCapacity(short kind)
		{
			// Kind 11 grows the arrays by exactly one slot, any other kind doubles them: with 100
			// slots full, adding an element grows all six arrays to 200.
			if (nodeKind.Length < numberOfNodes + 1)
			{
				int newLength = ((kind != 11) ? (numberOfNodes * 2) : (numberOfNodes + 1));
				nodeKind = Arrays.copyOf(nodeKind, newLength);
				next = Arrays.copyOf(next, newLength);
				depth = Arrays.copyOf(depth, newLength);
				nameCode = Arrays.copyOf(nameCode, newLength);
				domNodes = (Node[])(object)(object[])Arrays.copyOf((object[])domNodes, newLength);
				namespaces = (NamespaceMap[])(object)(object[])Arrays.copyOf((object[])namespaces, newLength);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		private void makePriorIndex()
		{
			// prior[j] becomes i whenever next[i] = j with j > i, so each node maps to its
			// preceding sibling and nodes without one keep -1.
			int[] array = new int[numberOfNodes];
			Arrays.fill(array, 0, numberOfNodes, -1);
			for (int i = 0; i < numberOfNodes; i++)
			{
				int nextNr = next[i];
				if (nextNr > i)
				{
					array[nextNr] = i;
				}
			}
			prior = array;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List makeElementList(int fingerprint)
		{
			// Initial capacity is a twentieth of the node count clamped to 20..100: 1000 nodes
			// gives 50, 5000 gives 100.
			int capacity = getNumberOfNodes() / 20;
			if (capacity > 100)
			{
				capacity = 100;
			}
			if (capacity < 20)
			{
				capacity = 20;
			}
			ArrayList arrayList = new ArrayList(capacity);
			// Scans from node 1 in document order until the next depth-0 node; if the arrays end
			// first, the IndexOutOfRangeException ends the scan and the list is returned
			// untrimmed.
			int nodeNr = 1;
			try
			{
				while (depth[nodeNr] != 0)
				{
					if ((sbyte)nodeKind[nodeNr] == 1 && getFingerprint(nodeNr) == fingerprint)
					{
						arrayList.add(getNode(nodeNr));
					}
					nodeNr++;
				}
			}
			catch (global::System.IndexOutOfRangeException)
			{
				return arrayList;
			}
			arrayList.trimToSize();
			return arrayList;
		}

		public int getNumberOfNodes()
		{
			return numberOfNodes;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DominoNode selectID(string id, bool getParent)
		{
			DominoNode result = default(DominoNode);
			if (idTable == null)
			{
				result = null;
			}
			else
			{
				// Ids map to the node number given to registerID; with getParent set, the parent
				// of that node is returned instead.
				java.lang.Integer nodeNr = (java.lang.Integer)idTable.get(id);
				if (nodeNr != null)
				{
					DominoNode dominoNode = getNode(nodeNr.intValue());
					if (getParent)
					{
						dominoNode = (DominoNode)dominoNode.getParent();
					}
					result = dominoNode;
				}
				else
				{
					result = null;
				}
			}
			return result;
		}

		internal DominoTree(Configuration config)
			: base(config)
		{
			numberOfNodes = 0;
			prior = null;
			extraParentPointers = new IntToIntHashMap();
			int initialSize = 100;
			nodeKind = new byte[initialSize];
			depth = new short[initialSize];
			next = new int[initialSize];
			nameCode = new int[initialSize];
			namespaces = new NamespaceMap[initialSize];
			domNodes = new Node[initialSize];
			setConfiguration(config);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DominoTree makeTree(Document doc, Configuration config, string systemId)
		{
			// Building requires licensed feature 4 or 2; without either an XPathException is
			// thrown before the document is touched.
			if (!config.isLicensedFeature(4) && !config.isLicensedFeature(2))
			{
				string text = "Use of Domino Tree model requires a Saxon-EE license";
				XPathException ex = new XPathException(text);
				throw ex;
			}
			Document obj;
			// The Document's monitor is held for the whole build, so two trees over the same
			// document are erected one at a time.
			global::System.Threading.Monitor.Enter(obj = doc);
			try
			{
				Erector erector = new Erector(doc, systemId, config);
				return erector.erect();
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal int addNode(short kind, int nodeDepth, int nodeNameCode, Node node)
		{
			ensureNodeCapacity(kind);
			nodeKind[numberOfNodes] = (byte)(sbyte)kind;
			depth[numberOfNodes] = (short)nodeDepth;
			domNodes[numberOfNodes] = node;
			nameCode[numberOfNodes] = nodeNameCode;
			next[numberOfNodes] = -1;
			if (numberOfNodes == 0)
			{
				// The first node added triggers allocation of a document number from the
				// configuration.
				setDocumentNumber(getConfiguration().getDocumentNumberAllocator().allocateDocumentNumber());
			}
			// Returns the slot just filled: with 5 nodes stored, the node goes into slot 5, the
			// count becomes 6, and 5 is returned.
			int result = numberOfNodes += 1;
			return result - 1;
		}

		public override bool isTyped()
		{
			return false;
		}

		public void setCurrentNode(Node node)
		{
			// Replaces the DOM node of the most recently added node, so at least one node must
			// have been added.
			domNodes[numberOfNodes - 1] = node;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void addParentPointer(int nodeNr, int parentNr)
		{
			extraParentPointers.put(nodeNr, parentNr);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void condense()
		{
			// Trims when under a third of capacity is used or more than 20000 slots are spare: 40
			// nodes in 200 slots gives 120 < 200, so the arrays shrink to 40.
			if (numberOfNodes * 3 < nodeKind.Length || (nodeKind.Length - numberOfNodes) > 20000)
			{
				nodeKind = Arrays.copyOf(nodeKind, numberOfNodes);
				next = Arrays.copyOf(next, numberOfNodes);
				depth = Arrays.copyOf(depth, numberOfNodes);
				nameCode = Arrays.copyOf(nameCode, numberOfNodes);
				domNodes = (Node[])(object)(object[])Arrays.copyOf((object[])domNodes, numberOfNodes);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void addUnparsedEntity(string name, string systemId, string publicId)
		{
			if (unparsedEntities == null)
			{
				unparsedEntities = new HashMap(4);
			}
			// Each entity maps to a two-element array, system identifier first, public identifier
			// second.
			unparsedEntities.put(name, new string[2] { systemId, publicId });
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Iterator getUnparsedEntityNames()
		{
			Iterator result = default(Iterator);
			if (unparsedEntities == null)
			{
				List list = Collections.emptyList();
				result = list.iterator();
			}
			else
			{
				result = unparsedEntities.keySet().iterator();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string[] getUnparsedEntity(string name)
		{
			string[] result = default(string[]);
			if (unparsedEntities == null)
			{
				// Null both when no entity was ever added and when the name is unknown.
				result = null;
			}
			else
			{
				result = (string[])unparsedEntities.get(name);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SchemaType getSchemaType(int nodeNr)
		{
			return (SchemaType)Untyped.getInstance();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ensurePriorIndex()
		{
			if (prior == null)
			{
				makePriorIndex();
			}
		}

		internal void setNamespaceMap(int nodeNr, NamespaceMap map)
		{
			namespaces[nodeNr] = map;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void registerID(int nodeNr, string id)
		{
			if (idTable == null)
			{
				idTable = new HashMap(256);
			}
			// putIfAbsent keeps the first node registered for a duplicate id.
			idTable.putIfAbsent(id, java.lang.Integer.valueOf(nodeNr));
		}

		public byte[] getNodeKindArray()
		{
			return nodeKind;
		}

		public int[] getNameCodeArray()
		{
			return nameCode;
		}

		/// <summary>
		/// These explicit interface members forward to the typed methods, so Saxon callers receive
		/// the same DominoNode objects.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		net.sf.saxon.om.NodeInfo TreeInfo.selectID(string id, bool getParent)
		{
			return selectID(id, getParent);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		net.sf.saxon.om.NodeInfo TreeInfo.getRootNode()
		{
			return getRootNode();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		net.sf.saxon.om.NodeInfo NodeVectorTree.getNode(int i)
		{
			return getNode(i);
		}
	}
}
