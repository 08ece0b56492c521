/*
 * Streams a call to a user function by feeding each arriving item or node into the function's
 * inversion, which runs as an inner watch. computeStreamability judges the first argument and the
 * further arguments separately, then combines them. getWatchMaker and makeItemFeed both yield a
 * ShallowDescentFunctionCallAction; the watch maker also wraps it in a Trigger on a pattern built
 * from the first argument. The action needs its WatchManager and an open call before any input
 * arrives. After that, start lazily creates the inner watch, each input is bound to local variable
 * 0 and passed on, and close ends the inner watch before the base feed.
 */
using System;
using System.Runtime.CompilerServices;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.om;
using com.weldelia.ee.stream.watch;
using com.weldelia.ee.trans;
using IKVM.Attributes;
using IKVM.Runtime;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.s9api;
using net.sf.saxon.type;
using net.sf.saxon.value;
using Configuration = net.sf.saxon.Configuration;
using com.weldelia.ee.stream.adjunct;

namespace com.weldelia.ee.stream.adjunct
{
	public partial class ShallowDescentFunctionCallAdjunct : TransmissionAdjunct
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void aknh()
		{
		}

		[Modifiers(Modifiers.Public)]
		[LineNumberTable(29)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShallowDescentFunctionCallAdjunct() : base()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 98, 104, 166, 108, 231, 70, 191, 3,
			104, 114, 127, 4, 198, 103, 113, 103, 116, 99,
			106, 108, 126, 110, 131, 238, 58, 235, 72, 135,
			105, 111, 109, 118, 118, 117, 112, 234, 59, 235,
			71, 255, 1, 69, 110, 127, 4, 198, 123, 127,
			4, 166, 123, 127, 4, 198, 105, 223, 5, 123,
			37, 106, 103, 213, 123, 37, 106, 103, 213
		})]
		[Signature("(Lcom/weldelia/ee/trans/ContextItemStaticInfoEE;Ljava/util/List<Ljava/lang/String;>;)Lcom/weldelia/ee/stream/PostureAndSweep;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, java.util.List reasons)
		{
			java.util.List collector = reasons;
			// A null reasons list is replaced by a local one, so the add calls below need no null
			// checks; messages added then are not seen by the caller.
			if (collector == null)
			{
				collector = new java.util.ArrayList();
			}
			UserFunctionCall userFunctionCall = (UserFunctionCall)getExpression();
			UserFunction function = userFunctionCall.getFunction();
			Expression arg = userFunctionCall.getArg(0);
			PostureAndSweep streamability = Streamability.getStreamability(arg, contextInfo, collector);
			Posture posture = streamability.getPosture();
			// The first argument must have posture Posture.akek or Posture.akei; any other posture
			// fails at once with PostureAndSweep.akep.
			if ((object)posture != (object)Posture.akek && (object)posture != (object)Posture.akei)
			{
				collector.add("Posture of first argument to a shallow-descent function must be striding or grounded");
				return PostureAndSweep.akep;
			}
			// This stays PostureAndSweep.akeq when there are no further arguments, or when every
			// further argument on its own is exactly akeq.
			PostureAndSweep postureAndSweep = PostureAndSweep.akeq;
			if (userFunctionCall.getOperanda().getNumberOfOperands() > 1)
			{
				RebindingMap rebindingMap = new RebindingMap();
				Expression[] array = new Expression[userFunctionCall.getOperanda().getNumberOfOperands() - 1];
				bool flag = false;
				for (int num = 0; num < array.Length; num++)
				{
					Expression arg2 = userFunctionCall.getArg(num + 1);
					PostureAndSweep postureAndSweep2 = Streamability.getStreamability(arg2, contextInfo, collector);
					// Any further argument that is not exactly akeq sets flag, and only then are
					// the further arguments judged together.
					if (!postureAndSweep2.equals(PostureAndSweep.akeq))
					{
						flag = true;
					}
					array[num] = arg2.copy(rebindingMap);
				}
				if (flag)
				{
					// The copied further arguments are wrapped in one Block so that
					// generalStreamabilityRules can judge them as a group; arrayList holds one
					// Operand per copy.
					Block block = new Block(array);
					java.util.ArrayList arrayList = new java.util.ArrayList(array.Length);
					int i = 0;
					while (i < array.Length)
					{
						// Index i+1 skips the first argument. Example: a call with three arguments
						// gives an array of length 2, and i = 0 pairs getArg(1)'s operand role
						// with getArgumentType(1). Each new role keeps the original properties but
						// takes its usage from the declared parameter type.
						OperandRole operandRole = userFunctionCall.getOperanda().getOperand(i + 1).getOperandRole();
						OperandUsage operandUsage = Operand.typeDeterminedUsage(function.getArgumentType(i + 1).getPrimaryType());
						OperandRole.alvo();
						OperandRole role = new OperandRole(operandRole.getProperties(), operandUsage);
						Operand operand = new Operand(array[i], block, role);
						arrayList.add(operand);
						i++;
					}
					postureAndSweep = Streamability.generalStreamabilityRules(block, arrayList, contextInfo, collector);
				}
			}
			// The further arguments, taken together, must have posture Posture.akei. From here on,
			// the first failing check adds its message and returns akep, so at most one of these
			// messages is added per call.
			if ((object)postureAndSweep.getPosture() != (object)Posture.akei)
			{
				collector.add("Arguments after the first must be grounded");
				return PostureAndSweep.akep;
			}
			// Rejected only when both sides have Sweep.akfi; one side alone may have it.
			if ((object)streamability.getSweep() == (object)Sweep.akfi && (object)postureAndSweep.getSweep() == (object)Sweep.akfi)
			{
				collector.add("More than one argument is consuming");
				return PostureAndSweep.akep;
			}
			// Sweep.akfj on either side is rejected.
			if ((object)streamability.getSweep() == (object)Sweep.akfj || (object)postureAndSweep.getSweep() == (object)Sweep.akfj)
			{
				collector.add("All arguments must be streamable");
				return PostureAndSweep.akep;
			}
			// When the first argument's posture is akei, the result is akei with the wider of the
			// two sweeps, as given by Sweep.wider.
			if ((object)posture == (object)Posture.akei)
			{
				PostureAndSweep.akes();
				return new PostureAndSweep(Posture.akei, Sweep.wider(streamability.getSweep(), postureAndSweep.getSweep()));
			}
			// Past this point the posture can only be akek. If the declared type of parameter 0,
			// narrowed to the union of UType.aqjr and UType.aqjs, equals UType.aqjq, the first
			// argument's sweep is kept.
			if (function.getArgumentType(0).getPrimaryType().getUType()
				.intersection(UType.aqjr.union(UType.aqjs)).equals((object)UType.aqjq))
			{
				PostureAndSweep.akes();
				return new PostureAndSweep(posture, streamability.getSweep());
			}
			// If the declared type fails that test, the same test is tried on the static item type
			// of the actual first argument.
			if (userFunctionCall.getArg(0).getItemType().getUType()
				.intersection(UType.aqjr.union(UType.aqjs)).equals((object)UType.aqjq))
			{
				PostureAndSweep.akes();
				return new PostureAndSweep(posture, streamability.getSweep());
			}
			PostureAndSweep.akes();
			// If neither test matches, the sweep is forced to Sweep.akfi, whatever the first
			// argument's own sweep was.
			return new PostureAndSweep(posture, Sweep.akfi);
		}

		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[LineNumberTable(new byte[]
		{
			72,
			108,
			136,
			142,
			99,
			234,
			73
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override WatchMaker getWatchMaker(bool forGrouping)
		{
			UserFunctionCall userFunctionCall = (UserFunctionCall)getExpression();
			Expression arg = userFunctionCall.getArg(0);
			Configuration configuration = getConfiguration();
			// The pattern comes from the first argument only; if no pattern can be made, null is
			// returned and no watch maker is offered.
			Pattern pattern = StreamingPatternMaker.makeStreamingPattern(arg, configuration, null);
			return (pattern == null) ? null : new ShallowDescentFunctionCallAdjunct.ShallowDescentWatchMaker(this, pattern);
		}

		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[LineNumberTable(new byte[]
		{
			160,
			137,
			110,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext context)
		{
			Expression expression = getExpression();
			ItemFeed outputFeed = @out;
			XPathContext context2 = context;
			// The action itself serves as the item feed. setWatchManager must run before any input
			// reaches it, because start() passes watchManager to the inversion.
			ShallowDescentFunctionCallAction shallowDescentFunctionCallAction = new ShallowDescentFunctionCallAction(expression, outputFeed, context2);
			ShallowDescentFunctionCallAction shallowDescentFunctionCallAction2 = shallowDescentFunctionCallAction;
			shallowDescentFunctionCallAction2.setWatchManager(watchManager);
			return shallowDescentFunctionCallAction2;
		}

		[HideFromJava]
		static ShallowDescentFunctionCallAdjunct()
		{
			TransmissionAdjunct.akok();
		}

		/// <summary>
		/// Holds the adjunct and the first-argument pattern. Each makeWatch call builds a new
		/// action and wraps it in a Trigger, so watches do not share action state.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		[EnclosingMethod(null, "getWatchMaker", "(Z)Lcom.weldelia.ee.stream.watch.WatchMaker;")]
		internal class ShallowDescentWatchMaker : Object, WatchMaker
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal Pattern pattern;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ShallowDescentFunctionCallAdjunct adjunct;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[Signature("(Lcom/weldelia/ee/stream/adjunct/ShallowDescentFunctionCallAdjunct;Lnet/sf/saxon/pattern/Pattern;)V")]
			[LineNumberTable(128)]
			internal ShallowDescentWatchMaker(ShallowDescentFunctionCallAdjunct adjunct, Pattern pattern)
			{
				this.adjunct = adjunct;
				this.pattern = pattern;
			}

			[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
			[LineNumberTable(new byte[]
			{
				81,
				115,
				103
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Trigger makeWatch(WatchManager watchManager, ItemFeed @out, XPathContext context)
			{
				Expression expression = adjunct.getExpression();
				ShallowDescentFunctionCallAction shallowDescentFunctionCallAction = new ShallowDescentFunctionCallAction(expression, @out, context);
				shallowDescentFunctionCallAction.setWatchManager(watchManager);
				return new Trigger(pattern, shallowDescentFunctionCallAction, context);
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal partial class ShallowDescentFunctionCallAction : ItemFeed
		{
			/// <summary>
			/// Context for the target function, made in open; its local variable 0 is rebound to
			/// each incoming item or node.
			/// </summary>
			private XPathContextMajor localContext;

			private WatchManager watchManager;

			/// <summary>
			/// Created from the target function's inversion on the first start() call after open.
			/// </summary>
			private Watch innerWatch;

			/// <summary>
			/// Reset by open, so each opening gets a new inner watch on its first start().
			/// </summary>
			private bool started;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				99,
				107
			})]
			public ShallowDescentFunctionCallAction(Expression expression, ItemFeed outputFeed, XPathContext context) : base(expression, outputFeed, context)
			{
			}

			public virtual void setWatchManager(WatchManager manager)
			{
				watchManager = manager;
			}

			[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
			[LineNumberTable(new byte[]
			{
				160,
				86,
				104,
				103,
				108,
				126,
				146
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void start()
			{
				if (!started)
				{
					started = true;
					ComponentInversion inversion = targetFunction.getInversion();
					// The inner watch writes to this feed's result and evaluates in localContext,
					// so open must have run first.
					innerWatch = inversion.getWatch(watchManager, getResult(), localContext);
					Terminator cont = new Terminator();
					// The inner watch is opened with its own new Terminator, not the one given to
					// this feed's open.
					innerWatch.open(cont);
				}
			}

			[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
			[LineNumberTable(new byte[]
			{
				103,
				103,
				108,
				109,
				113,
				107,
				113,
				140,
				110,
				119,
				135
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void open(Terminator cont)
			{
				base.open(cont);
				UserFunctionCall userFunctionCall = (UserFunctionCall)getExpression();
				Component targetComponent = userFunctionCall.getTargetComponent(getContext());
				// The target's actor must be a StreamableUserFunction. Its inversion is made here,
				// before start() asks for it.
				targetFunction = (StreamableUserFunction)(object)targetComponent.getActor();
				targetFunction.makeInversion();
				localContext = getContext().newContext();
				localContext.setCurrentComponent(targetComponent);
				// Arguments are evaluated in the caller's context, not in localContext, and then
				// become the new stack frame laid out by the function's stack frame map.
				Sequence[] arguments = userFunctionCall.evaluateArguments(getContext(), true);
				localContext.setStackFrame(targetFunction.getStackFrameMap(), arguments);
				started = false;
			}

			[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
			[LineNumberTable(new byte[]
			{
				160,
				73,
				103,
				136,
				134,
				108,
				146
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override Receiver startSelectedParentNode(FleetingParentNode node, Location locator)
			{
				XPathContextMajor xPathContextMajor = localContext;
				((XPathContext)xPathContextMajor).setLocalVariable(0, node);
				start();
				// The inner watch is anchored at this node and then registered with watchManager.
				innerWatch.setAnchorNode(node);
				watchManager.addWatch(innerWatch, false);
				return null;
			}

			[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
			[LineNumberTable(new byte[]
			{
				160,
				103,
				104,
				103,
				136,
				134,
				152
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void append(Item item)
			{
				// Once the feed has failed, further items are dropped.
				if (!hasFailed())
				{
					XPathContextMajor xPathContextMajor = localContext;
					((XPathContext)xPathContextMajor).setLocalVariable(0, item);
					// The item goes straight to the action of the inner watch, which must be a
					// Trigger for the cast below to succeed.
					start();
					((Trigger)(object)innerWatch).getAction().append(item);
				}
			}

			[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
			[LineNumberTable(new byte[]
			{
				160,
				123,
				115
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void endSelectedParentNode(Location locator)
			{
				// Unregisters the watch added in startSelectedParentNode; the watch is not closed
				// here.
				watchManager.removeWatch(innerWatch);
			}

			[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
			[LineNumberTable(new byte[]
			{
				160,
				127,
				102,
				107,
				104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void close()
			{
				// start() runs first so that an inner watch exists and gets closed even when no
				// item or node ever arrived. The inner watch is closed before the base feed.
				start();
				innerWatch.close();
				base.close();
			}
		}
	}
}
