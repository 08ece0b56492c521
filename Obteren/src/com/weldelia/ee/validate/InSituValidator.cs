/*
 * Validates a mutable tree in place and writes the validator's results back onto the tree's own
 * element nodes. validate() copies the tree into a Saxon schema validator whose output goes to a
 * NodeUpdater rather than to a new tree. During the copy, a NodeCounter registered as the
 * pipeline's CopyInformee stores each copied element in a 16-slot ring buffer and puts its
 * sequence number in the line number of the location it returns. When the validator emits
 * startElement, NodeUpdater takes that line number modulo 16 to find the original node and sets
 * its type annotation and attributes on it. NodeUpdater also inserts text nodes into the current
 * element for some character events.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.tree.util;
using net.sf.saxon.type;

namespace com.weldelia.ee.validate
{
	public partial class InSituValidator : java.lang.Object
	{
		/// <summary>
		/// Ring buffer shared by the two inner classes: NodeCounter writes slot (sequence number %
		/// 16) and NodeUpdater reads the same slot back through the location's line number.
		/// </summary>
		private MutableNodeInfo[] nodeBuffer;

		private MutableNodeInfo root;

		/// <summary>
		/// Schema validation mode passed unchanged to ParseOptions.setSchemaValidationMode.
		/// </summary>
		private int validationMode;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			183,
			232,
			52,
			237,
			77,
			103,
			103
		})]
		public InSituValidator(MutableNodeInfo root, int validationMode)
		{
			this.nodeBuffer = new MutableNodeInfo[16];
			this.root = root;
			this.validationMode = validationMode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			3,
			108,
			103,
			107,
			136,
			102,
			108,
			135,
			111,
			152,
			118,
			143,
			150,
			117
		})]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		public virtual void validate()
		{
			Configuration configuration = root.getConfiguration();
			PipelineConfiguration pipelineConfiguration = configuration.makePipelineConfiguration();
			pipelineConfiguration.setHostLanguage(HostLanguage.XSLT);
			InSituValidator.NodeUpdater @object = new InSituValidator.NodeUpdater(this, pipelineConfiguration);
			ParseOptions parseOptions = new ParseOptions();
			parseOptions.setSchemaValidationMode(this.validationMode);
			parseOptions.setSpaceStrippingRule(null);
			Receiver receiver;
			// Node kind 9 is a document node, so the whole document is validated; for an element
			// root, the element's own name is set as the required top-level element instead.
			if (root.getNodeKind() == 9)
			{
				receiver = configuration.getDocumentValidator(@object, root.getSystemId(), parseOptions, null);
			}
			else
			{
				parseOptions.setTopLevelElement(NameOfNode.makeName(root).getStructuredQName());
				receiver = configuration.getElementValidator(@object, parseOptions, net.sf.saxon.expr.parser.Loc.NONE);
			}
			// Registered before the copy so the copy can ask the NodeCounter for each element's
			// location; without it the line numbers would not carry the buffer index.
			pipelineConfiguration.setComponent(ikvm.@internal.ClassLiteral<CopyInformee>.Value.getName(), new InSituValidator.NodeCounter(this));
			root.copy(receiver, 2, net.sf.saxon.expr.parser.Loc.NONE);
		}

		[SignatureAttribute("Ljava/lang/Object;Lnet/sf/saxon/event/CopyInformee<Lnet/sf/saxon/s9api/Location;>;")]
		[InnerClass(null, Modifiers.Private)]
		internal class NodeCounter : java.lang.Object, CopyInformee
		{
			/// <summary>
			/// Sequence number of the next element to be copied, starting at 0.
			/// </summary>
			internal int counter;

			[ModifiersAttribute(Modifiers.Final | Modifiers.Synthetic)]
			internal InSituValidator outer;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				46,
				127,
				5
			})]
			public virtual Location notifyElementNode(NodeInfo nodeInfo)
			{
				MutableNodeInfo[] array = this.outer.nodeBuffer;
				// Example: the 17th element (counter 16) goes to slot 0 and overwrites the first,
				// so an entry must be read before 16 more elements are recorded.
				array[this.counter % 16] = (MutableNodeInfo)nodeInfo;
				string systemId = nodeInfo.getSystemId();
				return new net.sf.saxon.expr.parser.Loc(systemId, this.counter++, 998877);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				34,
				15,
				199
			})]
			public NodeCounter(InSituValidator outer)
			{
				this.outer = outer;
				this.counter = 0;
			}

			object CopyInformee.notifyElementNode(NodeInfo nodeInfo)
			{
				return this.notifyElementNode(nodeInfo);
			}
		}

		[InnerClass(null, Modifiers.Private)]
		internal partial class NodeUpdater : ProxyReceiver
		{
			/// <summary>
			/// Element last updated by startElement; text nodes built in characters are inserted
			/// into it.
			/// </summary>
			private MutableNodeInfo currentElement;

			[ModifiersAttribute(Modifiers.Final | Modifiers.Synthetic)]
			internal InSituValidator outer;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				69,
				127,
				1,
				103,
				103,
				105
			})]
			[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
			public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
			{
				MutableNodeInfo[] array = this.outer.nodeBuffer;
				int lineNumber = location.getLineNumber();
				// Recovers the node recorded by NodeCounter for this element from the
				// line-number-to-slot mapping.
				MutableNodeInfo mutableNodeInfo = array[lineNumber % 16];
				mutableNodeInfo.setTypeAnnotation(type);
				this.currentElement = mutableNodeInfo;
				mutableNodeInfo.setAttributes(attributes);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
			[LineNumberTable(new byte[]
			{
				159,
				111,
				170,
				105,
				108,
				103,
				127,
				8,
				151,
				127,
				4
			})]
			public override void characters(java.lang.CharSequence str, Location locationId, int properties)
			{
				// Only character events whose properties contain option flag 8 become a new text
				// Orphan in the tree; all others are just passed on.
				if (ReceiverOption.contains(properties, 8))
				{
					Orphan @object = new Orphan(this.getConfiguration());
					@object.setNodeKind(3);
					@object.setStringValue(java.lang.CharSequence.Cast(str.toString()));
					this.currentElement.insertChildren(new NodeInfo[]
					{
						@object
					}, true, true);
				}
				// The event is still forwarded to the next receiver whether or not a node was
				// inserted.
				base.characters(str, locationId, properties);
			}

			/// <summary>
			/// Returns true so the pipeline treats this receiver as one that uses type annotations,
			/// which startElement needs to read the type it stores.
			/// </summary>
			public override bool usesTypeAnnotations()
			{
				return true;
			}
		}
	}
}
