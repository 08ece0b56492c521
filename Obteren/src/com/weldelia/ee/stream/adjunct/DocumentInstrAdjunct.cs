/*
 * Streams the document-node constructor. makeItemFeed puts a DocumentInstrFeed in front of the
 * output feed. Its processLeft may insert a document validator in front of the downstream receiver
 * and then starts a document on it. Its processRight later ends that document. processLeft must
 * run before any content flows, because it can replace base.next, and processRight relies on that
 * replacement.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.weldelia.ee.stream.adjunct
{
	[Implements(new string[] { "com.weldelia.ee.stream.feed.FeedMaker" })]
	public class DocumentInstrAdjunct : ParentConstructorAdjunct, com.weldelia.ee.stream.feed.FeedMaker
	{
		[LineNumberTable(20)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DocumentInstrAdjunct() : base()
		{
		}

		[LineNumberTable(24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		virtual public com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(com.weldelia.ee.stream.watch.WatchManager watchManager, com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext context)
		{
			// The feed is handed the adjunct's own expression, and processLeft casts it to
			// DocumentInstr, so this adjunct expects that expression type.
			return (com.weldelia.ee.stream.feed.ItemFeed)new DocumentInstrAdjunct.DocumentInstrFeed(getExpression(), @out, context);
		}

		public class DocumentInstrFeed : com.weldelia.ee.stream.feed.ComplexNodeEventFeed
		{
			[LineNumberTable(new byte[] { 159, 174, 107 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public DocumentInstrFeed(net.sf.saxon.expr.Expression exp, com.weldelia.ee.stream.feed.ItemFeed result, net.sf.saxon.expr.XPathContext context)
				: base(exp, result, context)
			{
			}

			[LineNumberTable(new byte[] { 159, 186, 140, 104, 109, 49, 134, 140, 254, 91, 226, 60, 97, 108, 103, 135 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			protected internal override void processLeft(net.sf.saxon.expr.XPathContext context)
			{
				net.sf.saxon.expr.instruct.DocumentInstr exp = (net.sf.saxon.expr.instruct.DocumentInstr)getExpression();
				try
				{
					// When types are not preserved, the instruction's validation options apply.
					// The configuration's document validator is chained ahead of the current next
					// receiver, and a ComplexContentOutputter wraps the result, so every later
					// event passes through validation before it reaches the original destination.
					if (!exp.isPreservingTypes())
					{
						net.sf.saxon.trans.ValidationParams options = exp.getValidationOptions();
						net.sf.saxon.@event.Receiver nextReceiver = context.getConfiguration().getDocumentValidator(base.next, exp.getStaticBaseURIString(), options, exp.getLocation());
						base.next = new net.sf.saxon.@event.ComplexContentOutputter(nextReceiver);
					}
					// This runs after any replacement above, so a validator installed there also
					// sees the start event; the argument 0 passes no properties.
					base.next.startDocument(0);
				}
				catch (net.sf.saxon.trans.XPathException e)
				{
					// The error is given the instruction's location and the context only where
					// they are not already set, and is then reported through dynamicError rather
					// than rethrown.
					net.sf.saxon.trans.XPathException d = e;
					d.maybeSetLocation(exp.getLocation());
					d.maybeSetContext(context);
					base.dynamicError(d);
				}
			}

			[LineNumberTable(new byte[] { 40, 141 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			protected internal override void processRight(net.sf.saxon.expr.XPathContext context)
			{
				// Ends the document on the same receiver that processLeft started it on, including
				// any validator chain it installed.
				base.next.endDocument();
			}
		}
	}
}
