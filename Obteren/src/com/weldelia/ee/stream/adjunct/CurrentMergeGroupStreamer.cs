/*
 * Buffers a whole group of items and hands it on only at the end, when the expression's posture is
 * akei; otherwise items pass straight to the downstream feed. makeTransmissionFlow wraps the feed
 * chosen by makeItemFeed in a Trigger anchored on AnchorPattern, the same kind of pattern that
 * toStreamingPattern returns. GroupingFeed's item list is its only mutable state: open creates it,
 * append grows it, and close replays it downstream and then closes the next outputter. Calls
 * therefore have to come in the order open, any number of appends, then close.
 */
namespace com.weldelia.ee.stream.adjunct
{
	public class CurrentMergeGroupStreamer : global::com.weldelia.ee.stream.adjunct.TransmissionAdjunct
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void akho()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 3, 114, 139 })]
		public override global::com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(global::com.weldelia.ee.stream.watch.WatchManager watchManager, 
			global::com.weldelia.ee.stream.feed.ItemFeed @out, global::net.sf.saxon.expr.XPathContext context)
		{
			// The posture test decides whether buffering happens at all: for akei the items are
			// collected by a GroupingFeed, and for any other posture the given output is returned
			// as is, so items reach it one by one as they arrive.
			if (global::com.weldelia.ee.stream.Streamability.getPosture(this.getExpression()) == global::com.weldelia.ee.stream.Posture.akei)
			{
				return (global::com.weldelia.ee.stream.feed.ItemFeed) 
					new global::com.weldelia.ee.stream.adjunct.CurrentMergeGroupStreamer.GroupingFeed(this, @out, context);
			}
			return @out;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(25)]
		public CurrentMergeGroupStreamer()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/weldelia/ee/trans/ContextItemStaticInfoEE;Ljava/util/List<Ljava/lang/String;>;)Lcom" +
			"/weldelia/ee/stream/PostureAndSweep;")]
		[global::IKVM.Attributes.LineNumberTable(29)]
		public override global::com.weldelia.ee.stream.PostureAndSweep computeStreamability(
			global::com.weldelia.ee.trans.ContextItemStaticInfoEE contextInfo, global::java.util.List reasons)
		{
			// Always reports akeq, whatever the context.
			return global::com.weldelia.ee.stream.PostureAndSweep.akeq;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(43)]
		public override global::net.sf.saxon.pattern.Pattern toStreamingPattern(global::net.sf.saxon.Configuration config)
		{
			// Obtained through AnchorPattern.getInstance, just as makeTransmissionFlow obtains the
			// pattern for its trigger, so the reported pattern and the trigger's pattern match.
			return (global::net.sf.saxon.pattern.Pattern) global::net.sf.saxon.pattern.AnchorPattern.getInstance();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 190, 102 })]
		public override global::com.weldelia.ee.stream.watch.Trigger makeTransmissionFlow(global::com.weldelia.ee.stream.watch.WatchManager watchManager, 
			global::net.sf.saxon.expr.Expression exp, global::com.weldelia.ee.stream.feed.ItemFeed @out, global::net.sf.saxon.expr.XPathContext context)
		{
			// Building the flow goes through makeItemFeed, so the posture check there also decides
			// whether this trigger's items are buffered or passed straight through.
			global::net.sf.saxon.pattern.AnchorPattern anchorPattern = 
				global::net.sf.saxon.pattern.AnchorPattern.getInstance();
			// The trigger is anchored on AnchorPattern and feeds into the feed chosen by
			// makeItemFeed.
			return new global::com.weldelia.ee.stream.watch.Trigger((global::net.sf.saxon.pattern.Pattern) anchorPattern, 
																	this.makeItemFeed(watchManager, @out, context), context);
		}
		
		[global::IKVM.Attributes.HideFromJava]
		static CurrentMergeGroupStreamer()
		{
			global::com.weldelia.ee.stream.adjunct.TransmissionAdjunct.akok();
		}
		
		[global::IKVM.Attributes.InnerClass((string)null, global::IKVM.Attributes.Modifiers.Private)]
		internal class GroupingFeed : global::com.weldelia.ee.stream.feed.ItemFeed
		{
			/// <summary>
			/// Holds the received items in arrival order until close replays them; it stays null
			/// until open runs, and each call to open starts a fresh empty list.
			/// </summary>
			[global::IKVM.Attributes.Signature("Ljava/util/List<Lnet/sf/saxon/om/Item;>;")]
			private global::java.util.List group;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal global::com.weldelia.ee.stream.adjunct.CurrentMergeGroupStreamer outer;

			/// <summary>
			/// The downstream feed and the context go to the base feed; close later reaches the
			/// downstream side through getResult and getNextOutputter.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 14, 103, 106 })]
			public GroupingFeed(global::com.weldelia.ee.stream.adjunct.CurrentMergeGroupStreamer streamer, global::com.weldelia.ee.stream.feed.ItemFeed output, global::net.sf.saxon.expr.XPathContext context)
				: base(output, context)
			{
				// Records the streamer that created this feed.
				this.outer = streamer;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 27, 107 })]
			public override void open(global::com.weldelia.ee.stream.watch.Terminator terminator)
			{
				// The list is created in open, so append or close called before open finds no
				// list.
				this.group = new global::java.util.ArrayList();
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 37, 109 })]
			public override void append(global::net.sf.saxon.om.Item item)
			{
				// Nothing is forwarded here, so the downstream feed sees no items until close
				// runs; the items only accumulate in the list.
				this.group.add((object) item);
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 48, 113, 124, 109 })]
			public override void close()
			{
				// Opens the next feed with this feed's terminator before passing on the buffered
				// items.
				this.getResult().open(this.getTerminator());
				// Forwards every buffered item in order; an empty group produces an empty result.
				for (int i = 0; i < this.group.size(); i++)
				{
					// Items go out in the same order they were appended: appends of a, b and then
					// c reach the next outputter as a, b, c, all after the downstream open.
					this.getNextOutputter().append((global::net.sf.saxon.om.Item) this.group.get(i));
				}
				// The next outputter is closed only after every buffered item has been sent, so
				// the downstream feed receives the whole group before it is closed.
				this.getNextOutputter().close();
			}
		}
	}
}
