namespace com.weldelia.ee.stream
{

	using net.sf.saxon.pattern;
	using net.sf.saxon.s9api;
	using net.sf.saxon.type;
	using PathMapArc = net.sf.saxon.expr.parser.PathMap.PathMapArc;
	using PathMapNode = net.sf.saxon.expr.parser.PathMap.PathMapNode;
	using PathMapNodeSet = net.sf.saxon.expr.parser.PathMap.PathMapNodeSet;
	using PathMapRoot = net.sf.saxon.expr.parser.PathMap.PathMapRoot;
	using ComplexContentOutputter = net.sf.saxon.@event.ComplexContentOutputter;
	using PipelineConfiguration = net.sf.saxon.@event.PipelineConfiguration;
	using ProxyReceiver = net.sf.saxon.@event.ProxyReceiver;
	using Receiver = net.sf.saxon.@event.Receiver;
	using AxisInfo = net.sf.saxon.om.AxisInfo;
	using ItemConsumer = net.sf.saxon.om.ItemConsumer;
	using NamespaceBinding = net.sf.saxon.om.NamespaceBinding;
	using NamespaceMap = net.sf.saxon.om.NamespaceMap;
	using NodeName = net.sf.saxon.om.NodeName;
	using NoNamespaceName = net.sf.saxon.om.NoNamespaceName;
	using SequenceIterator = net.sf.saxon.om.SequenceIterator;
	using XPathException = net.sf.saxon.trans.XPathException;
	using QuitParsingException = net.sf.saxon.trans.QuitParsingException;
	using StringValue = net.sf.saxon.value.StringValue;
	using HideFromJava = IKVM.Attributes.HideFromJavaAttribute;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using java.io;
	using Integer = java.lang.Integer;
	using String = java.lang.String;
	using StringBuilder = java.lang.StringBuilder;
	using System = java.lang.System;
	using java.util;

	/// <summary>
	/// A Projector acts as a Receiver, in fact it acts much like a filter, feeding selected
	/// nodes to a downstream Receiver. The filtering is based on a "path map" which describes
	/// the node selection path that is interesting to the upstream Receiver.
	/// </summary>

	public class Projector : ProxyReceiver
	{

		/// <summary>
		/// Create a Projector, which acts as a Receiver passing input events on to a lower-level
		/// receiver selectively according to what is needed by a pathMap </summary>
		/// <param name="pathMapRoot"> The path map: select nodes reachable from these positions </param>
		/// <param name="next"> The next Receiver in the pipeline</param>
		public Projector(PathMapRoot pathMapRoot, Receiver next) : base(next)
		{
			// Both namespace arrays start with 20 slots; nsCountStack is doubled in startElement
			// whenever the depth reaches its length.
			nsStack = new NamespaceBinding[20];
			nsStackTop = 0;
			nsCountStack = new int[20];
			pathPositionStack = new Stack();
			isCopiedStack = new Stack();
			// The root position set sits at the bottom of the stack. Every startElement pushes
			// exactly one entry and every endElement pops one, so the stack holds level + 1
			// entries.
			pathPositionStack.push(new PathMapNodeSet(pathMapRoot));
		}

		private Stack pathPositionStack;

		private Stack isCopiedStack;

		private int level;          // nesting depth
		/// <summary>
		/// int.MaxValue means no subtree is being copied wholesale; any real depth is below it.
		/// </summary>
		private int copyAllLevel = int.MaxValue;    // Depth at which to start copying all nodes
		private int inputNodes;     // Count of nodes in input document
		private int outputNodes;    // Count of nodes in output document
		private bool displayStatistics; // Should statistics be displayed?

		private NamespaceBinding[] nsStack;            // Stack is re-used at each element level
		private int nsStackTop = 0;                    // Top of stack
		private int[] nsCountStack;      // Number of namespaces at each level

		/// <summary>
		/// Display statistics to stream
		/// </summary>
		/// <param name="out"> The stream for output of statistics </param>
		public virtual void outputStatistics(PrintStream @out)
		{
			@out.println("Document projection for " + getSystemId());
			// Integer arithmetic, e.g. 200 input nodes and 50 output nodes give 100 - (5000 / 200)
			// = 75%.
			@out.println("-- Input nodes " + inputNodes + "; output nodes " + outputNodes + "; reduction = " + (100 - (100 * outputNodes) / inputNodes) + "%");
		}

