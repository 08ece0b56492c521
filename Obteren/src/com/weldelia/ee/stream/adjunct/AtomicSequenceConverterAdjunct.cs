using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using com.weldelia.ee.trans;
namespace com.weldelia.ee.stream.adjunct
{
	/// <summary>
	/// Streaming support for the AtomicSequenceConverter expression, corresponding to
	/// a requirement for value conversion of atomic items.
	/// </summary>
	/// <remarks>
	/// Streaming support for the AtomicSequenceConverter expression, corresponding to
	/// a requirement for value conversion of atomic items. We simulate the action of the
	/// AtomicSequenceConverter using an item mapping function applied to each item as it arrives
	/// (because items that take part in a streaming computation are not in general a sequence,
	/// so we can't use sequence operations).</remarks>
    /// <version>26.3</version>
    public class AtomicSequenceConverterAdjunct : StreamingAdjunct, com.weldelia.ee.stream.feed.FeedMaker
	{
		/// <exception cref="net.sf.saxon.trans.XPathException"></exception>
		public virtual ItemFeed makeItemFeed(WatchManager watchManager, ItemFeed @out, XPathContext
			 context)
		{
			// A new mapping function is created for each feed, so each feed has its own converter.
			AtomicSequenceConverter.AtomicSequenceMappingFunction function = new AtomicSequenceConverter.AtomicSequenceMappingFunction
				();
			function.setConverter(((AtomicSequenceConverter)getExpression()).getConverter());
			// Conversion is applied to each item as it arrives, so the full sequence is never
			// needed.
			return new ItemMappingFeed(getExpression(), @out, context, function);
		}
	}
}
