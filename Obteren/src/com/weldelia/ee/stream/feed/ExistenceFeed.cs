/*
 * Calls an abstract action whenever the stream produces something at the top level, meaning while
 * the nesting depth is zero. Starts of documents and elements, namespaces, text, comments,
 * attributes and appended items all count. Starts raise the depth after the check and ends lower
 * it, so events inside an open node never trigger the action. For example, element a holding text
 * and element b: starting a at depth 0 calls action and sets depth 1. The text and the start of b
 * find depth 1 and 2, so nothing fires. After both ends the depth is 0 again, and a following
 * top-level comment calls action again. Subclasses supply action and close.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.sf.saxon.expr;
using net.sf.saxon.type;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;

namespace com.weldelia.ee.stream.feed;

public abstract class ExistenceFeed : ItemFeed
{
	/// <summary>
	/// Count of documents and elements started but not yet ended.
	/// </summary>
	private int level;

	/// <summary>
	/// Runs once for each top-level event, so it can run several times in one stream.
	/// </summary>
	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	public abstract void action();

	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	public abstract override void close();

	[LineNumberTable(new byte[]
	{
		159, 167, 235, 61, 199
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal ExistenceFeed(Expression exp, ItemFeed result, XPathContext context)
		: base(exp, result, context)
	{
		level = 0;
	}

	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	[LineNumberTable(new byte[]
	{
		159, 175, 104, 134, 110
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void startDocument(int properties)
	{
		if (level == 0)
		{
			// The check comes before the increment, so the node's own start counts as top-level.
			action();
		}
		level++;
	}

	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	[LineNumberTable(new byte[] { 159, 183, 110 })]
	public override void endDocument()
	{
		// Ends never call the action; they only restore the depth.
		level--;
	}

	[LineNumberTable(new byte[]
	{
		159, 188, 104, 134, 110
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	public override void startElement(NodeName elemName, SchemaType typeCode, Location location, int properties)
	{
		if (level == 0)
		{
			action();
		}
		level++;
	}

	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	[LineNumberTable(new byte[]
	{
		3, 104, 134, 110
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
	{
		if (level == 0)
		{
			action();
		}
		level++;
	}

	[LineNumberTable(new byte[] { 11, 104, 136 })]
	[MethodImpl(MethodImplOptions.NoInlining)]
	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	public override void @namespace(string prefix, string namespaceUri, int properties)
	{
		// Namespace, text, comment, attribute and item events leave the depth unchanged because
		// they open no node.
		if (level == 0)
		{
			action();
		}
	}

	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	[LineNumberTable(new byte[] { 18, 110 })]
	public override void endElement()
	{
		level--;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		23, 104, 136
	})]
	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	public override void characters(global::java.lang.CharSequence chars, Location location, int properties)
	{
		if (level == 0)
		{
			action();
		}
	}

	[LineNumberTable(new byte[]
	{
		30, 104, 136
	})]
	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void comment(global::java.lang.CharSequence content, Location location, int properties)
	{
		if (level == 0)
		{
			action();
		}
	}

	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		37, 104, 136
	})]
	public override void attribute(NodeName attName, SimpleType typeCode, global::java.lang.CharSequence value, Location location, int properties)
	{
		if (level == 0)
		{
			action();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		43, 104, 136
	})]
	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	public override void append(global::net.sf.saxon.om.Item item)
	{
		if (level == 0)
		{
			action();
		}
	}
}
