// Replacement for the Java runtime (JDK): java.util.stream.Collectors.

namespace java.util.stream
{
	/// <summary>
	/// Unlike Java's Collector objects, these have no combiner or characteristics and always finish
	/// with the identity function.
	/// </summary>
	public static class Collectors
	{
		public static Collector toList()
		{
			return new Of(() => new java.util.ArrayList(), (list, e) => ((java.util.List)list).add(e));
		}

		// Java's toMap: a HashMap; a key seen twice is an error.
		public static Collector toMap(java.util.function.Function keyMapper, java.util.function.Function valueMapper)
		{
			return new Of(() => new java.util.HashMap(), (map, e) =>
			{
				object key = keyMapper.apply(e);
				object value = valueMapper.apply(e);
				var m = (java.util.Map)map;
				if (value == null)
				{
					throw new java.lang.NullPointerException();
				}
				if (m.containsKey(key))
				{
					throw new java.lang.IllegalStateException("Duplicate key " + java.lang.Object.instancehelper_toString(m.get(key)));
				}
				m.put(key, value);
			});
		}

		// A key seen twice takes the merged value.
		public static Collector toMap(java.util.function.Function keyMapper, java.util.function.Function valueMapper, java.util.function.BinaryOperator mergeFunction, java.util.function.Supplier mapSupplier)
		{
			return new Of(mapSupplier.get, (map, e) =>
			{
				object key = keyMapper.apply(e);
				object value = valueMapper.apply(e);
				var m = (java.util.Map)map;
				if (value == null)
				{
					throw new java.lang.NullPointerException();
				}
				object old = m.get(key);
				// A null merge result is stored here; Java's toMap, through Map.merge, removes the
				// key instead.
				m.put(key, old == null ? value : mergeFunction.apply(old, value));
			});
		}

		private sealed class Of : java.lang.Object, Collector
		{
			private readonly global::System.Func<object> make;
			private readonly global::System.Action<object, object> add;

			internal Of(global::System.Func<object> make, global::System.Action<object, object> add)
			{
				this.make = make;
				this.add = add;
			}

			public java.util.function.Supplier supplier()
			{
				return new Maker(make);
			}

			public java.util.function.BiConsumer accumulator()
			{
				return new java.util.function.BiConsumer.Lambda(add);
			}

			public java.util.function.Function finisher()
			{
				return new java.util.function.Function.Lambda(x => x);
			}
		}

		private sealed class Maker : java.lang.Object, java.util.function.Supplier
		{
			private readonly global::System.Func<object> make;

			internal Maker(global::System.Func<object> make)
			{
				this.make = make;
			}

			public object get()
			{
				return make();
			}
		}
	}
}