		public override void setPipelineConfiguration(PipelineConfiguration pipe)
		{
			base.setPipelineConfiguration(pipe);
			// Statistics are printed at endDocument only when the configuration has timing
			// switched on.
			displayStatistics = pipe.getConfiguration().isTiming();
		}

		/// <summary>
		/// Output an element start tag.
		/// <para>We compare the element against our pathmap, which is a list
		/// of paths corresponding to surrounding elements in the input document. To cope
		/// with the fact that a single element might match more than one path, we keep
		/// a stack of possible positions in the path map against the current element.</para>
		/// </summary>

		public override void startElement(NodeName elemName, net.sf.saxon.type.SchemaType type, net.sf.saxon.om.AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
		{
			// The outermost element gets level 1; level 0 is the document itself.
			level++;
			if (level >= nsCountStack.Length)
			{
				// Doubling, e.g. reaching level 20 with 20 slots grows the array to 40.
				nsCountStack = Arrays.copyOf(nsCountStack, level * 2);
			}
			inputNodes++;
			int isCopied = 0;
			// Inside a subtree that is copied wholesale, no path matching is done. The placeholder
			// keeps pathPositionStack aligned with level so that endElement can always pop.
			if (level > copyAllLevel)
			{
				base.startElement(elemName, type, attributes, namespaces, location, properties);
				isCopied = 1;
				pathPositionStack.push("dummy");
			}
			else
			{
				PathMapNodeSet currentPathPosition = (PathMapNodeSet)pathPositionStack.peek();
				// The next positions are collected from every arc of every current position, since
				// one element may match several paths.
				PathMapNodeSet nextPathPosition = new PathMapNodeSet();
				int match = 0;
				Iterator iter = currentPathPosition.iterator();
				while (iter.hasNext())
				{
					PathMapNode path = (PathMapNode)iter.next();
					PathMapArc[] arcs = path.getArcs();
					foreach (PathMapArc arc in arcs)
					{
						NodeTest test = arc.getNodeTest();
						if (test.matches(Type.ELEMENT, elemName, type))
						{
							match = 1;
							PathMapNode nextStep = arc.getTarget();
							nextPathPosition.add(nextStep);
							// If a node is atomized, then everything below it must be copied
							// We limit this to nodes reachable by matching the node-kind, to avoid matching
							// a node in an attribute when we come to the corresponding element test
							if (nextStep.isAtomized() || nextStep.isReturnable())
							{
								// Descendants of this element have a level above copyAllLevel, so
								// they are copied without further matching until endElement
								// returns below this depth.
								copyAllLevel = level;
							}
						}
						// If the arc is a descendant arc, we need to remember the current node as a starting position
						// for matching further nodes (we don't discard the ancestor steps which might match siblings)
						if (arc.getAxis() == AxisInfo.DESCENDANT)
						{
							// A descendant arc keeps its source position so deeper elements can
							// still match it, not only direct children.
							nextPathPosition.add(path);
						}
					}
				}

				// Pushed even when nothing matched, so the stack stays in step with endElement.
				pathPositionStack.push(nextPathPosition);
				// If we have some matching nodes add this node to the output tree
				if (match != 0)
				{
					base.startElement(elemName, type, attributes, namespaces, location, properties);
					isCopied = 1;
				}
			}

			if (isCopied != 0)
			{
				outputNodes++;
				// find namespaces added by outer elements not yet written
				int extra = 0;
				// isCopiedStack index l belongs to the element at depth l + 1, so level - 2 is the
				// parent. The walk stops at the nearest copied ancestor and totals the namespaces
				// declared by the uncopied ancestors in between.
				for (int l = level - 2; l >= 0; l--)
				{
					if (((java.lang.Boolean)isCopiedStack.get(l)).booleanValue())
					{
						break;
					}
					extra += nsCountStack[l];
				}
				for (int i = nsStackTop - extra; i < nsStackTop; i++)
				{
					int match = 0;
					for (int j = i + 1; j < nsStackTop; j++)
					{
						if (nsStack[j].getPrefix().Equals(nsStack[i].getPrefix()))
						{
							match = 1;
							break;
						}
					}
					if (match == 0)
					{
						throw new java.lang.UnsupportedOperationException("to be re-implemented");
					}
				}
			}
			// One flag per element; endElement pops it to decide whether an end tag is passed on.
			isCopiedStack.push(java.lang.Boolean.valueOf(isCopied != 0));
		}

		public override void characters(java.lang.CharSequence chars, Location locationId, int properties)
		{
			inputNodes++;
			// Text directly inside the element that set copyAllLevel is copied too, not only text
			// in deeper elements.
			if (level >= copyAllLevel)
			{
				base.characters(chars, locationId, properties);
				outputNodes++;
			}
			else
			{
				PathMapNodeSet currentPathPositions = (PathMapNodeSet)pathPositionStack.peek();
				Iterator iter = currentPathPositions.iterator();
				while (iter.hasNext())
				{
					PathMapNode path = (PathMapNode)iter.next();
					PathMapArc[] arcs = path.getArcs();
					foreach (PathMapArc arc in arcs)
					{
						NodeTest test = arc.getNodeTest();
						if (test.matches(Type.TEXT, (NodeName)null, (SchemaType)null))
						{
							base.characters(chars, locationId, properties);
							outputNodes++;
							return;
						}
					}
				}
			}
		}

		public override void comment(java.lang.CharSequence chars, Location locationId, int properties)
		{
			inputNodes++;
			// Below the wholesale-copy depth a comment is kept only if some current arc accepts a
			// comment node.
			if (level > copyAllLevel)
			{
				base.comment(chars, locationId, properties);
				outputNodes++;
			}
			else
			{
				PathMapNodeSet currentPathPositions = (PathMapNodeSet)pathPositionStack.peek();
				Iterator iter = currentPathPositions.iterator();
				while (iter.hasNext())
				{
					PathMapNode path = (PathMapNode)iter.next();
					PathMapArc[] arcs = path.getArcs();
					foreach (PathMapArc arc in arcs)
					{
						NodeTest test = arc.getNodeTest();
						if (test.matches(Type.COMMENT, (NodeName)null, (SchemaType)null))
						{
							base.comment(chars, locationId, properties);
							outputNodes++;
							return;
						}
					}
				}
			}
		}

		public override void processingInstruction(string target, java.lang.CharSequence data, Location locationId, int properties)
		{
			inputNodes++;
			if (level > copyAllLevel)
			{
				base.processingInstruction(target, data, locationId, properties);
				outputNodes++;
			}
			else
			{
				PathMapNodeSet currentPathPositions = (PathMapNodeSet)pathPositionStack.peek();
				Iterator iter = currentPathPositions.iterator();
				while (iter.hasNext())
				{
					PathMapNode path = (PathMapNode)iter.next();
					PathMapArc[] arcs = path.getArcs();
					foreach (PathMapArc arc in arcs)
					{
						NodeTest test = arc.getNodeTest();
						// The processing-instruction target is matched as an unprefixed name, so
						// name tests on PIs can select it.
						if (test.matches(Type.PROCESSING_INSTRUCTION, new NoNamespaceName(target), (SchemaType)null))
						{
							base.processingInstruction(target, data, locationId, properties);
							outputNodes++;
							return;
						}
					}
				}
			}
		}

		public override void endElement()
		{
			// Pops mirror the pushes made in startElement: the copy flag first, then the path
			// position.
			bool isCopied = ((java.lang.Boolean)isCopiedStack.pop()).booleanValue();
			if (isCopied)
			{
				base.endElement();
			}
			pathPositionStack.pop();
			level--;
			// Leaving the subtree that triggered wholesale copying turns path matching back on.
			if (level < copyAllLevel)
			{
				copyAllLevel = int.MaxValue;
			}
			// Discards the namespace entries recorded for this depth so that the slots are reused
			// by siblings.
			nsStackTop -= nsCountStack[level];
			nsCountStack[level] = 0;
		}

		public override void endDocument()
		{
			if (displayStatistics)
			{
				outputStatistics(System.err);
			}
			base.endDocument();
		}
	}

}
