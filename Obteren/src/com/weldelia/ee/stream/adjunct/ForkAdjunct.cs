/*
 * Runs a Fork expression's branches against one streamed input. Each branch's output is buffered,
 * and the buffers are replayed downstream in branch order when the feed closes.
 * computeStreamability combines the PostureAndSweep of each branch into one result for the whole
 * fork. getWatchMaker fills actionInversions once, with one slot per operand. ForkFeed.open later
 * reads that array by the same index to add a watch for each consuming branch. So getWatchMaker
 * must have run before a ForkFeed opens, and both loops rely on fork.operands() giving the
 * branches in the same order.
 */
using System;
namespace com.weldelia.ee.stream.adjunct
{
	
	public class ForkAdjunct : com.weldelia.ee.stream.adjunct.StreamingAdjunct
	{
		/// <summary>
		/// Has one slot per Fork operand, in operand order. A slot holds an Inversion only for a
		/// branch whose sweep is Sweep.akfi, and null otherwise. The array itself stays null until
		/// the first getWatchMaker call.
		/// </summary>
		private Inversion[] actionInversions;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void akjs()
		{
		}
		
		/// <summary>
		/// Gives ForkFeed the shared array itself, not a copy, so it sees exactly what
		/// getWatchMaker built.
		/// </summary>
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		[IKVM.Attributes.LineNumberTable(37)]
		internal static Inversion[] getActionInversions(ForkAdjunct adjunct)
		{
			return adjunct.actionInversions;
		}
		
