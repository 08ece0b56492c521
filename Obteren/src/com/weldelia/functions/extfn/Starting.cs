/*
 * Returns the part of an input sequence that begins where a predicate function first returns true.
 * call takes the input and the predicate, then wraps a StartingIterator in a LazySequence, so
 * items are only tested as they are read. The two subclasses differ only in whether that first
 * matching item is kept. The iterator holds a started flag that changes once; after that, every
 * remaining item passes through without being tested again.
 */
namespace com.weldelia.functions.extfn
{
	using System.Runtime.CompilerServices;

	using Closeable = java.io.Closeable;

	using IKVM.Attributes;

	using Runtime = IKVM.Runtime.Runtime;

	using Item = net.sf.saxon.om.Item;
	using ItemConsumer = net.sf.saxon.om.ItemConsumer;
	using LazySequence = net.sf.saxon.om.LazySequence;
	using SequenceIterator = net.sf.saxon.om.SequenceIterator;
	using GroundedValue = net.sf.saxon.om.GroundedValue;
	using XPathException = net.sf.saxon.trans.XPathException;
	using BooleanValue = net.sf.saxon.value.BooleanValue;
	using EnumSet = java.util.EnumSet;
	using SequenceTool = net.sf.saxon.om.SequenceTool;
	using Function = net.sf.saxon.om.Function;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using SystemFunction = net.sf.saxon.functions.SystemFunction;
	using Sequence = net.sf.saxon.om.Sequence;

	public abstract class Starting : SystemFunction
	{
		[LineNumberTable(16), MethodImpl(MethodImplOptions.NoInlining)]
		public Starting()
		{
		}

		[Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
		[LineNumberTable(new byte[] {3, 100, 110, 97, 57}), MethodImpl(MethodImplOptions.NoInlining)]
		public override Sequence call(XPathContext context, Sequence[] arguments)
		{
			Sequence input = arguments[0];
			// Only the first item of the second argument is used as the predicate; anything that
			// is not a Function fails this cast.
			Function matcher = (Function)arguments[1].head();
			// The subclass's includeMatchingItem answer is fixed here, at construction, for the
			// whole iteration.
			return new LazySequence(new StartingIterator(input.iterate(), matcher, includeMatchingItem(), context));
		}

		/// <summary>
		/// Decides whether the first item for which the predicate is true appears in the output.
		/// </summary>
		protected internal abstract bool includeMatchingItem();

		public class ItemsAfter : Starting
		{
			[LineNumberTable(31), MethodImpl(MethodImplOptions.NoInlining)]
			public ItemsAfter()
			{
			}


			protected internal override bool includeMatchingItem()
			{
				// With input (1,2,3,4) and a predicate true for 2, this yields (3,4), while
				// ItemsFrom yields (2,3,4).
				return false;
			}

			public override string getStreamerName()
			{
				return "saxon:ItemsAfter";
			}
		}

		public class ItemsFrom : Starting
		{
			[LineNumberTable(20), MethodImpl(MethodImplOptions.NoInlining)]
			public ItemsFrom()
			{
			}


			protected internal override bool includeMatchingItem()
			{
				return true;
			}

			public override string getStreamerName()
			{
				return "saxon:ItemsFrom";
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static), Implements(new string[] {"net.sf.saxon.om.SequenceIterator"})]
		internal class StartingIterator : java.lang.Object, SequenceIterator, Closeable, java.lang.AutoCloseable
		{
			[LineNumberTable(new byte[] {159, 126, 162, 104, 103, 103, 103, 104}), MethodImpl(MethodImplOptions.NoInlining)]
			internal StartingIterator(SequenceIterator baseIterator, Function start, bool inclusive, XPathContext context)
			{
				this.baseIterator = baseIterator;
				this.start = start;
				this.inclusive = inclusive;
				this.context = context;
			}

			[Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
			[LineNumberTable(new byte[] {27, 111, 104, 130, 127, 12, 104, 103, 104, 162, 98}), MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Item next()
			{
				Item next;
				while ((next = baseIterator.next()) != null)
				{
					// After the first match, items are returned directly and the predicate is
					// never called again.
					if (started)
					{
						return next;
					}
					// The predicate gets a one-item sequence, and the head of its result is cast
					// to BooleanValue.
					BooleanValue result = (BooleanValue)start.call(context, SequenceTool.fromItems(new Item[]{next})).head();
					if (result.getBooleanValue())
					{
						started = true;
						// When not inclusive, the loop continues, so the item after the match is
						// the first one returned.
						if (inclusive)
						{
							return next;
						}
					}
				}
				// Null marks the end of the sequence, so if no item ever matches, the output is
				// empty.
				return null;
			}

			[LineNumberTable(new byte[] {44, 109}), MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void close()
			{
				baseIterator.close();
			}

			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual EnumSet getProperties()
			{
				return SequenceIterator.getPropertiesDefault(this);
			}

			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual void forEachOrFail(ItemConsumer consumer)
			{
				SequenceIterator.forEachOrFailDefault(this, consumer);
			}

			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public virtual GroundedValue materialize()
			{
				return SequenceIterator.materializeDefault(this);
			}

			void System.IDisposable.Dispose()
			{
				close();
			}

			private SequenceIterator baseIterator;

			private Function start;

			private bool inclusive;

			private XPathContext context;

			// Starts false and is set to true once, at the first match.
			private bool started;
		}
	}
}
