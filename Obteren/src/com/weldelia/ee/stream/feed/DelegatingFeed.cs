/*
 * Base for feeds whose next outputter is a ProxyOutputter wrapping the real downstream feed. Items
 * are appended to the proxy, while getResult reaches through the proxy and returns the feed it
 * wraps.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.om;

namespace com.weldelia.ee.stream.feed;

public abstract class DelegatingFeed : ItemFeed
{
	[LineNumberTable(new byte[]
	{
		159, 159, 107
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public DelegatingFeed(global::net.sf.saxon.@event.ProxyOutputter proxy, XPathContext context)
		: base(proxy, context, true)
	{
	}

	[LineNumberTable(new byte[] { 159, 171, 108 })]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override ItemFeed getResult()
	{
		// Both this cast and the one in append hold only while the next outputter is still the
		// ProxyOutputter given to the constructor.
		global::net.sf.saxon.@event.ProxyOutputter proxy = (global::net.sf.saxon.@event.ProxyOutputter)getNextOutputter();
		return (ItemFeed)proxy.getNextOutputter();
	}

	[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
	[LineNumberTable(new byte[]
	{
		159, 177, 108, 105
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void append(global::net.sf.saxon.om.Item item)
	{
		global::net.sf.saxon.@event.ProxyOutputter proxy = (global::net.sf.saxon.@event.ProxyOutputter)getNextOutputter();
		proxy.append(item);
	}
}
