// Replacement for the Java runtime (JDK): the sequential LongStream behind java.util.stream, handing on to LINQ (internal).

using System.Linq;

namespace java.util.stream
{
	internal sealed class LongPipeline : java.lang.Object, LongStream
	{
		private readonly long[] values;

		internal LongPipeline(long[] values)
		{
			this.values = values;
		}

		public Stream boxed()
		{
			return new Pipeline(values.Select(v => (object)java.lang.Long.valueOf(v)));
		}
	}
}
