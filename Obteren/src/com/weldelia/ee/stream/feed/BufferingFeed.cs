/*
 * Collects every item passed to append into a list instead of forwarding it, and reports warning
 * SXST0067 through the controller's error reporter to say the expression is not fully streamed.
 * The nested consumer class wraps an Outputter and passes each accepted item to its append.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using java.util;
namespace com.weldelia.ee.stream.feed
{
	public class BufferingFeed : ItemFeed
	{
		[Signature("Ljava/util/List<Lnet/sf/saxon/om/Item;>;")]
		private List inputValue;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BufferingFeed(Expression expr, ItemFeed result, XPathContext context)
			: base(expr, result, context)
		{
			inputValue = new ArrayList(4);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void append(Item item)
		{
			inputValue.add(item);
			// The warning fires once, when the second item arrives; a single buffered item raises
			// nothing, and items after the second do not repeat it.
			if (inputValue.size() == 2)
			{
				getContext().getController().getErrorReporter()
					.report(new XmlProcessingIncident("Execution of " + getExpression().toShortString() + " is not fully streamed", "SXST0067", getExpression().getLocation())
					.asWarning());
			}
		}

		private sealed class OutputterConsumer : ItemConsumer
		{
			private readonly global::net.sf.saxon.@event.Outputter outputter;

			internal OutputterConsumer(global::net.sf.saxon.@event.Outputter outputter)
			{
				this.outputter = outputter;
			}

			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public void accept(global::net.sf.saxon.om.Item item)
			{
				outputter.append(item);
			}
		}
	}
}
