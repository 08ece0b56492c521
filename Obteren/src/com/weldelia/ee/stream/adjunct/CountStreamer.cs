/*
 * Counts items and writes the count as one integer when the feed is closed. makeItemFeed wraps the
 * expression in a CountingFeed, an ExistenceFeed whose action increments a long counter. close
 * appends the total to the next outputter as an Int64Value, resets the counter, then closes that
 * outputter. For example, three calls to action followed by close append the integer 3, and a
 * close with no earlier action appends 0.
 */
namespace com.weldelia.ee.stream.adjunct
{
	[global::IKVM.Attributes.Implements(new string[] { "com.weldelia.ee.stream.feed.FeedMaker" })]
	public class CountStreamer : global::com.weldelia.ee.stream.adjunct.InspectionAdjunct, global::com.weldelia.ee.stream.feed.FeedMaker
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void akhl()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(15)]
		public CountStreamer()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[global::IKVM.Attributes.LineNumberTable(18)]
		public virtual global::com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(global::com.weldelia.ee.stream.watch.WatchManager watchManager, global::com.weldelia.ee.stream.feed.ItemFeed @out, global::net.sf.saxon.expr.XPathContext context)
		{
			// Passes this streamer so the feed keeps a link back to it in outer.
			return (global::com.weldelia.ee.stream.feed.ItemFeed) new global::com.weldelia.ee.stream.adjunct.CountStreamer.CountingFeed(this, this.getExpression(), @out, context);
		}
		
		[global::IKVM.Attributes.HideFromJava]
		static CountStreamer()
		{
			global::com.weldelia.ee.stream.adjunct.InspectionAdjunct.akkb();
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethod((string)null, "makeItemFeed", "(Lcom.weldelia.ee.stream.watch.WatchManager;Lcom.weldelia.ee.stream.feed.ItemFeed;Lnet.sf.saxon.expr.XPathContext;)Lcom.weldelia.ee.stream.feed.ItemFeed;")]
		internal class CountingFeed : global::com.weldelia.ee.stream.feed.ExistenceFeed
		{
			/// <summary>
			/// A long, so counts well past the int range still fit.
			/// </summary>
			internal long count;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal global::com.weldelia.ee.stream.adjunct.CountStreamer outer;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 160, 147 })]
			internal CountingFeed(global::com.weldelia.ee.stream.adjunct.CountStreamer streamer, global::net.sf.saxon.expr.Expression expression, global::com.weldelia.ee.stream.feed.ItemFeed output, global::net.sf.saxon.expr.XPathContext context)
				: base(expression, output, context)
			{
				// Stores the creating streamer; count starts at zero.
				this.outer = streamer;
				this.count = 0L;
			}
			
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 165, 111 })]
			public override void action()
			{
				// Each call adds one; nothing is written until close.
				this.count++;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 169, 118, 104, 109 })]
			public override void close()
			{
				// The total is appended before the next outputter is closed. The other order would
				// write to an outputter that is already closed.
				this.getNextOutputter().append((global::net.sf.saxon.om.Item) 
											   global::net.sf.saxon.value.Int64Value.makeIntegerValue(this.count));
				// Reset after appending, so a later close without new actions would append 0.
				this.count = 0L;
				this.getNextOutputter().close();
			}
		}
	}
}