		/// <summary>
		/// ForkWatchMaker.makeWatch calls this. Each call pairs AnchorPattern.getInstance() with a
		/// new ForkFeed bound to this adjunct, the outputter, the context and the watch manager, so
		/// every trigger gets its own branch buffers.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Synthetic)]
		[IKVM.Attributes.LineNumberTable(new byte[]
			{
				48, 103, 53
			})]
		private com.weldelia.ee.stream.watch.Trigger makeForkTrigger(com.weldelia.ee.stream.watch.WatchManager watchManager, com.weldelia.ee.stream.feed.ItemFeed outputter, net.sf.saxon.expr.XPathContext outerContext)
		{
			return new com.weldelia.ee.stream.watch.Trigger(net.sf.saxon.pattern.AnchorPattern.getInstance(), new com.weldelia.ee.stream.adjunct.ForkAdjunct.ForkFeed(this, getExpression(), outputter, outerContext, watchManager), outerContext);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(37)]
		public ForkAdjunct()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Signature("(Lcom/weldelia/ee/trans/ContextItemStaticInfoEE;Ljava/util/List<Ljava/lang/String;>;" + 
")Lcom/weldelia/ee/stream/PostureAndSweep;")]
		[IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 191, 108, 104, 134, 98, 127, 4, 
				111, 124, 166, 124, 99, 108, 166, 133, 
				110, 134, 101, 99, 130
			})]
		public override PostureAndSweep computeStreamability(com.weldelia.ee.trans.ContextItemStaticInfoEE contextInfo, global::java.util.List reasons)
		{
            // An empty fork returns PostureAndSweep.akeq straight away. Otherwise each branch is
            // judged by Streamability.getStreamability. Posture akem or sweep akfj makes the whole
            // fork akep at once. A branch with posture akei is passed over, whatever its sweep.
            // Sweep akfh with any other posture gives akep. Any remaining branch counts as
            // returning streamed nodes. The first such branch is kept in weakest; a second one
            // adds a reason and gives akep. Example: branches (akei, akfh) and (X, akfi), where X
            // is neither akei nor akem, return the second branch's value.
            net.sf.saxon.expr.instruct.Fork vec = (net.sf.saxon.expr.instruct.Fork)getExpression();
			if (vec.getSize() == 0)
			{
				return com.weldelia.ee.stream.PostureAndSweep.akeq;
			}
			else
			{
				com.weldelia.ee.stream.PostureAndSweep weakest = null;
				global::java.util.Iterator iter2 = vec.operands().iterator();
				while (iter2.hasNext())
				{
					net.sf.saxon.expr.Operand operand = (net.sf.saxon.expr.Operand) iter2.next();
					com.weldelia.ee.stream.PostureAndSweep action = com.weldelia.ee.stream.Streamability.getStreamability(operand.getChildExpression(), contextInfo, reasons);
					if (action.getPosture() == com.weldelia.ee.stream.Posture.akem || action.getSweep() == com.weldelia.ee.stream.Sweep.akfj)
					{
						return com.weldelia.ee.stream.PostureAndSweep.akep;
					}
					else if (action.getPosture() == com.weldelia.ee.stream.Posture.akei || action.getSweep() == com.weldelia.ee.stream.Sweep.akfh)
					{
						if (action.getPosture() != com.weldelia.ee.stream.Posture.akei)
						{
							return com.weldelia.ee.stream.PostureAndSweep.akep;
						}
					}
					else
					{
						if (weakest != null)
						{
							// reasons may be null, in which case the explanation is simply not
							// recorded and akep is still returned.
							if (reasons != null)
							{
								reasons.add("At most one branch of the xsl:fork may return streamed nodes");
							}
							return com.weldelia.ee.stream.PostureAndSweep.akep;
						}
						weakest = action;
					}
				}
				// If no branch was kept as weakest, every branch was skipped as akei. The fork
				// then reports (akei, akfi).
				if (weakest != null)
				{
					return weakest;
				}
				com.weldelia.ee.stream.PostureAndSweep.akes();
				return new com.weldelia.ee.stream.PostureAndSweep(com.weldelia.ee.stream.Posture.akei, com.weldelia.ee.stream.Sweep.akfi);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 122, 162, 108, 107, 113, 98, 127, 
				2, 115, 151, 137, 100, 162
			})]
		public override com.weldelia.ee.stream.watch.WatchMaker getWatchMaker(bool forGrouping)
		{
			// The flag is held as 0 or 1 and turned back into a bool when passed to
			// Inversion.invertExpression.
			int forGrp = forGrouping?1:0;
            net.sf.saxon.expr.instruct.Fork fork = (net.sf.saxon.expr.instruct.Fork)getExpression();
			// Inversions are built only on the first call and cached in the field; later calls
			// reuse the array as built.
			if (actionInversions == null)
			{
				actionInversions = new Inversion[fork.getSize()];
				int i = 0;
				global::java.util.Iterator iter3 = fork.operands().iterator();
				while (iter3.hasNext())
				{
					net.sf.saxon.expr.Operand operand = (net.sf.saxon.expr.Operand) iter3.next();
					// Only branches whose sweep is akfi are inverted. The others get a null slot
					// so that the index i still matches the operand position that ForkFeed.open
					// uses.
					if (com.weldelia.ee.stream.Streamability.getSweep(operand.getChildExpression()) == com.weldelia.ee.stream.Sweep.akfi)
					{
						actionInversions[i] = global::com.weldelia.ee.stream.Inversion.invertExpression(operand.getChildExpression(), forGrp != 0);
					}
					else
					{
						actionInversions[i] = null;
					}
					i++;
				}
			}
			// Every call returns a new ForkWatchMaker around this adjunct, including calls that
			// reused the cached inversions.
			return new ForkWatchMaker(this);
		}
		
		[IKVM.Attributes.HideFromJava]
		static ForkAdjunct()
		{
			StreamingAdjunct.aknu();
		}
		
		
		/// <summary>
		/// Spreads one streamed input over all the fork's branches, collecting each branch's output
		/// in its own buffer. Nothing goes downstream until close.
		/// </summary>
		[IKVM.Attributes.InnerClass(null, IKVM.Attributes.Modifiers.Private)]
		internal class ForkFeed : com.weldelia.ee.stream.feed.ItemFeed
		{
			/// <summary>
			/// Used in open both to add each branch's watch and to build the CopyOfFeed for
			/// branches that need one.
			/// </summary>
			internal com.weldelia.ee.stream.watch.WatchManager watchManager;
			
			/// <summary>
			/// Holds one buffer per operand, in operand order. open fills it; close replays it and
			/// then sets it back to null.
			/// </summary>
			internal FeedToEventBuffer[] writers;
			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
			internal ForkAdjunct outerAdjunct;
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.LineNumberTable(new byte[]
				{
					58, 103, 108, 104
				})]
			public ForkFeed(ForkAdjunct adjunct, net.sf.saxon.expr.Expression vec, com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext innerContext, com.weldelia.ee.stream.watch.WatchManager watchManager):base(vec, @out, innerContext)
			{
				outerAdjunct = adjunct;
				this.watchManager = watchManager;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
			[IKVM.Attributes.LineNumberTable(new byte[]
				{
					72, 103, 108, 113, 98, 159, 4, 116, 
					109, 106, 117, 111, 146, 154, 127, 13, 
					98, 147, 100, 101
				})]
			public override void open(com.weldelia.ee.stream.watch.Terminator terminationWatch)
			{
				// The base feed is opened first, so getNextOutputter, getContext and the pipeline
				// configuration are available to the buffers created below.
				base.open(terminationWatch);
				net.sf.saxon.expr.instruct.Fork fork = (net.sf.saxon.expr.instruct.Fork)getExpression();
				writers = new FeedToEventBuffer[fork.getSize()];
				int i = 0;
				global::java.util.Iterator iter4 = fork.operands().iterator();
				while (iter4.hasNext())
				{
					net.sf.saxon.expr.Operand operand = (net.sf.saxon.expr.Operand) iter4.next();
					// Each buffer targets the next outputter but only records events; replay to
					// that outputter happens in close.
					FeedToEventBuffer tempOutput = new FeedToEventBuffer(getNextOutputter(), this, getContext());
					tempOutput.setPipelineConfiguration(getPipelineConfiguration());
					writers[i] = tempOutput;
					// A consuming branch is not run here. Its output passes through a
					// DecomposingFeed, wrapped in a CopyOfFeed when the posture is not akei, and
					// it is driven by the inversion's watch at the same index.
					if (com.weldelia.ee.stream.Streamability.getSweep(operand.getChildExpression()) == com.weldelia.ee.stream.Sweep.akfi)
					{
						com.weldelia.ee.stream.feed.ItemFeed outputter = new com.weldelia.ee.stream.feed.DecomposingFeed(tempOutput, getContext());
						if (com.weldelia.ee.stream.Streamability.getPosture(operand.getChildExpression()) != com.weldelia.ee.stream.Posture.akei)
						{
							outputter = new com.weldelia.ee.stream.feed.CopyOfFeed(watchManager, (com.weldelia.ee.stream.feed.DecomposingFeed) outputter, getContext());
						}
						// The slot read here is the one getWatchMaker filled under the same akfi
						// sweep test, so it is non-null when both loops agree on operand order.
						watchManager.addWatch(com.weldelia.ee.stream.adjunct.ForkAdjunct.getActionInversions(outerAdjunct)[i].getWatch(watchManager, outputter, getContext()), true);
					}
					else
					{
						// A branch that does not consume the stream is evaluated at once, straight
						// into its buffer, during open.
						operand.getChildExpression().process(tempOutput, getContext());
					}
					i++;
				}
			}
			
			[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
			public override net.sf.saxon.@event.Receiver startSelectedParentNode(com.weldelia.ee.stream.om.FleetingParentNode hook, net.sf.saxon.s9api.Location loc)
			{
				// Returns null, so no receiver is offered for a selected parent node; branch input
				// comes through the watches added in open.
				return null;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
			[IKVM.Attributes.LineNumberTable(170)]
			public override void append(net.sf.saxon.om.Item item)
			{
				// Items are never meant to be appended to this feed directly, so any call throws.
				throw new global::java.lang.UnsupportedOperationException();
			}
			
			[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
			public override void endSelectedParentNode(net.sf.saxon.s9api.Location loc)
			{
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
			[IKVM.Attributes.LineNumberTable(new byte[]
				{
					160, 79, 104, 103, 117, 40, 166, 134, 
					103
				})]
			public override void close()
			{
				// Unless the feed has failed, whole buffers are replayed in operand order. For
				// branches A and B, all of A's output comes before any of B's, whatever order the
				// events arrived in, and the outputter is then closed.
				if (!hasFailed())
				{
					net.sf.saxon.@event.Outputter outputter = getNextOutputter();
					FeedToEventBuffer[] buffers = writers;
                    foreach (object w in buffers)
					{
                        ((FeedToEventBuffer)w).replay(outputter);
					}
					outputter.close();
				}
				// The buffers are dropped on both the success and the failure path, so a later
				// close finds no buffers to replay.
				writers = null;
			}
		}
		
		/// <summary>
		/// A WatchMaker that hands every makeWatch call to the adjunct's makeForkTrigger, producing
		/// a new trigger and ForkFeed each time.
		/// </summary>
		private sealed class ForkWatchMaker:global::com.weldelia.ee.stream.watch.WatchMaker
		{
			private readonly ForkAdjunct adjunct;
			
			internal ForkWatchMaker(ForkAdjunct adjunct)
			{
				this.adjunct = adjunct;
			}
			
			public com.weldelia.ee.stream.watch.Trigger makeWatch(com.weldelia.ee.stream.watch.WatchManager watchManager, com.weldelia.ee.stream.feed.ItemFeed outputter, net.sf.saxon.expr.XPathContext outerContext)
			{
				return this.adjunct.makeForkTrigger(watchManager, outputter, outerContext);
			}
		}
	}
}
