/*
 * Base class for one stage of a streaming pipeline; each stage passes items to the next outputter
 * in a chain, which is normally another ItemFeed. It holds the stage's expression, dynamic context
 * and terminator, plus a failed flag that subclasses consult to stop forwarding once an error has
 * been reported. dynamicError is the common error path: it marks this stage and the stages after
 * it as failed, then either hands the error to a try/catch feed or throws it.
 */
using com.weldelia.ee.stream.om;
using com.weldelia.ee.stream.watch;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using IKVM.Attributes;
using Location = net.sf.saxon.s9api.Location;

namespace com.weldelia.ee.stream.feed
{
	public abstract partial class ItemFeed : ProxyOutputter
	{
		private Terminator terminator;

		private Expression expression;

		private XPathContext context;

		/// <summary>
		/// Set by setHasFailed and never cleared in this class.
		/// </summary>
		private bool failed;

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		public abstract override void append(Item item);

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 160, 175, 102, 104, 145, 135, 104, 105, 129, 102, 103, 104, 137, 136, 103, 108, 135, 135 })]
		public virtual void dynamicError(XPathException error)
		{
			// Walks down the chain of result feeds, marking each one failed, until a try/catch
			// feed is found or the chain leaves ItemFeed outputters.
			setHasFailed();
			if (this.expression != null)
			{
				error.maybeSetLocation(this.expression.getLocation());
			}
			ItemFeed output = getResult();
			while (true)
			{
				// The try/catch feed takes over the error, and stages after it are not marked
				// failed by this loop.
				if (output is com.weldelia.ee.stream.adjunct.TryCatchAdjunct.TryCatchFeed)
				{
					output.dynamicError(error);
					return;
				}
				else
				{
					output.setHasFailed();
					Outputter next = output.getNextOutputter();
					if (next is ItemFeed)
					{
						output = (ItemFeed)next;
						continue;
					}
					else
					{
						// A ValidationException is rethrown as a plain XPathException that keeps
						// the original error code QName.
						if (error is ValidationException)
						{
							XPathException e2 = new XPathException(error);
							e2.setErrorCodeQName(error.getErrorCodeQName());
							throw e2;
						}
						else
						{
							throw error;
						}
					}
				}
			}
		}

		[LineNumberTable((ushort)182)]
		public virtual ItemFeed getResult()
		{
			// Requires the next outputter to be an ItemFeed; if it is not, the cast throws
			// InvalidCastException.
			return (ItemFeed)getNextOutputter();
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 160, 89, 103, 110 })]
		public virtual void open(Terminator terminator)
		{
			// The terminator is stored and then passed down, so every stage in the chain receives
			// the same one.
			this.terminator = terminator;
			getResult().open(terminator);
		}

		public virtual bool hasFailed()
		{
			return this.failed;
		}

		public virtual void setHasFailed()
		{
			this.failed = true;
		}

		[LineNumberTable(new byte[] { 29, 233, 61, 199, 103 })]
		public ItemFeed(ItemFeed result, XPathContext context) : base(result)
		{
			this.failed = false;
			this.context = context;
		}

		[LineNumberTable(new byte[] { 34, 233, 56, 231, 73, 103, 103 })]
		public ItemFeed(Expression exp, ItemFeed result, XPathContext context) : base(result)
		{
			this.failed = false;
			this.expression = exp;
			this.context = context;
		}

		/// <summary>
		/// The flag is not used. Unlike the other constructors, this one accepts any Outputter as
		/// the next stage.
		/// </summary>
		[LineNumberTable(new byte[] { 49, 233, 41, 231, 88, 103 })]
		public ItemFeed(Outputter result, XPathContext context, bool thisIsAnExceptionalCase) : base(result)
		{
			this.failed = false;
			this.context = context;
		}

		public virtual void setExpression(Expression exp)
		{
			this.expression = exp;
		}

		public virtual Expression getExpression()
		{
			return this.expression;
		}

		public virtual void setTerminator(Terminator terminator)
		{
			this.terminator = terminator;
		}

		public virtual Terminator getTerminator()
		{
			return this.terminator;
		}

		public virtual XPathContext getContext()
		{
			return this.context;
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 160, 109, 103 })]
		public virtual Receiver startSelectedParentNode(FleetingParentNode node, Location locationId)
		{
			// By default a selected parent node is handled as one item through append, and no
			// receiver is returned.
			this.append(node);
			return null;
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 160, 131, 105 })]
		public sealed override void append(Item item, Location locationId, int properties)
		{
			// Location and properties are dropped, so subclasses need only override append(Item).
			this.append(item);
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		public virtual void endSelectedParentNode(Location locationId)
		{
		}

		/// <exception cref="net.sf.saxon.trans.XPathException"/>
		[LineNumberTable(new byte[] { 160, 154, 136, 253, 70, 226, 59, 97, 104, 145, 167 })]
		public override void close()
		{
			// A failed stage does not close the next stage.
			if (!hasFailed())
			{
				try
				{
					this.getNextOutputter().close();
				}
				catch (XPathException e)
				{
					XPathException x = e;
					if (this.expression != null)
					{
						// maybeSetLocation attaches this stage's expression location to an error
						// from downstream before it propagates.
						x.maybeSetLocation(this.expression.getLocation());
					}
					throw x;
				}
			}
		}

		private sealed class ItemAppender : ItemConsumer
		{
			private readonly Outputter outputter;

			internal ItemAppender(Outputter outputter)
			{
				this.outputter = outputter;
			}

			public void accept(Item item)
			{
				outputter.append(item);
			}
		}
	}
}
