/*
 * Forwards a streamed sequence to the next outputter, replacing each selected parent node with
 * start and end events instead of passing it on as one item. A document node becomes
 * startDocument/endDocument, and any other parent node is treated as an element and becomes
 * startElement/endElement. The end callback receives no node, so the start call records the node
 * kind on a stack and the end call pops it. Start and end calls must therefore nest exactly. Plain
 * items pass through unchanged, and open and close do nothing.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;

namespace com.weldelia.ee.stream.feed;

public class DecomposingFeed : ItemFeed
{
	/// <summary>
	/// One entry per open parent node, true when it is a document node; the top entry always
	/// belongs to the innermost node not yet ended.
	/// </summary>
	[Signature("Ljava/util/Stack<Ljava/lang/Boolean;>;")]
	private global::java.util.Stack nodeKindStack;

	[LineNumberTable(new byte[] { 159, 169, 235, 60, 235, 69 })]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public DecomposingFeed(global::net.sf.saxon.@event.Outputter receiver, XPathContext context)
		: base(receiver, context, true)
	{
		nodeKindStack = new global::java.util.Stack();
	}

	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	public override void open(global::com.weldelia.ee.stream.watch.Terminator terminator)
	{
	}

	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	[LineNumberTable(new byte[]
	{
		7, 106, 114, 99, 142, 103, 185
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override global::net.sf.saxon.@event.Receiver startSelectedParentNode(global::com.weldelia.ee.stream.om.FleetingParentNode node, Location locationId)
	{
		bool isDocument = node is global::com.weldelia.ee.stream.om.FleetingDocumentNode;
		nodeKindStack.push(global::java.lang.Boolean.valueOf(isDocument));
		if (isDocument)
		{
			getNextOutputter().startDocument(0);
		}
		else
		{
			// Every parent node that is not a document node is cast to an element here, so any
			// other node kind fails the cast.
			global::com.weldelia.ee.stream.om.FleetingElementNode element = (global::com.weldelia.ee.stream.om.FleetingElementNode)node;
			getNextOutputter().startElement(NameOfNode.makeName(element), node.getSchemaType(), locationId, 0);
		}
		return null;
	}

	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	[LineNumberTable(new byte[] { 26, 110 })]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void append(global::net.sf.saxon.om.Item item)
	{
		getNextOutputter().append(item);
	}

	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	[LineNumberTable(new byte[]
	{
		39, 118, 99, 141, 141
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void endSelectedParentNode(Location locationId)
	{
		// Pops the entry pushed by the matching startSelectedParentNode; an end with no pending
		// start makes java.util.Stack throw EmptyStackException.
		bool isDocument = ((global::java.lang.Boolean)nodeKindStack.pop()).booleanValue();
		if (isDocument)
		{
			getNextOutputter().endDocument();
		}
		else
		{
			getNextOutputter().endElement();
		}
	}

	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	public override void close()
	{
	}
}
