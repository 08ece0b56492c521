/*
 * Calls a function once with the single item streamed into it, supplying that item for the
 * grounded argument and evaluating the other arguments lazily. append makes the call and sets
 * done, so a second item raises XPTY0004. close makes the call with no item if none arrived, then
 * closes downstream. After a failure both methods do nothing.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using com.weldelia.ee.stream;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.value;

namespace com.weldelia.ee.stream.feed
{
	public class CallableFeed : ItemFeed
	{
		internal Callable function;

		internal Expression[] arguments;

		internal bool done;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CallableFeed(Callable function, ItemFeed result, XPathContext context, Expression[] arguments)
			: base(result, context)
		{
			done = false;
			this.function = function;
			this.arguments = arguments;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		private void doCall(Item item)
		{
			Sequence[] array = net.sf.saxon.om.SequenceTool.makeSequenceArray(arguments.Length);
			int num = 0;
			for (int i = 0; i < arguments.Length; i++)
			{
				Expression expression = arguments[i];
				// Every argument whose sweep is grounded receives the streamed item, or the empty
				// sequence when doCall is reached from close with null; the others are wrapped in
				// a LazySequence over their own iteration.
				if (Streamability.getSweep(expression) == Sweep.GROUNDED)
				{
					array[num++] = (item == null) ? (Sequence)net.sf.saxon.value.EmptySequence.getInstance() : item;
				}
				else
				{
					array[num++] = new net.sf.saxon.om.LazySequence(expression.iterate(getContext()));
				}
			}
			Sequence val;
			try
			{
				val = function.call(getContext(), array);
			}
			catch (XPathException ex)
			{
				// A call error is handed to dynamicError, and nothing is written to the next
				// outputter.
				dynamicError(ex);
				return;
			}
			ItemFeed.processItems(val.iterate(), getNextOutputter());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void append(Item item)
		{
			if (hasFailed())
			{
				return;
			}
			if (done)
			{
				string text = "A sequence of more than one item must not be supplied as the streaming argument";
				if (function is Function)
				{
					StructuredQName val = ((Function)function).getFunctionName();
					if (val != null)
					{
						text = text + " of function " + val.getDisplayName();
					}
				}
				// Without an expression the error carries no location.
				Location location = (getExpression() != null) ? getExpression().getLocation() : Loc.NONE;
				throw new XPathException(text, "XPTY0004", location);
			}
			doCall(item);
			done = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void close()
		{
			if (!hasFailed())
			{
				if (!done)
				{
					doCall(null);
				}
				base.close();
			}
		}
	}
}
