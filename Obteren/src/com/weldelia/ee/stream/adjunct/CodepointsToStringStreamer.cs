/*
 * Streams codepoints-to-string. Each incoming integer item is checked and appended as a character
 * to a buffer. When the input ends, the whole buffer is written downstream as one string value.
 * Validation uses the configuration's valid-character checker. An invalid codepoint reports
 * dynamic error FOCH0001 through dynamicError. From the point hasFailed() returns true, later
 * items are skipped, and so is the final write.
 */
namespace com.weldelia.ee.stream.adjunct
{
    /// <summary>
    /// Adjunct for XSLT codepoints-to-string
    /// </summary>
	
    [IKVM.Attributes.Implements(new string[] { "com.weldelia.ee.stream.feed.FeedMaker" })]
    public class CodepointsToStringStreamer : StreamingAdjunct, com.weldelia.ee.stream.feed.FeedMaker
    {
		
        [IKVM.Attributes.LineNumberTable(16)]
        public CodepointsToStringStreamer() { }
        
        [IKVM.Attributes.LineNumberTable(19)]
        [IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
        public virtual com.weldelia.ee.stream.feed.ItemFeed makeItemFeed(com.weldelia.ee.stream.watch.WatchManager watchManager, com.weldelia.ee.stream.feed.ItemFeed @out, net.sf.saxon.expr.XPathContext context)
		{
			
			// A new buffer is created for each feed, so separate evaluations do not share state.
			return new CodepointsToStringStreamer.StringBuildingFeed(this, getExpression(), @out, context);
		}
		
		[System.Runtime.CompilerServices.SpecialName, IKVM.Attributes.EnclosingMethod(null, "makeItemFeed", "(Lcom.weldelia.ee.stream.watch.WatchManager;Lcom.weldelia.ee.stream.feed.ItemFeed;Lnet.sf.saxon.expr.XPathContext;)Lcom.weldelia.ee.stream.feed.ItemFeed;")]
        internal class StringBuildingFeed : com.weldelia.ee.stream.feed.ItemFeed
		{
			internal net.sf.saxon.tree.util.FastStringBuffer buffer;

			internal java.util.function.IntPredicate checker;
			
			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Synthetic)]
			internal CodepointsToStringStreamer streamer;
			
			[IKVM.Attributes.LineNumberTable(new byte[] { 159, 161, 115, 109 })]
			internal StringBuildingFeed(CodepointsToStringStreamer A_0, net.sf.saxon.expr.Expression A_1, com.weldelia.ee.stream.feed.ItemFeed A_2, net.sf.saxon.expr.XPathContext A_3) : base(A_1, A_2, A_3)
			{
				streamer = A_0;
				// An initial capacity of 64 is only a hint; the buffer grows for longer strings.
				buffer = new net.sf.saxon.tree.util.FastStringBuffer(64);
				// The checker is fetched once per feed rather than once per item.
				checker = getConfiguration().getValidCharacterChecker();
			}
			
			[IKVM.Attributes.LineNumberTable(new byte[] { 159, 167, 107, 108, 125, 114, 63, 1, 135, 129, 153 }), IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
			public override void append(net.sf.saxon.om.Item item)
			{
				// Once the feed has failed, further items are ignored rather than reported again.
				if (!hasFailed())
				{
					long i = ((net.sf.saxon.value.IntegerValue)item).longValue();
					// The range tests run first, so the int cast passed to the checker is reached
					// only for values from 0 to 0x7FFFFFFF. For example, -1 fails at i < 0 without
					// the checker being called.
					if (i < 0 || i > 0x7FFFFFFF || !checker.test((int)i))
					{
						// The codepoint is shown in hex; for -1 the message reads "Invalid XML
						// character [x ffffffff]".
						net.sf.saxon.trans.XPathException exception = new net.sf.saxon.trans.XPathException(new System.Text.StringBuilder().Append("Invalid XML character [x ").Append(java.lang.Integer.toHexString((int)i)).Append(']').ToString(), "FOCH0001");
						dynamicError(exception);
						// Returning here keeps the rejected value out of the buffer.
						return;
					}
					// appendWideChar takes a whole codepoint, so values above 0xFFFF are accepted.
					buffer.appendWideChar((int)((net.sf.saxon.value.IntegerValue)item).longValue());
				}
			}
			
			[IKVM.Attributes.LineNumberTable(new byte[] { 159, 180, 104, 127, 17, 134, 110 }), IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
			public override void close()
			{
				// After a failure nothing is written downstream and base.close() is not called.
				if (!hasFailed())
				{
					net.sf.saxon.@event.Outputter output = getNextOutputter();

                    // All appended characters are sent as one StringValue; an input with no items
                    // yields an empty string value.
                    output.append(new net.sf.saxon.value.StringValue(java.lang.CharSequence.Cast(buffer.ToString())));
					base.close();
				}
				// The buffer is cleared on both paths, so no characters remain after close.
				buffer.setLength(0);
			}
		}
	}
	
	
}
