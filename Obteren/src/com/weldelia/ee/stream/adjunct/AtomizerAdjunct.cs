using System;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using Console = System.Console;
namespace com.weldelia.ee.stream.adjunct
{
	/// <summary>Streaming support for the Atomizer, applied to items rather than a sequence.
	/// 	</summary>
    /// <version> 26.3</version>
    public class AtomizerAdjunct : ComposingAdjunct, com.weldelia.ee.stream.feed.FeedMaker
	{
		/// <summary>
		/// In both the composing and the plain feed path, atomization is done by the same
		/// TypedValueFeed, applied to each item passed in.
		/// </summary>
		public override ItemFeed makeComposingAction(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			return new TypedValueFeed(@out, context);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		public virtual ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext
			 context)
		{
			return new TypedValueFeed(@out, context);
		}
	}
}
