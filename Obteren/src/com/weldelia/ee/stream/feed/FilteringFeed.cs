/*
 * Passes a stream through a Filter that rules on each item and each selected parent node, from the
 * node or item and its 1-based position. A ruling of 1 passes it on, 0 drops it, and 2 asks to
 * stop. Items and parent nodes share one position counter, which open resets. For parent nodes the
 * ruling is pushed on matchStack, so the end call is forwarded only when the start was. On a
 * ruling of 2 with a terminator present, the next outputter is closed, terminated is set and the
 * terminator is told to stop. After that, every call is ignored and close does not close again.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;

namespace com.weldelia.ee.stream.feed;

public class FilteringFeed : GroundedItemFeed
{
	public class OpaqueFilter : global::java.lang.Object, Filter
	{
		[LineNumberTable((ushort)138)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OpaqueFilter()
		{
		}

		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public virtual int matches(global::net.sf.saxon.om.Item item, int position)
		{
			// Always asks to stop at the first node or item.
			return 2;
		}
	}

	public class TransparentFilter : global::java.lang.Object, Filter
	{
		[LineNumberTable((ushort)119)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TransparentFilter()
		{
		}

		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public virtual int matches(global::net.sf.saxon.om.Item item, int position)
		{
			// Always passes every node and item through.
			return 1;
		}
	}

	public interface Filter
	{
		[HideFromJava]
		public static class __Fields
		{
			/// <summary>
			/// Any value other than 1 or 2 is treated like this one: the node or item is dropped
			/// and filtering goes on.
			/// </summary>
			public const int SKIP = 0;

			public const int MATCHES = 1;

			public const int DONE = 2;
		}

		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		int matches(global::net.sf.saxon.om.Item i1, int i2);
	}

	private Filter filter;

	/// <summary>
	/// Pre-incremented before each ruling, so the first node or item after open is ruled on at
	/// position 1.
	/// </summary>
	private int position;

	[Signature("Ljava/util/Stack<Ljava/lang/Boolean;>;")]
	private global::java.util.Stack matchStack;

	private bool terminated;

	[LineNumberTable(new byte[]
	{
		159, 178, 234, 52, 235, 77, 103
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public FilteringFeed(ItemFeed nextFeed, XPathContext context, Filter filter)
		: base(nextFeed, context)
	{
		matchStack = new global::java.util.Stack();
		this.filter = filter;
	}

	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	[LineNumberTable(new byte[]
	{
		159, 183, 108, 103, 103
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void open(global::com.weldelia.ee.stream.watch.Terminator terminator)
	{
		// The downstream feed is opened before the counter and flag are reset.
		getResult().open(terminator);
		position = 0;
		terminated = false;
	}

	[LineNumberTable(new byte[]
	{
		159, 189, 107, 127, 1, 149, 100, 144, 108, 107,
		103, 171
	})]
	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override global::net.sf.saxon.@event.Receiver startSelectedParentNode(global::com.weldelia.ee.stream.om.FleetingParentNode node, Location locationId)
	{
		if (!terminated)
		{
			int result = filter.matches(node, ++position);
			// Pushed for every ruling, including skip and stop, so each start still has an entry
			// for its end call to pop.
			matchStack.push(global::java.lang.Boolean.valueOf(result == 1));
			if (result == 1)
			{
				// Matched parent nodes go to getResult, while matched items in append go to
				// getNextOutputter.
				return getResult().startSelectedParentNode(node, locationId);
			}
			// Without a terminator, a ruling of 2 acts like a skip and later nodes and items are
			// still ruled on.
			if (result == 2 && getTerminator() != null)
			{
				// Downstream is closed before the terminator is triggered, and terminated keeps
				// close from closing it a second time.
				getNextOutputter().close();
				terminated = true;
				getTerminator().terminate();
			}
		}
		return null;
	}

	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	[LineNumberTable(new byte[] { 14, 104, 150, 99, 174 })]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void endSelectedParentNode(Location locationId)
	{
		if (!terminated)
		{
			bool matched = ((global::java.lang.Boolean)matchStack.pop()).booleanValue();
			if (matched)
			{
				getResult().endSelectedParentNode(locationId);
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		24, 150, 127, 1, 100, 110, 108, 107, 103, 221,
		2, 98, 168
	})]
	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	public override void append(global::net.sf.saxon.om.Item item)
	{
		// After termination or an earlier failure, items are dropped without asking the filter.
		if (terminated || hasFailed())
		{
			return;
		}
		try
		{
			int result = filter.matches(item, ++position);
			if (result == 1)
			{
				getNextOutputter().append(item);
			}
			else if (result == 2 && getTerminator() != null)
			{
				getNextOutputter().close();
				terminated = true;
				getTerminator().terminate();
			}
		}
		catch (XPathException e)
		{
			// Filter or downstream errors are reported through dynamicError, and hasFailed then
			// holds back later items and the final close.
			dynamicError(e);
		}
	}

	[LineNumberTable(new byte[] { 41, 112, 141 })]
	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void close()
	{
		if (!terminated && !hasFailed())
		{
			getNextOutputter().close();
		}
	}
}
