/*
 * Builds the streaming feed for a CopyOf expression. It creates a CopyOfFeed and copies over the
 * expression's copy-namespaces, copy-accumulators and validation settings. makeItemFeed just calls
 * makeComposingAction, so both entry points return a feed set up the same way.
 */
namespace com.weldelia.ee.stream.adjunct
{
	[global::IKVM.Attributes.Implements(new string[] { "com.weldelia.ee.stream.feed.FeedMaker" })]
	public class CopyOfAdjunct : global::com.weldelia.ee.stream.adjunct.ComposingAdjunct, global::com.weldelia.ee.stream.feed.FeedMaker
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void akhk()
		{
		}
		
		// The cast needs the adjunct's expression to be a CopyOf. The settings are read again from
		// the expression on each call, and each call creates a new feed.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 158, 105, 108, 108, 108, 114
		})]
		public override global::com.weldelia.ee.stream.feed.ItemFeed makeComposingAction(global::com.weldelia.ee.stream.watch.WatchManager watchManager, 
			global::com.weldelia.ee.stream.feed.ItemFeed @out, global::net.sf.saxon.expr.XPathContext context)
		{
			global::com.weldelia.ee.stream.feed.CopyOfFeed copyOfFeed = 
				new global::com.weldelia.ee.stream.feed.CopyOfFeed(watchManager, @out, context);
			global::net.sf.saxon.expr.instruct.CopyOf copyOf = (global::net.sf.saxon.expr.instruct.CopyOf) this.getExpression();
			copyOfFeed.setCopyNamespaces(copyOf.isCopyNamespaces());
			copyOfFeed.setCopyAccumulators(copyOf.isCopyAccumulators());
			// The validation action and schema type are passed together, so the feed receives both
			// from the same CopyOf.
			copyOfFeed.setValidationOptions(copyOf.getValidationAction(), copyOf.getSchemaType());
			return (global::com.weldelia.ee.stream.feed.ItemFeed) copyOfFeed;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(12)]
		public CopyOfAdjunct()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[global::IKVM.Attributes.LineNumberTable(26)]
		public virtual global::com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(global::com.weldelia.ee.stream.watch.WatchManager watchManager, global::com.weldelia.ee.stream.feed.ItemFeed @out, global::net.sf.saxon.expr.XPathContext context)
		{
			// Same result as makeComposingAction, built with the same watch manager, output and
			// context.
			return this.makeComposingAction(watchManager, @out, context);
		}
		
		[global::IKVM.Attributes.HideFromJava]
		static CopyOfAdjunct()
		{
			global::com.weldelia.ee.stream.adjunct.ComposingAdjunct.akgx();
		}
	}
}
