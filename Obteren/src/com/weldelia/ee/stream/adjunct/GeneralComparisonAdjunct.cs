/*
 * Provides streaming for a general comparison expression. getFeedMaker wraps this adjunct and the
 * argument number in a ComparisonFeedMaker. Each makeItemFeed call on that maker builds a
 * GeneralComparisonFeed over the adjunct's expression, passing the number on as its controlling
 * input together with the downstream feed and the context. The number is forwarded unchanged.
 */
using System;
namespace com.weldelia.ee.stream.adjunct
{
	
	public class GeneralComparisonAdjunct : com.weldelia.ee.stream.adjunct.StreamingAdjunct
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void akjw()
		{
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(14)]
		public GeneralComparisonAdjunct()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(17)]
		public override com.weldelia.ee.stream.feed.FeedMaker getFeedMaker(int arg)
		{
			// Every arg value, 0 included, gets a new ComparisonFeedMaker; nothing is handed to
			// getDefaultFeedMaker.
			return new GeneralComparisonAdjunct.ComparisonFeedMaker(this, arg);
		}
		[IKVM.Attributes.HideFromJava]
		static GeneralComparisonAdjunct()
		{
			StreamingAdjunct.aknu();
		}
		
		[IKVM.Attributes.EnclosingMethod(null, "getFeedMaker", "(I)Lcom.weldelia.ee.stream.feed.FeedMaker;")]
		internal class ComparisonFeedMaker : global::java.lang.Object, global::com.weldelia.ee.stream.feed.FeedMaker
		{
			/// <summary>
			/// Holds the arg given to getFeedMaker; GeneralComparisonFeed receives it as the
			/// controlling input.
			/// </summary>
			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
			internal int controllingInput;
			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
			internal GeneralComparisonAdjunct adjunct;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.LineNumberTable(17)]
			internal ComparisonFeedMaker(GeneralComparisonAdjunct adjunct, int controllingInput)
			{
				this.adjunct = adjunct;
				this.controllingInput = controllingInput;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
			[IKVM.Attributes.LineNumberTable(19)]
			public virtual com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(com.weldelia.ee.stream.watch.WatchManager watchManager, com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext context)
			{
				// watchManager is not used here. Each call creates a new feed, reading the
				// expression from the adjunct at that moment.
				return new com.weldelia.ee.stream.feed.GeneralComparisonFeed(adjunct.getExpression(), controllingInput, @out, context);
			}
		}
	}
}
