/*
 * Judges a system function call's streamability from its first argument alone and offers no
 * streaming pattern. PostureSwitchMap turns each Posture ordinal into a case number. Only
 * Posture.akei and Posture.akem pass the argument's result through unchanged; every other posture
 * is replaced by Posture.akej, with the argument's sweep kept.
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
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.pattern;
using net.sf.saxon.type;
using Configuration = net.sf.saxon.Configuration;
using com.weldelia.ee.stream.adjunct;

namespace com.weldelia.ee.stream.adjunct
{
	public class RootStreamer : StreamingAdjunct
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void aknd()
		{
		}

		[Modifiers(Modifiers.Public)]
		[LineNumberTable(14)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RootStreamer() : base()
		{
		}

		public override Pattern toStreamingPattern(Configuration config)
		{
			return null;
		}

		[Signature("(Lcom/weldelia/ee/trans/ContextItemStaticInfoEE;Ljava/util/List<Ljava/lang/String;>;)Lcom/weldelia/ee/stream/PostureAndSweep;")]
		[LineNumberTable(new byte[]
		{
			159,
			173,
			108,
			111,
			191,
			9,
			130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, java.util.List reasons)
		{
			// The cast requires the expression to be a SystemFunctionCall, and getArg(0) requires
			// at least one argument.
			SystemFunctionCall systemFunctionCall = (SystemFunctionCall)getExpression();
			Expression argument = systemFunctionCall.getArg(0);
			ContextItemStaticInfoEE contextStaticInfo = contextInfo;
			java.util.List collector = reasons;
			PostureAndSweep arg = Streamability.getStreamability(argument, contextStaticInfo, collector);
			// The posture is read again through Streamability.getPosture on the argument after
			// getStreamability has run on it. Example: a posture of Posture.akem maps to case 2,
			// so arg is returned as is; Posture.akek maps to 0 and gives (akej, arg's sweep).
			switch (RootStreamer.PostureSwitchMap.cases[Streamability.getPosture(systemFunctionCall.getArg(0)).ordinal()])
			{
			case 1:
			case 2:
				return arg;
			}
			PostureAndSweep.akes();
			return new PostureAndSweep(Posture.akej, arg.getSweep());
		}

		[HideFromJava]
		static RootStreamer()
		{
			StreamingAdjunct.aknu();
		}

		internal class PostureSwitchMap : Object
		{
			[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			internal static int[] cases;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public static void ensureLoaded()
			{
			}

			[LineNumberTable(33)]
			static PostureSwitchMap()
			{
				// The table is sized by the number of Posture constants; slots left unset stay 0
				// and select the default branch.
				cases = new int[Posture.values().Length];
				try
				{
					cases[Posture.akei.ordinal()] = 1;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					cases[Posture.akem.ordinal()] = 2;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
			}

			[Modifiers(Modifiers.Private | Modifiers.Synthetic)]
			[LineNumberTable(33)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal PostureSwitchMap()
			{
				// Construction always throws, so the class is used only through its static table.
				throw null;
			}
		}
	}
}
