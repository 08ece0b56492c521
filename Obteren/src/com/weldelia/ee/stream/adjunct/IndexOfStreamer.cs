/*
 * Streams index-of over argument 0. getFeedMaker returns this adjunct for argument 0 and the
 * default maker for any other. makeItemFeed then creates an IndexOfFeed. On open, the feed chooses
 * a comparer, evaluates the search value once and resets its position. Each appended item raises
 * the position by one, and a match appends that position downstream as an Int64Value.
 */
using System;
namespace com.weldelia.ee.stream.adjunct
{
	
	[IKVM.Attributes.Implements(new string[]{"com.weldelia.ee.stream.feed.FeedMaker"})]
	public class IndexOfStreamer : com.weldelia.ee.stream.adjunct.StreamingAdjunct, com.weldelia.ee.stream.feed.FeedMaker
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void akjz()
		{
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(24)]
		public IndexOfStreamer()
		{
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(27)]
		public override com.weldelia.ee.stream.feed.FeedMaker getFeedMaker(int arg)
		{
			// Only argument 0 is handled by this class's own feed; other arguments go to
			// getDefaultFeedMaker(arg).
			return ((arg != 0) ? ((com.weldelia.ee.stream.feed.FeedMaker) getDefaultFeedMaker(arg)) : ((com.weldelia.ee.stream.feed.FeedMaker) this));
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.LineNumberTable(31)]
		public virtual com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(com.weldelia.ee.stream.watch.WatchManager watchManager, com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext context)
		{
			// watchManager is not used; the feed needs only the expression, the downstream feed
			// and the context.
			return new com.weldelia.ee.stream.adjunct.IndexOfStreamer.IndexOfFeed(getExpression(), @out, context);
		}
		[IKVM.Attributes.HideFromJava]
		static IndexOfStreamer()
		{
			StreamingAdjunct.aknu();
		}
		
		
		[IKVM.Attributes.InnerClass(null, IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static)]
		internal class IndexOfFeed : com.weldelia.ee.stream.feed.ItemFeed
		{
			/// <summary>
			/// Evaluated once in open from argument 1 and compared with every streamed item.
			/// </summary>
			private net.sf.saxon.value.AtomicValue search;
			
			private net.sf.saxon.expr.sort.AtomicComparer comparer;
			
			/// <summary>
			/// Holds the 1-based position of the last item seen. open sets it back to 0.
			/// </summary>
			private int count;
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.LineNumberTable(new byte[]
				{
					159, 183, 107
				})]
			internal IndexOfFeed(net.sf.saxon.expr.Expression vec, com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext innerContext):base(vec, @out, innerContext)
			{
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
			[IKVM.Attributes.LineNumberTable(new byte[]
				{
					159, 187, 103, 108, 103, 104, 156, 111, 
					127, 9, 116, 100, 159, 12, 147, 104, 
					119, 103
				})]
			public override void open(com.weldelia.ee.stream.watch.Terminator terminator)
			{
				base.open(terminator);
				net.sf.saxon.expr.SystemFunctionCall call = (net.sf.saxon.expr.SystemFunctionCall) getExpression();
				net.sf.saxon.functions.SystemFunction sf = call.getTargetFunction();
				// When the target is IndexOf, its own comparer is used. Otherwise the last
				// argument is evaluated as a collation URI and looked up in the configuration.
				if (sf is net.sf.saxon.functions.IndexOf)
				{
					comparer = ((net.sf.saxon.functions.IndexOf) sf).getAtomicComparer(getContext());
				}
				else
				{
					net.sf.saxon.expr.Expression uriExp = call.getArg(call.getArity() - 1);
					global::java.lang.CharSequence collationURI = uriExp.evaluateAsString(getContext());
					string uri = collationURI.toString();
					net.sf.saxon.lib.StringCollator collation = getContext().getConfiguration().getCollation(uri);
					if (collation == null)
					{
						// An unknown collation URI is reported as a dynamic error with code
						// FOCH0002.
						dynamicError(new net.sf.saxon.trans.XPathException("Unknown collation " + uri, "FOCH0002"));
					}
					comparer = new net.sf.saxon.expr.sort.GenericAtomicComparer(collation, getContext());
				}
				net.sf.saxon.expr.Expression searchExp = call.getArg(1);
				// The search value is evaluated once per open and cast to AtomicValue.
				search = (net.sf.saxon.value.AtomicValue) searchExp.evaluateItem(getContext());
				count = 0;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
			[IKVM.Attributes.LineNumberTable(new byte[]
				{
					23, 104, 110, 121, 190
				})]
			public override void append(net.sf.saxon.om.Item item)
			{
				// Once the feed has failed, items are ignored and the position is no longer
				// counted.
				if (!hasFailed())
				{
					// The position is raised before the comparison, so positions are 1-based.
					// Example: searching a in (a, b, a) appends 1 and then 3.
					count++;
					if (comparer.comparesEqual((net.sf.saxon.value.AtomicValue) item, search))
					{
						net.sf.saxon.@event.Outputter outputter = getNextOutputter();
						net.sf.saxon.value.Int64Value.aqod();
                        outputter.append(new net.sf.saxon.value.Int64Value(count));
					}
				}
			}
		}
	}
}
