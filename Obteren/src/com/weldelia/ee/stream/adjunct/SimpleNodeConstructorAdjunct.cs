/*
 * Streaming adjunct that serves as its own FeedMaker. For an argument of 0, getFeedMaker returns
 * this object, whose makeItemFeed wraps the output feed in a SimpleNodeConstructorFeed. Any other
 * value goes to getDefaultFeedMaker.
 */
using System.Runtime.CompilerServices;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using com.weldelia.ee.trans;
using IKVM.Attributes;
using IKVM.Runtime;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using Configuration = net.sf.saxon.Configuration;
using com.weldelia.ee.stream.adjunct;

namespace com.weldelia.ee.stream.adjunct
{
	[Implements(new string[]
	{
		"com.weldelia.ee.stream.feed.FeedMaker"
	})]
	public class SimpleNodeConstructorAdjunct : StreamingAdjunct, FeedMaker
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void aknk()
		{
		}

		[Modifiers(Modifiers.Public)]
		[LineNumberTable(13)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SimpleNodeConstructorAdjunct() : base()
		{
		}

		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[LineNumberTable(16)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override FeedMaker getFeedMaker(int arg)
		{
			// Only 0 selects the SimpleNodeConstructorFeed path; every non-zero value, negative
			// ones included, takes the default feed maker.
			return (arg != 0) ? getDefaultFeedMaker(arg) : this;
		}

		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[LineNumberTable(20)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			// A new SimpleNodeConstructorFeed is made on every call, tied to this adjunct's
			// expression and the given context.
			return new SimpleNodeConstructorFeed(getExpression(), @out, context);
		}

		[HideFromJava]
		static SimpleNodeConstructorAdjunct()
		{
			StreamingAdjunct.aknu();
		}
	}
}
