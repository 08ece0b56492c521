/*
 * Streaming adjunct that offers a bare node-kind pattern, judges streamability from the context
 * item alone, and refuses to build a watch maker. computeStreamability tries three cases in order,
 * and the first one that matches decides the result. getWatchMaker always throws, so any attempt
 * to stream this expression fails with SXST0060.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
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
using net.sf.saxon.trans;
using net.sf.saxon.type;
using Configuration = net.sf.saxon.Configuration;
using com.weldelia.ee.stream.adjunct;

namespace com.weldelia.ee.stream.adjunct
{
	public class RootExpressionAdjunct : StreamingAdjunct
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void aknc()
		{
		}

		[Modifiers(Modifiers.Public)]
		[LineNumberTable(22)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RootExpressionAdjunct() : base()
		{
		}

		public override Pattern toStreamingPattern(Configuration config)
		{
			NodeTestPattern.aong();
			// The pattern tests only for the node kind NodeKindTest.aoms and has no name
			// condition.
			return new NodeTestPattern(NodeKindTest.aoms);
		}

		[LineNumberTable(new byte[]
		{
			159,
			190,
			103,
			104,
			134,
			119,
			147,
			99,
			159,
			22
		})]
		[Signature("(Lcom/weldelia/ee/trans/ContextItemStaticInfoEE;Ljava/util/List<Ljava/lang/String;>;)Lcom/weldelia/ee/stream/PostureAndSweep;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override PostureAndSweep computeStreamability(ContextItemStaticInfoEE contextInfo, java.util.List reasons)
		{
			Posture contextPosture = contextInfo.getContextItemPosture();
			// A context posture of Posture.akei returns PostureAndSweep.akeq at once, before the
			// item type is looked at.
			if ((object)contextPosture == (object)Posture.akei)
			{
				return PostureAndSweep.akeq;
			}
			// The UType must equal UType.aqjr exactly, so a wider or mixed UType falls through to
			// the free-ranging result. On a match the context posture is kept and only the sweep
			// is set, to Sweep.akfh.
			if (contextInfo.getItemType().getUType().equals((object)UType.aqjr))
			{
				PostureAndSweep.akes();
				return new PostureAndSweep(contextPosture, Sweep.akfh);
			}
			// A null reasons list means the caller wants only the verdict, so no message is built.
			if (reasons != null)
			{
				string text = new java.lang.StringBuilder().append("Expression ").append(this.getExpression().toShortString()).append(" is free-ranging").toString();
				string msg = text;
				reasons.add(msg);
			}
			return PostureAndSweep.aker;
		}

		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[LineNumberTable(new byte[]
		{
			24,
			127,
			11,
			107,
			113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override WatchMaker getWatchMaker(bool forGrouping)
		{
			XPathException ex = new XPathException(new java.lang.StringBuilder().append("Streaming is not supported for expression ").append(getExpression().toShortString()).toString());
			ex.setErrorCode("SXST0060");
			// forGrouping makes no difference: the exception is always raised and is tagged with
			// the expression's own location.
			ex.setLocation(getExpression().getLocation());
			throw ex;
		}

		[HideFromJava]
		static RootExpressionAdjunct()
		{
			StreamingAdjunct.aknu();
		}
	}
}
