/*
 * Streaming adjunct for a SequenceInstr that adds no behaviour of its own: the pattern,
 * streamability and watch maker all come from its base expression. On every call,
 * toStreamingPattern and getWatchMaker each build a new adjunct for the base expression through
 * StreamingAdjunct.makeStreamingAdjunct. computeStreamability instead goes straight through
 * Streamability.getStreamability. The casts mean this adjunct works only when attached to a
 * SequenceInstr.
 */
using System;
using System.Runtime.CompilerServices;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using com.weldelia.ee.trans;
using IKVM.Attributes;
using IKVM.Runtime;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.pattern;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using Configuration = net.sf.saxon.Configuration;
using com.weldelia.ee.stream.adjunct;
using java.lang;
using java.util;

namespace com.weldelia.ee.stream.adjunct
{
	public class SequenceInstrAdjunct : StreamingAdjunct
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void akng()
		{
		}

		[Modifiers(Modifiers.Public)]
		[LineNumberTable(16)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SequenceInstrAdjunct() : base()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			170,
			113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Pattern toStreamingPattern(Configuration config)
		{
			// The base expression's adjunct is made with the same config that was passed in, and
			// its pattern is returned unchanged.
			Expression baseExpression = ((SequenceInstr)getExpression()).getBaseExpression();
			return StreamingAdjunct.makeStreamingAdjunct(config, baseExpression).toStreamingPattern(config);
		}

		[Signature("(Lcom/weldelia/ee/trans/ContextItemStaticInfoEE;Ljava/util/List<Ljava/lang/String;>;)Lcom/weldelia/ee/stream/PostureAndSweep;")]
		[LineNumberTable(new byte[]
		{
			159,
			176,
			113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, java.util.List reasons)
		{
			Expression arg = ((SequenceInstr)getExpression()).getBaseExpression();
			ContextItemStaticInfoEE contextStaticInfo = contextInfo;
			java.util.List collector = reasons;
			// Reasons from the base expression's assessment go into the caller's list; a null list
			// is passed through as given.
			return Streamability.getStreamability(arg, contextStaticInfo, collector);
		}

		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			133,
			162,
			113,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override WatchMaker getWatchMaker(bool forGrouping)
		{
			// The flag is turned into an int and back, so the base adjunct receives the same
			// forGrouping value.
			int grouping = forGrouping ? 1 : 0;
			Expression expression = ((SequenceInstr)getExpression()).getBaseExpression();
			// Unlike in toStreamingPattern, the configuration here comes from getConfiguration()
			// rather than from a parameter.
			Configuration configuration = getConfiguration();
			Expression expr = expression;
			StreamingAdjunct streamingAdjunct = StreamingAdjunct.makeStreamingAdjunct(configuration, expr);
			return streamingAdjunct.getWatchMaker(grouping != 0);
		}

		[HideFromJava]
		static SequenceInstrAdjunct()
		{
			StreamingAdjunct.aknu();
		}
	}
}
