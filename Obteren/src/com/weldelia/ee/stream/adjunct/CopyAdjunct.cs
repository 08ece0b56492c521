/*
 * Turns a Copy expression into a streaming feed that writes the start and end of the current node
 * to the next receiver. makeItemFeed wraps the adjunct's expression in a CopyFeed. The feed's
 * processLeft opens an element or document on the receiver, or copies any other node kind at once,
 * and stores the node's kind. processRight later reads that stored kind to emit the matching
 * endElement or endDocument. So for each node, processLeft must run before processRight, and both
 * share the nodeKind and next fields.
 */
namespace com.weldelia.ee.stream.adjunct
{
	/// <summary>
	/// Acts as a FeedMaker whose feeds all come from one Copy expression.
	/// </summary>
	[global::IKVM.Attributes.Implements(new string[] { "com.weldelia.ee.stream.feed.FeedMaker" })]
	public class CopyAdjunct : global::com.weldelia.ee.stream.adjunct.StreamingAdjunct, global::com.weldelia.ee.stream.feed.FeedMaker
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void akhh()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(31)]
		public CopyAdjunct()
		{
		}
		
		// Ignores watchManager. The cast needs the adjunct's expression to be a Copy; any other
		// expression type throws an invalid cast exception.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[global::IKVM.Attributes.LineNumberTable(35)]
		public virtual global::com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(global::com.weldelia.ee.stream.watch.WatchManager watchManager, global::com.weldelia.ee.stream.feed.ItemFeed @out, global::net.sf.saxon.expr.XPathContext context)
		{
			// CopyFeed.akhj is empty, but touching a static member of CopyFeed runs CopyFeed's
			// static constructor first, so assertionsDisabled is set before the feed is built.
			global::com.weldelia.ee.stream.adjunct.CopyAdjunct.CopyFeed.akhj();
			return new global::com.weldelia.ee.stream.adjunct.CopyAdjunct.CopyFeed((global::net.sf.saxon.expr.instruct.Copy) this.getExpression(), @out, context);
		}
		
		[global::IKVM.Attributes.HideFromJava]
		static CopyAdjunct()
		{
			global::com.weldelia.ee.stream.adjunct.StreamingAdjunct.aknu();
		}

		// Holds per-node state between processLeft and processRight. next may be swapped for a
		// validating outputter in processLeft, and later events then go through it.
		[global::IKVM.Attributes.InnerClass((string)null,
			global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class CopyFeed : global::com.weldelia.ee.stream.feed.ComplexNodeEventFeed
		{
			internal global::net.sf.saxon.expr.XPathContext context;
			/// <summary>
			/// Kind of the last FleetingParentNode seen by processLeft. processRight acts only on 9
			/// (ends a document) or 1 (ends an element).
			/// </summary>
			internal int nodeKind;

			/// <summary>
			/// Set once by the static constructor. When it is false, processLeft checks that a
			/// controller exists before building an element validator.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
			internal static bool assertionsDisabled;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::System.Runtime.CompilerServices.SpecialName]
			public static void akhj()
			{
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 186, 107 })]
			public CopyFeed(global::net.sf.saxon.expr.instruct.Copy copy, global::com.weldelia.ee.stream.feed.ItemFeed output, global::net.sf.saxon.expr.XPathContext xpathContext)
				: base(copy, output, xpathContext)
			{
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 191, 103, 108, 107, 103, 108, 190, 104, 103, 
				104, 109, 108, 105, 45, 135, 173, 108, 165, 104, 
				119, 97, 209, 107, 104, 118, 109, 142, 111, 37, 
				135, 191, 2, 2, 98, 168, 109, 179, 107, 39, 
				223, 1, 143, 194, 112, 100, 253, 69, 226, 61, 
				98, 109, 232, 69
			})]
			protected internal override void processLeft(global::net.sf.saxon.expr.XPathContext xpathContext)
			{
				// Only a FleetingParentNode context item is handled. Any other item leaves both
				// the output and nodeKind untouched.
				global::net.sf.saxon.om.Item item = xpathContext.getContextItem();
				global::net.sf.saxon.expr.instruct.Copy copy = (global::net.sf.saxon.expr.instruct.Copy) this.getExpression();
				if (item is global::com.weldelia.ee.stream.om.FleetingParentNode)
				{
					global::com.weldelia.ee.stream.om.FleetingParentNode fleetingParentNode = 
						(global::com.weldelia.ee.stream.om.FleetingParentNode) item;
					this.nodeKind = fleetingParentNode.getNodeKind();
					switch (this.nodeKind)
					{
						case 1:
						{
							// This one name is used for the validator's top-level element, for
							// startElement and for outputNamespaceNodes.
							global::net.sf.saxon.om.NodeName name = 
								global::net.sf.saxon.om.NameOfNode.makeName((global::net.sf.saxon.om.NodeInfo) fleetingParentNode);
							global::net.sf.saxon.type.SchemaType anyType;
							// Validation action 3 starts the element with type AnyType. Every
							// other action gives Untyped.
							if (copy.getValidationAction() == 3)
							{
								anyType = (global::net.sf.saxon.type.SchemaType) global::net.sf.saxon.type.AnyType.getInstance();
							}
							else
							{
								anyType = (global::net.sf.saxon.type.SchemaType) global::net.sf.saxon.type.Untyped.getInstance();
							}
							// startElement gets option 128 when the Copy does not bequeath
							// namespaces to its children, and 0 when it does.
							int option = !copy.isBequeathNamespacesToChildren() ? 128 : 0;
							// When types are not preserved, next becomes a ComplexContentOutputter
							// over an element validator that writes into the old next. The
							// element's later events are then validated before they reach the
							// output.
							if (!copy.isPreservingTypes())
							{
								global::net.sf.saxon.Controller controller = xpathContext.getController();
								if (!global::com.weldelia.ee.stream.adjunct.CopyAdjunct.CopyFeed.assertionsDisabled && controller == null)
								{
									throw new global::java.lang.AssertionError();
								}

								global::net.sf.saxon.lib.ParseOptions parseOptions = 
									new global::net.sf.saxon.lib.ParseOptions(copy.getValidationOptions());
								// The copied element's name is the top-level element the validator
								// expects.
								parseOptions.setTopLevelElement(name.getStructuredQName());
								try
								{
									global::net.sf.saxon.@event.Receiver elementValidator = 
										xpathContext.getConfiguration().getElementValidator(next, parseOptions, copy.getLocation());
									this.next = new global::net.sf.saxon.@event.ComplexContentOutputter(elementValidator);
								}
								catch (global::net.sf.saxon.type.ValidationException ex)
								{
									// A ValidationException from building the validator is
									// reported through dynamicError instead of escaping directly.
									dynamicError((global::net.sf.saxon.trans.XPathException) ex);
								}
							}
							// The system ID is set only when the receiver has none. It comes from
							// the base URI the Copy computes for this node.
							if (this.next.getSystemId() == null)
							{
								this.next.setSystemId(
									copy.getNewBaseURI(xpathContext, (global::net.sf.saxon.om.NodeInfo) 
															fleetingParentNode));
							}
							this.next.startElement(name, anyType, 
												   copy.getLocation(), option);
							// Namespace nodes are written right after startElement so they attach
							// to the element just opened.
							copy.outputNamespaceNodes(this.next, name, (global::net.sf.saxon.om.NodeInfo) 
																			fleetingParentNode);
							break;
						}
						case 9:
						{
							// A document validator keeps whitespace, because
							// NoElementsSpaceStrippingRule is used. It takes the node's own base
							// URI and writes into the old next.
							if (!copy.isPreservingTypes())
							{
								global::net.sf.saxon.Controller controller = xpathContext.getController();
								global::net.sf.saxon.Configuration configuration = 
									controller.getConfiguration();
								global::net.sf.saxon.lib.ParseOptions parseOptions = 
									new global::net.sf.saxon.lib.ParseOptions(copy.getValidationOptions());
								parseOptions.setSpaceStrippingRule(
									(global::net.sf.saxon.om.SpaceStrippingRule) global::net.sf.saxon.om.NoElementsSpaceStrippingRule.getInstance());
								global::net.sf.saxon.@event.Receiver documentValidator = 
									configuration.getDocumentValidator(next, fleetingParentNode.getBaseURI(), parseOptions, copy.getLocation());
								this.next = new global::net.sf.saxon.@event.ComplexContentOutputter(documentValidator);
							}
							// Opens the document with properties 0. The matching endDocument comes
							// from processRight.
							this.next.startDocument(0);
							break;
						}
						default:
						{
							try
							{
								// Other kinds are copied completely here. The loop runs each
								// returned TailCall until one yields null, so all deferred work
								// ends before processLeft returns, and processRight then has
								// nothing to close.
								global::net.sf.saxon.expr.instruct.TailCall tailCall = 
									copy.processLeavingTail(next, xpathContext, (global::net.sf.saxon.om.NodeInfo) fleetingParentNode);
								while (tailCall != null)
								{
									tailCall = tailCall.processLeavingTail();
								}
							}
							catch (global::net.sf.saxon.trans.XPathException ex)
							{
								// Before rethrowing, the error may be given the Copy's location so
								// it can be traced to the instruction.
								ex.maybeSetLocation(copy.getLocation());
								throw;
							}
							break;
						}
					}
				}
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 
				72, 106, 109, 105, 221, 2, 97, 135
			})]
			protected internal override void processRight(global::net.sf.saxon.expr.XPathContext xpathContext)
			{
				try
				{
					// The kind stored by processLeft picks the closing event; for kinds other than
					// 9 and 1 nothing is emitted.
					if (this.nodeKind == 9)
					{
						this.next.endDocument();
					}
					else if (this.nodeKind == 1)
					{
						this.next.endElement();
					}
				}
				catch (global::net.sf.saxon.trans.XPathException ex)
				{
					// Failures while closing are reported through dynamicError.
					dynamicError(ex);
				}
			}

			[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public override global::net.sf.saxon.@event.Receiver startSelectedParentNode(
				global::com.weldelia.ee.stream.om.FleetingParentNode node, global::net.sf.saxon.s9api.Location location)
			{
				// Always returns null, so this feed supplies no receiver for a selected parent
				// node.
				return (global::net.sf.saxon.@event.Receiver) null;
			}

			[global::IKVM.Attributes.LineNumberTable(38)]
			static CopyFeed()
			{
				// True when the class's desired assertion status is off, which skips the
				// controller check in processLeft.
				global::com.weldelia.ee.stream.adjunct.CopyAdjunct.CopyFeed.assertionsDisabled = !global::ikvm.@internal.ClassLiteral<global::com.weldelia.ee.stream.adjunct.CopyAdjunct>.Value.desiredAssertionStatus();
			}
		}
	}
}
