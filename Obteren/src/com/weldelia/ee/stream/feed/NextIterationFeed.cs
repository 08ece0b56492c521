/*
 * Collects the items of one streamed parameter of a NextIteration. On close, it binds that
 * parameter and every other parameter to their local variable slots, then closes the next stage.
 * Non-streamed parameters are evaluated in open, so open must run before close fills the slots.
 */
using com.weldelia.ee.stream.watch;
using IKVM.Attributes;
using java.util;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.value;

namespace com.weldelia.ee.stream.feed
{
	public class NextIterationFeed : ItemFeed
	{
		/// <summary>
		/// Index, in the NextIteration parameter array, of the parameter whose value arrives as
		/// streamed items.
		/// </summary>
		private int streamedArgument;

		[Signature("Ljava/util/List<Lnet/sf/saxon/om/Item;>;")]
		private List inputValue;

		internal Sequence[] newValues;

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 159, 172, 235, 60, 236, 69, 113, 109, 104 })]
		public NextIterationFeed(Expression inst, ItemFeed result, XPathContext context, int arg) : base(inst, result, context)
		{
			inputValue = new ArrayList(4);
			WithParam[] parameters = ((NextIteration)getExpression()).getParameters();
			newValues = SequenceTool.makeSequenceArray(parameters.Length);
			streamedArgument = arg;
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 159, 179, 108, 113, 103, 133, 103, 105, 100, 239, 61, 230, 71 })]
		public override void open(Terminator terminator)
		{
			getResult().open(terminator);
			WithParam[] parameters = ((NextIteration)getExpression()).getParameters();
			XPathContext context = getContext();
			// With a single parameter nothing is evaluated here. Example: with three parameters
			// and streamedArgument 1, parameters 0 and 2 are evaluated now and stored in
			// newValues[0] and newValues[2].
			if (parameters.Length > 1)
			{
				for (int i = 0; i < parameters.Length; i++)
				{
					if (i != streamedArgument)
					{
						WithParam @param = parameters[i];
						newValues[i] = @param.getSelectValue(context);
					}
				}
			}
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 10, 109 })]
		public override void append(Item item)
		{
			// Items are buffered, not forwarded; they become the streamed parameter's value on
			// close.
			inputValue.add(item);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 21, 113, 105, 103, 119, 103, 105, 100, 244, 61, 230, 70, 109 })]
		public override void close()
		{
			WithParam[] parameters = ((NextIteration)getExpression()).getParameters();
			WithParam param = parameters[streamedArgument];
			XPathContext context = getContext();
			// The buffered items, in arrival order, form the value of the streamed parameter's
			// slot.
			context.setLocalVariable(param.getSlotNumber(), SequenceExtent.makeSequenceExtent(inputValue));
			for (int i = 0; i < parameters.Length; i++)
			{
				if (i != streamedArgument)
				{
					param = parameters[i];
					context.setLocalVariable(param.getSlotNumber(), newValues[i]);
				}
			}
			// All slots are bound before the next outputter is closed.
			getNextOutputter().close();
		}
	};
}
