/*
 * Returns the longest prefix of the first argument whose items all satisfy the second-argument
 * function, judged by effective boolean value. With one argument data#1 is used, so an item passes
 * when its typed value is true as a boolean. LeadingIterator evaluates lazily and stops at the
 * first failing item. For (1, 2, 0, 3) with the default, it yields 1 and 2, and 3 is never read.
 */
using System;

namespace com.weldelia.functions.extfn
{
	public class Leading : net.sf.saxon.functions.SystemFunction
	{
		public Leading()
		{
		}

		public override net.sf.saxon.om.Sequence call(net.sf.saxon.expr.XPathContext context, net.sf.saxon.om.Sequence[] arguments)
		{
			// The function is called in a new clean context derived from the caller's, which the
			// iterator keeps for all of its calls.
			net.sf.saxon.expr.XPathContextMajor xpathContextMajor = context.newCleanContext();
			net.sf.saxon.om.Function function;
			if (arguments.Length == 2)
			{
				function = (net.sf.saxon.om.Function)arguments[1].head();
			}
			else
			{
				function = (net.sf.saxon.om.Function)context.getConfiguration().makeSystemFunction("data", 1);
			}
			net.sf.saxon.om.SequenceIterator sequenceIterator = arguments[0].iterate();
			return net.sf.saxon.om.SequenceTool.toLazySequence(new global::com.weldelia.functions.extfn.Leading.LeadingIterator(sequenceIterator, function, xpathContextMajor));
		}

		internal class LeadingIterator : object, net.sf.saxon.om.SequenceIterator, global::java.io.Closeable, global::java.lang.AutoCloseable
		{
			private net.sf.saxon.om.SequenceIterator @base;

			private net.sf.saxon.om.Function function;

			private net.sf.saxon.expr.XPathContext context;

			/// <summary>
			/// Set on the first failing item; once true, next returns null without touching the
			/// base iterator again.
			/// </summary>
			private bool exhausted;

			private net.sf.saxon.om.Sequence[] args;

			public LeadingIterator(net.sf.saxon.om.SequenceIterator @base, net.sf.saxon.om.Function function, net.sf.saxon.expr.XPathContext context)
			{
				exhausted = false;
				args = new net.sf.saxon.om.Sequence[1];
				this.@base = @base;
				this.function = function;
				this.context = context;
			}

			public virtual net.sf.saxon.om.Item next()
			{
				if (exhausted)
				{
					return null;
				}
				net.sf.saxon.om.Item item = @base.next();
				if (item == null)
				{
					return null;
				}
				args[0] = item;
				bool flag = net.sf.saxon.expr.parser.ExpressionTool.effectiveBooleanValue(net.sf.saxon.functions.SystemFunction.dynamicCall(function, context, args).iterate());
				if (flag)
				{
					return item;
				}
				// The base is closed as soon as the prefix ends, so it is released even if the
				// caller never calls close.
				exhausted = true;
				@base.close();
				return null;
			}

			public virtual void close()
			{
				@base.close();
			}

			public virtual global::java.util.EnumSet getProperties()
			{
				return net.sf.saxon.om.SequenceIterator.__DefaultMethods.getProperties(this);
			}

			public virtual void forEachOrFail(net.sf.saxon.om.ItemConsumer action)
			{
				net.sf.saxon.om.SequenceIterator.__DefaultMethods.forEachOrFail(this, action);
			}

			public virtual net.sf.saxon.om.GroundedValue materialize()
			{
				return net.sf.saxon.om.SequenceIterator.__DefaultMethods.materialize(this);
			}

			void global::System.IDisposable.Dispose()
			{
				close();
			}
		}
	}
}
