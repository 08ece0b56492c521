// Replacement for the Java runtime (JDK): java.util.AbstractMap, the map members written over entrySet(), and AbstractMap.SimpleEntry.

namespace java.util
{
	[global::System.Serializable]
	public abstract class AbstractMap : java.lang.Object, Map
	{
		protected AbstractMap()
		{
		}

		public abstract Set entrySet();

		public virtual int size()
		{
			return entrySet().size();
		}

		public virtual bool isEmpty()
		{
			return size() == 0;
		}

		private Found find(object key)
		{
			for (Iterator it = entrySet().iterator(); it.hasNext();)
			{
				var entry = (Map.Entry)it.next();
				if (Objects.equals(key, entry.getKey()))
				{
					return new Found(entry, it);
				}
			}
			return null;
		}

		public virtual bool containsKey(object key)
		{
			return find(key) != null;
		}

		public virtual bool containsValue(object value)
		{
			for (Iterator it = entrySet().iterator(); it.hasNext();)
			{
				if (Objects.equals(value, ((Map.Entry)it.next()).getValue()))
				{
					return true;
				}
			}
			return false;
		}

		public virtual object get(object key)
		{
			Found found = find(key);
			return found == null ? null : found.entry.getValue();
		}

		public virtual object getOrDefault(object key, object defaultValue)
		{
			object value = get(key);
			return value != null || containsKey(key) ? value : defaultValue;
		}

		public virtual object put(object key, object value)
		{
			throw new java.lang.UnsupportedOperationException();
		}

		public virtual object remove(object key)
		{
			Found found = find(key);
			if (found == null)
			{
				return null;
			}
			object old = found.entry.getValue();
			found.iterator.remove();
			return old;
		}

		public virtual object replace(object key, object value)
		{
			return containsKey(key) ? put(key, value) : null;
		}

		public virtual object computeIfAbsent(object key, java.util.function.Function mappingFunction)
		{
			if (mappingFunction == null)
			{
				throw new java.lang.NullPointerException();
			}
			object value = get(key);
			if (value == null)
			{
				value = mappingFunction.apply(key);
				if (value != null)
				{
					put(key, value);
				}
			}
			return value;
		}

		public virtual void putAll(Map m)
		{
			foreach (object e in m.entrySet().toArray())
			{
				var entry = (Map.Entry)e;
				put(entry.getKey(), entry.getValue());
			}
		}

		public virtual void clear()
		{
			entrySet().clear();
		}

		public virtual Set keySet()
		{
			// Each call builds a new view here, while Java's AbstractMap makes its key set on the
			// first call and returns that same object afterwards.
			return new KeyView(this);
		}

		public virtual Collection values()
		{
			// Likewise a new collection on every call, unlike Java, which keeps the first values
			// view it makes and returns it afterwards.
			return new ValueView(this);
		}

		public virtual void forEach(java.util.function.BiConsumer action)
		{
			if (action == null)
			{
				throw new java.lang.NullPointerException();
			}
			for (Iterator it = entrySet().iterator(); it.hasNext();)
			{
				var entry = (Map.Entry)it.next();
				action.accept(entry.getKey(), entry.getValue());
			}
		}

		public override bool equals(object o)
		{
			if (ReferenceEquals(o, this))
			{
				return true;
			}
			if (!(o is Map other) || other.size() != size())
			{
				return false;
			}
			for (Iterator it = entrySet().iterator(); it.hasNext();)
			{
				var entry = (Map.Entry)it.next();
				object key = entry.getKey();
				object value = entry.getValue();
				// Java's AbstractMap.equals catches a ClassCastException or NullPointerException
				// from these lookups and answers false; here such an exception from other.get or
				// other.containsKey reaches the caller.
				if (value == null ? !(other.get(key) == null && other.containsKey(key)) : !Objects.equals(value, other.get(key)))
				{
					return false;
				}
			}
			return true;
		}

