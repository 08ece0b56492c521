/*
 * Returns, lazily, the 1-based positions of the items in the first argument for which the
 * second-argument predicate returns true. call only wraps an IndexIterator in a LazySequence. The
 * predicate therefore runs one item at a time as positions are requested, and never for items
 * after the last position read.
 */
using System;

namespace com.weldelia.functions.extfn
{
	public class IndexWhere : net.sf.saxon.functions.SystemFunction
	{
		public IndexWhere()
		{
		}

		/// <summary>
		/// Declares that every result lies between 1 and the maximum sequence length, since
		/// positions count from one.
		/// </summary>
		public override net.sf.saxon.value.IntegerValue[] getIntegerBounds()
		{
			return new net.sf.saxon.value.IntegerValue[] { net.sf.saxon.value.Int64Value.PLUS_ONE, net.sf.saxon.expr.Expression.MAX_SEQUENCE_LENGTH };
		}

		public override net.sf.saxon.om.Sequence call(net.sf.saxon.expr.XPathContext context, net.sf.saxon.om.Sequence[] arguments)
		{
			net.sf.saxon.om.SequenceIterator sequenceIterator = arguments[0].iterate();
			net.sf.saxon.om.Function function = (net.sf.saxon.om.Function)arguments[1].head();
			global::com.weldelia.functions.extfn.IndexWhere.IndexIterator indexIterator = new global::com.weldelia.functions.extfn.IndexWhere.IndexIterator(sequenceIterator, context, function);
			return new net.sf.saxon.om.LazySequence(indexIterator);
		}

		internal class IndexIterator : object, net.sf.saxon.om.SequenceIterator, global::java.io.Closeable, global::java.lang.AutoCloseable
		{
			private int index;

			private net.sf.saxon.om.SequenceIterator @base;

			private net.sf.saxon.om.Function predicate;

			private net.sf.saxon.expr.XPathContext context;

			public IndexIterator(net.sf.saxon.om.SequenceIterator @base, net.sf.saxon.expr.XPathContext context, net.sf.saxon.om.Function predicate)
			{
				index = 0;
				this.@base = @base;
				this.context = context;
				this.predicate = predicate;
			}

			public virtual net.sf.saxon.value.Int64Value next()
			{
				net.sf.saxon.om.Item item;
				while ((item = @base.next()) != null)
				{
					// The counter advances for every base item, matched or not. For items (a, b,
					// c) with the predicate true for b and c, the iterator yields 2 then 3.
					index++;
					// An empty predicate result counts as false; the result's first item is cast
					// to a boolean.
					net.sf.saxon.value.BooleanValue booleanValue = (net.sf.saxon.value.BooleanValue)net.sf.saxon.functions.SystemFunction.dynamicCall(predicate, context, new net.sf.saxon.om.Sequence[] { item
					}).head();
					if (booleanValue != null && booleanValue.getBooleanValue())
					{
						return new net.sf.saxon.value.Int64Value((long)index);
					}
				}
				return null;
			}

			public virtual void close()
			{
				@base.close();
			}

			/// <summary>
			/// The SequenceIterator form of next returns the same Int64Value, typed as Item.
			/// </summary>
			net.sf.saxon.om.Item net.sf.saxon.om.SequenceIterator.next()
			{
				return next();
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
