/*
 * Evaluates a for-each action over a buffered sequence instead of item by item. append only
 * collects items. close makes a minor context whose focus runs over the buffer, and a
 * ContextMappingIterator asks ActionMappingFunction for each focus item; that function evaluates
 * the action expression in that context through iterateAction. The concatenated results go to the
 * next outputter, which is then closed.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.tree.iter;
using java.util;
namespace com.weldelia.ee.stream.feed
{
	public class BufferingForEachExpressionFeed : ItemFeed
	{
		internal Expression action;

		internal XPathContext localContext;

		[Signature("Ljava/util/List<Lnet/sf/saxon/om/Item;>;")]
		private List inputValue;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BufferingForEachExpressionFeed(ForEach expr, ItemFeed result, XPathContext context)
			: base(expr, result, context)
		{
			inputValue = new ArrayList(4);
			action = expr.getActionExpression();
			localContext = context;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		private SequenceIterator iterateAction(XPathContext context)
		{
			return action.iterate(context);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void append(Item item)
		{
			inputValue.add(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void close()
		{
			XPathContextMinor xPathContextMinor = localContext.newMinorContext();
			// The focus must be set before the mapping iterator is built, since that iterator
			// advances this context's focus and evaluates the action once per buffered item; with
			// an empty buffer the action never runs and the outputter is just closed.
			xPathContextMinor.trackFocus(new ListIterator(inputValue));
			SequenceIterator newIter = new ContextMappingIterator(new ActionMappingFunction(this), xPathContextMinor);
			Outputter nextOutputter = getNextOutputter();
			ItemFeed.processItems(newIter, nextOutputter);
			nextOutputter.close();
		}

		private sealed class ActionMappingFunction : ContextMappingFunction
		{
			private readonly BufferingForEachExpressionFeed owner;

			internal ActionMappingFunction(BufferingForEachExpressionFeed owner)
			{
				this.owner = owner;
			}

			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public SequenceIterator map(XPathContext context)
			{
				return owner.iterateAction(context);
			}
		}
	}
}