		public override int hashCode()
		{
			int hash = 0;
			for (Iterator it = entrySet().iterator(); it.hasNext();)
			{
				hash = unchecked(hash + Elements.Hash(it.next()));
			}
			return hash;
		}

		public override string toString()
		{
			var text = new global::System.Text.StringBuilder("{");
			for (Iterator it = entrySet().iterator(); it.hasNext();)
			{
				var entry = (Map.Entry)it.next();
				text.Append(ReferenceEquals(entry.getKey(), this) ? "(this Map)" : java.lang.String.valueOf(entry.getKey())).Append('=');
				text.Append(ReferenceEquals(entry.getValue(), this) ? "(this Map)" : java.lang.String.valueOf(entry.getValue()));
				if (it.hasNext())
				{
					text.Append(", ");
				}
			}
			return text.Append('}').ToString();
		}

		// An entry found by a scan, with the iterator that can remove it.
		private sealed class Found
		{
			internal readonly Map.Entry entry;
			internal readonly Iterator iterator;

			internal Found(Map.Entry entry, Iterator iterator)
			{
				this.entry = entry;
				this.iterator = iterator;
			}
		}

		// The keys of a map, backed by its entry set.
		[global::System.Serializable]
		internal sealed class KeyView : AbstractSet
		{
			private readonly Map map;

			internal KeyView(Map map)
			{
				this.map = map;
			}

			public override Iterator iterator()
			{
				return new MappedIterator(map.entrySet().iterator(), true);
			}

			public override int size()
			{
				return map.size();
			}

			public override bool contains(object o)
			{
				return map.containsKey(o);
			}

			public override bool remove(object o)
			{
				if (!map.containsKey(o))
				{
					return false;
				}
				map.remove(o);
				return true;
			}

			public override void clear()
			{
				map.clear();
			}
		}

		// The values of a map, backed by its entry set.
		[global::System.Serializable]
		internal sealed class ValueView : AbstractCollection
		{
			private readonly Map map;

			internal ValueView(Map map)
			{
				this.map = map;
			}

			public override Iterator iterator()
			{
				return new MappedIterator(map.entrySet().iterator(), false);
			}

			public override int size()
			{
				return map.size();
			}

			public override bool contains(object o)
			{
				return map.containsValue(o);
			}

			public override void clear()
			{
				map.clear();
			}
		}

		// The keys or the values of an entry iterator.
		[global::System.Serializable]
		internal sealed class MappedIterator : java.lang.Object, Iterator
		{
			private readonly Iterator entries;
			private readonly bool keys;

			internal MappedIterator(Iterator entries, bool keys)
			{
				this.entries = entries;
				this.keys = keys;
			}

			public bool hasNext()
			{
				return entries.hasNext();
			}

			public object next()
			{
				var entry = (Map.Entry)entries.next();
				return keys ? entry.getKey() : entry.getValue();
			}

			public void remove()
			{
				entries.remove();
			}

			public void forEachRemaining(java.util.function.Consumer action)
			{
				Iterator.__DefaultMethods.forEachRemaining(this, action);
			}
		}

		// A key-value pair.
		[global::System.Serializable]
		public class SimpleEntry : java.lang.Object, Map.Entry, java.io.Serializable.__Interface
		{
			private readonly object key;
			private object value;

			public SimpleEntry(object key, object value)
			{
				this.key = key;
				this.value = value;
			}

			public virtual object getKey()
			{
				return key;
			}

			public virtual object getValue()
			{
				return value;
			}

			public virtual object setValue(object value)
			{
				object old = this.value;
				this.value = value;
				return old;
			}

			public override bool equals(object o)
			{
				return o is Map.Entry other && Objects.equals(key, other.getKey()) && Objects.equals(value, other.getValue());
			}

			public override int hashCode()
			{
				return Elements.Hash(key) ^ Elements.Hash(value);
			}

			public override string toString()
			{
				return java.lang.String.valueOf(key) + "=" + java.lang.String.valueOf(value);
			}
		}
	}
}
