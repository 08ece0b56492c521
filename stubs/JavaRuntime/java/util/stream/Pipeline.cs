// Replacement for the Java runtime (JDK): the sequential Stream behind java.util.stream, handing on to LINQ (internal).

using System.Collections.Generic;
using System.Linq;

namespace java.util.stream
{
	/// <summary>
	/// Unlike a Java stream, a Pipeline can run more than one terminal call: each one enumerates
	/// the LINQ source again, with no IllegalStateException.
	/// </summary>
	internal sealed class Pipeline : java.lang.Object, Stream
	{
		private readonly IEnumerable<object> source;

		internal Pipeline(java.lang.Iterable iterable)
			: this(iterable.Cast<object>())
		{
		}

		internal Pipeline(IEnumerable<object> source)
		{
			this.source = source;
		}

		public Stream filter(java.util.function.Predicate predicate)
		{
			if (predicate == null)
			{
				throw new java.lang.NullPointerException();
			}
			return new Pipeline(source.Where(predicate.test));
		}

		public Stream sorted(java.util.Comparator comparator)
		{
			return new Pipeline(source.OrderBy(x => x, new java.util.Elements.Order(comparator)));
		}

		public bool anyMatch(java.util.function.Predicate predicate)
		{
			if (predicate == null)
			{
				throw new java.lang.NullPointerException();
			}
			return source.Any(predicate.test);
		}

		public long count()
		{
			return source.LongCount();
		}

		public java.util.Optional findFirst()
		{
			foreach (object e in source)
			{
				return java.util.Optional.of(e);
			}
			return java.util.Optional.empty();
		}

		public object collect(Collector collector)
		{
			object container = collector.supplier().get();
			java.util.function.BiConsumer accumulator = collector.accumulator();
			foreach (object e in source)
			{
				accumulator.accept(container, e);
			}
			return collector.finisher().apply(container);
		}
	}
}
