/*
 * Acts as the document node at the root of a streamed tree, and also as that tree's TreeInfo, so
 * root and tree-info lookups end at this object. It holds per-document state: the configuration,
 * whose name pool is read through it, and a system id that also serves as the base URI. It also
 * keeps a document number and a counter for numbering nodes, plus optional user data and unparsed
 * entities. Comments and processing instructions that come before the document element are
 * buffered in capture calls and replayed once to a Receiver by the copy call. Copying the node
 * itself is refused, and notifying a Receiver emits only the start-of-document event.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using com.weldelia.ee.stream.watch;
using java.util;
using net.sf.saxon;
using net.sf.saxon.expr.parser;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.tree.iter;
using net.sf.saxon.tree.util;

namespace com.weldelia.ee.stream.om
{
	[Implements(new string[] {"net.sf.saxon.om.TreeInfo"})]
	public class FleetingDocumentNode : com.weldelia.ee.stream.om.FleetingParentNode, net.sf.saxon.om.TreeInfo, javax.xml.transform.Source
	{
		
		// Read by getNamePool, so setConfiguration has to run before any name-pool lookup or that
		// call fails on a null reference.
		private net.sf.saxon.Configuration config;
		
		private string systemId;
		
		private long documentNumber;
		
		// Starts at 1, so the first allocateNodeNumber call returns 1, the next 2, and so on.
		private int lastNodeNumber = 1;

		// Created on the first setUserData call; until then getUserData answers null for every
		// key.
		[Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/Object;>;")]
		private java.util.HashMap userData;

		private com.weldelia.ee.stream.watch.MultiAccumulatorWatch multiAccumulatorWatch;
		
		// Maps an entity name to a two-element array holding the system id first and the public id
		// second.
		[Signature("Ljava/util/Map<Ljava/lang/String;[Ljava/lang/String;>;")]
		private java.util.Map unparsedEntities;
		
		// Filled in arrival order by captureInitialCommentOrProcessingInstruction and emptied by
		// copyInitialCommentsAndProcessingInstructions.
		[Signature("Ljava/util/List<Lnet/sf/saxon/om/NodeInfo;>;")]
		private java.util.List initialCommentsAndProcessingInstructions;
		
		// By default no element has whitespace stripped, until setSpaceStrippingRule replaces the
		// rule.
		private SpaceStrippingRule spaceStrippingRule = net.sf.saxon.om.NoElementsSpaceStrippingRule.getInstance();
		
		public virtual com.weldelia.ee.stream.watch.MultiAccumulatorWatch getMultiAccumulatorWatch()
		{
			return multiAccumulatorWatch;
		}
		
		[LineNumberTable(new byte[]{159, 174, 232, 56, 231, 70, 171, 104, 
			103, 107, 103, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FleetingDocumentNode(long docNr)
		{
			setNodeKind(net.sf.saxon.type.Type.DOCUMENT);
			// Making the root point at this node ends any walk up the parent chain here.
			root = this;
			// Until setSystemId is called again, both getSystemId and getBaseURI return this empty
			// string rather than null.
			setSystemId(""); // arbitrary value
			this.documentNumber = docNr;
			setHasChildren(true);
		}
		
		[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
		[LineNumberTable((ushort) 147)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override net.sf.saxon.om.AtomicSequence atomize()
		{
			// The string value is always wrapped as untypedAtomic, whatever schema type might
			// otherwise apply.
			return new net.sf.saxon.value.UntypedAtomicValue(getStringValueCS());
		}
		
		[LineNumberTable(53)]
		protected internal virtual int allocateNodeNumber()
		{
			// Post-increment hands out the current value and advances the counter, so numbers are
			// unique within this document.
			int nodeNumber = lastNodeNumber++;
			return nodeNumber;
		}
		
		public override string getSystemId()
		{
			return systemId;
		}
		
		public override net.sf.saxon.Configuration getConfiguration()
		{
			return this.config;
		}
		
		[LineNumberTable(220)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override net.sf.saxon.om.NamePool getNamePool()
		{
			return config.getNamePool();
		}
		
		public override void  setSystemId(string systemId)
		{
			this.systemId = systemId;
		}
		
		public virtual net.sf.saxon.om.NodeInfo getRootNode()
		{
			return this;
		}
		
		public override net.sf.saxon.om.TreeInfo getTreeInfo()
		{
			return this;
		}
		
		public virtual long getDocumentNumber()
		{
			return documentNumber;
		}
		
		public virtual void  setConfiguration(net.sf.saxon.Configuration config)
		{
			this.config = config;
		}
		
		[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
		[LineNumberTable(new byte[]{33, 104, 139, 123})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  setUnparsedEntity(string name, string systemID, string publicID)
		{
			if (unparsedEntities == null)
			{
				unparsedEntities = new java.util.HashMap();
			}
			// HashMap.put replaces an earlier entry with the same name, so the last declaration of
			// an entity wins.
			unparsedEntities.put(name, new string[]{systemID, publicID});
		}
		
		[LineNumberTable(new byte[]{45, 104, 140, 109})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  captureInitialCommentOrProcessingInstruction(net.sf.saxon.om.NodeInfo node)
		{
			if (initialCommentsAndProcessingInstructions == null)
			{
				// Created lazily, with a small initial capacity, because few documents have
				// anything before the document element.
				initialCommentsAndProcessingInstructions = new java.util.ArrayList(4);
			}
			initialCommentsAndProcessingInstructions.add(node);
		}
		
		[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
		[LineNumberTable(new byte[]{57, 107, 127, 4, 154, 127, 9, 130, 
			159, 15, 130, 139, 133, 103})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  copyInitialCommentsAndProcessingInstructions(net.sf.saxon.@event.Receiver @out)
		{
			// Replays each buffered node in capture order: a processing instruction passes its
			// name and string value, and a comment passes its string value. Any other node kind
			// throws IllegalStateException.
			if (initialCommentsAndProcessingInstructions != null)
			{
				for (java.util.Iterator iter = initialCommentsAndProcessingInstructions.iterator(); iter.hasNext(); )
				{
					net.sf.saxon.om.NodeInfo sim = (net.sf.saxon.om.NodeInfo) iter.next();
					switch (sim.getNodeKind())
					{
						
						case net.sf.saxon.type.Type.PROCESSING_INSTRUCTION: 
							@out.processingInstruction(sim.getLocalPart(), sim.getStringValue(), net.sf.saxon.expr.parser.Loc.NONE, net.sf.saxon.@event.ReceiverOption.NONE);
							break;
						
						case net.sf.saxon.type.Type.COMMENT: 
							@out.comment(sim.getStringValue(), net.sf.saxon.expr.parser.Loc.NONE, net.sf.saxon.@event.ReceiverOption.NONE);
							break;
						
						default: 
							throw new java.lang.IllegalStateException();
						
					}
				}
			}
			// Clearing the buffer makes a second call emit nothing. If the loop throws, this line
			// is not reached and the buffer is kept.
			initialCommentsAndProcessingInstructions = null;
		}
		
		public virtual net.sf.saxon.om.NodeInfo selectID(string id, bool getParent)
		{
			// Returns null for every id, so no ID-based lookup succeeds on this tree.
			return null;
		}
		
		[Signature("()Ljava/util/Iterator<Ljava/lang/String;>;")]
		[LineNumberTable(new byte[]{109, 104, 102, 137})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.Iterator getUnparsedEntityNames()
		{
			if (unparsedEntities == null)
			{
				// Returns an empty iterator rather than null when no entity was ever declared.
				return java.util.Collections.emptyList().iterator();
			}
			return unparsedEntities.keySet().iterator();
		}
		
		[LineNumberTable(new byte[]{160, 67, 104, 130})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string[] getUnparsedEntity(string name)
		{
			// Null means either that no entities exist or that this name is unknown; callers
			// cannot tell the two apart.
			if (unparsedEntities == null)
				return null;
			return (string[]) unparsedEntities.get(name);
		}
		
		[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
		[LineNumberTable((ushort) 235)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void  copy(net.sf.saxon.@event.Receiver @out, int copyOptions, net.sf.saxon.s9api.Location locationId)
		{
			throw new java.lang.UnsupportedOperationException("copy() is not supported in streaming mode for document nodes");
		}
		
		public override string getBaseURI()
		{
			// The base URI is simply the system id, with no resolution applied.
			return systemId;
		}
		
		public virtual void  setMultiAccumulatorWatch(com.weldelia.ee.stream.watch.MultiAccumulatorWatch multiWatch)
		{
			this.multiAccumulatorWatch = multiWatch;
		}
		
		public virtual void  setSpaceStrippingRule(net.sf.saxon.om.SpaceStrippingRule rule)
		{
			this.spaceStrippingRule = rule;
		}
		
		public virtual SpaceStrippingRule getSpaceStrippingRule()
		{
			return spaceStrippingRule;
		}
		
		[LineNumberTable(new byte[]{160, 221, 104, 140, 99, 143, 142})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  setUserData(string key, object value)
		{
			if (userData == null)
			{
				userData = new java.util.HashMap(4);
			}
			// A null value acts as a delete: setUserData(k, null) followed by getUserData(k)
			// yields null.
			if (value == null)
			{
				userData.remove(key);
			}
			else
			{
				userData.put(key, value);
			}
		}
		
		[LineNumberTable(new byte[]{160, 241, 104, 130})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getUserData(string key)
		{
			if (userData == null)
			{
				return null;
			}
			return userData.get(key);
		}
		
		[Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
		[LineNumberTable(new byte[]{160, 255, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void  notify(net.sf.saxon.@event.Receiver @out)
		{
			// Sends only the start-of-document event; children and the end event are sent
			// elsewhere.
			@out.startDocument(net.sf.saxon.@event.ReceiverOption.NONE);
		}
		
		[HideFromJava]
		public virtual bool isTyped()
		{
			// Both flags defer to TreeInfo's default implementations.
			return net.sf.saxon.om.TreeInfo.__DefaultMethods.isTyped(this);
		}
		
		[HideFromJava]
		public virtual bool isMutable()
		{
			return net.sf.saxon.om.TreeInfo.__DefaultMethods.isMutable(this);
		}
	}
}
