// Replacement for the Java runtime (JDK): java.util.HashMap, handing on to a .NET Dictionary with Java key equality; entries keep insertion order.

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace java.util
{
	[global::System.Serializable]
	public class HashMap : AbstractMap, Map, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
	{
		// The dictionary key that stands for a null key.
		private static readonly object NullKey = new NullKeyType();

		private Dictionary<object, Node> table;

		// The entries, linked in insertion order (or access order for a LinkedHashMap that asks for it).
		private Node head;
		private Node tail;

		// Moves an entry to the end when it is read or written.
		internal bool accessOrder;

		public HashMap()
		{
			table = new Dictionary<object, Node>(Elements.Equality.Instance);
		}

		public HashMap(int initialCapacity)
		{
			if (initialCapacity < 0)
			{
				throw new java.lang.IllegalArgumentException("Illegal initial capacity: " + initialCapacity);
			}
			table = new Dictionary<object, Node>(initialCapacity, Elements.Equality.Instance);
		}

		public HashMap(int initialCapacity, float loadFactor)
			: this(initialCapacity)
		{
			// The load factor is only checked, never used: the Dictionary sizes itself, where the
			// JDK resizes by this factor.
			if (loadFactor <= 0 || float.IsNaN(loadFactor))
			{
				throw new java.lang.IllegalArgumentException("Illegal load factor: " + loadFactor);
			}
		}

		public HashMap(Map m)
			: this()
		{
			putAll(m);
		}

		protected HashMap(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		private static object KeyOf(object key)
		{
			return key ?? NullKey;
		}

		private Node Find(object key)
		{
			Node node;
			return table.TryGetValue(KeyOf(key), out node) ? node : null;
		}

		public override int size()
		{
			return table.Count;
		}

		public override bool isEmpty()
		{
			return table.Count == 0;
		}

		public override bool containsKey(object key)
		{
			return table.ContainsKey(KeyOf(key));
		}

		public override bool containsValue(object value)
		{
			for (Node node = head; node != null; node = node.after)
			{
				if (Objects.equals(value, node.getValue()))
				{
					return true;
				}
			}
			return false;
		}

		public override object get(object key)
		{
			Node node = Find(key);
			if (node == null)
			{
				return null;
			}
			Touch(node);
			return node.getValue();
		}

		/// <summary>
		/// Does not move the entry in access order, unlike the JDK's LinkedHashMap, whose
		/// getOrDefault counts as an access.
		/// </summary>
		public override object getOrDefault(object key, object defaultValue)
		{
			Node node = Find(key);
			return node == null ? defaultValue : node.getValue();
		}

		public override object put(object key, object value)
		{
			Node node = Find(key);
			if (node != null)
			{
				Touch(node);
				return node.setValue(value);
			}
			node = new Node(key, value);
			table.Add(KeyOf(key), node);
			Link(node);
			afterInsert(head);
			return null;
		}

		// A LinkedHashMap may drop its eldest entry after an insertion.
		internal virtual void afterInsert(Node eldest)
		{
		}

		public override object remove(object key)
		{
			Node node = Find(key);
			if (node == null)
			{
				return null;
			}
			Remove(node);
			return node.getValue();
		}

		internal void Remove(Node node)
		{
			table.Remove(KeyOf(node.getKey()));
			Unlink(node);
		}

		public override void clear()
		{
			table.Clear();
			for (Node node = head; node != null; node = node.after)
			{
				node.removed = true;
			}
			head = tail = null;
		}

		public override void putAll(Map m)
		{
			foreach (object e in m.entrySet().toArray())
			{
				var entry = (Map.Entry)e;
				put(entry.getKey(), entry.getValue());
			}
		}

		/// <summary>
		/// Does not move the entry in access order, whereas the JDK's replace counts as an access
		/// in a LinkedHashMap.
		/// </summary>
		public override object replace(object key, object value)
		{
			Node node = Find(key);
			return node == null ? null : node.setValue(value);
		}

		public override object computeIfAbsent(object key, java.util.function.Function mappingFunction)
		{
			if (mappingFunction == null)
			{
				throw new java.lang.NullPointerException();
			}
			Node node = Find(key);
			if (node != null && node.getValue() != null)
			{
				Touch(node);
				return node.getValue();
			}
			object value = mappingFunction.apply(key);
			if (value != null)
			{
				put(key, value);
			}
			return value;
		}

		public override void forEach(java.util.function.BiConsumer action)
		{
			if (action == null)
			{
				throw new java.lang.NullPointerException();
			}
			for (Node node = head; node != null; node = node.after)
			{
				action.accept(node.getKey(), node.getValue());
			}
		}

		public override Set entrySet()
		{
			return new EntryView(this);
		}

		private void Link(Node node)
		{
			node.before = tail;
			node.after = null;
			if (tail == null)
			{
				head = node;
			}
			else
			{
				tail.after = node;
			}
			tail = node;
		}

		private void Unlink(Node node)
		{
			if (node.before == null)
			{
				head = node.after;
			}
			else
			{
				node.before.after = node.after;
			}
			if (node.after == null)
			{
				tail = node.before;
			}
			else
			{
				node.after.before = node.before;
			}
			node.removed = true;
		}

		private void Touch(Node node)
		{
			if (accessOrder && node != tail)
			{
				Unlink(node);
				node.removed = false;
				Link(node);
			}
		}

		[global::System.Serializable]
		private sealed class NullKeyType
		{
			public override bool Equals(object obj)
			{
				return obj is NullKeyType;
			}

			public override int GetHashCode()
			{
				return 0;
			}
		}

		// An entry; an iterator standing on a removed entry still finds the ones after it.
		[global::System.Serializable]
		internal sealed class Node : SimpleEntry
		{
			internal Node before;
			internal Node after;
			internal bool removed;

			internal Node(object key, object value)
				: base(key, value)
			{
			}
		}

		[global::System.Serializable]
		private sealed class EntryView : AbstractSet
		{
			private readonly HashMap map;

			internal EntryView(HashMap map)
			{
				this.map = map;
			}

			public override Iterator iterator()
			{
				return new EntryIterator(map);
			}

			public override int size()
			{
				return map.size();
			}

			public override bool contains(object o)
			{
				if (!(o is Map.Entry entry))
				{
					return false;
				}
				Node node = map.Find(entry.getKey());
				return node != null && Objects.equals(node.getValue(), entry.getValue());
			}

			public override bool remove(object o)
			{
				if (!contains(o))
				{
					return false;
				}
				map.remove(((Map.Entry)o).getKey());
				return true;
			}

			public override void clear()
			{
				map.clear();
			}
		}

		/// <summary>
		/// Not fail-fast: a change made to the map outside this iterator throws no
		/// ConcurrentModificationException, unlike the JDK; removed entries are skipped.
		/// </summary>
		[global::System.Serializable]
		private sealed class EntryIterator : java.lang.Object, Iterator
		{
			private readonly HashMap map;
			private Node nextNode;
			private Node lastReturned;

			internal EntryIterator(HashMap map)
			{
				this.map = map;
				this.nextNode = map.head;
			}

			private void Skip()
			{
				while (nextNode != null && nextNode.removed)
				{
					nextNode = nextNode.after;
				}
			}

			public bool hasNext()
			{
				Skip();
				return nextNode != null;
			}

			public object next()
			{
				Skip();
				if (nextNode == null)
				{
					throw new NoSuchElementException();
				}
				lastReturned = nextNode;
				nextNode = nextNode.after;
				return lastReturned;
			}

			public void remove()
			{
				if (lastReturned == null)
				{
					throw new java.lang.IllegalStateException();
				}
				if (!lastReturned.removed)
				{
					map.Remove(lastReturned);
				}
				lastReturned = null;
			}

			public void forEachRemaining(java.util.function.Consumer action)
			{
				Iterator.__DefaultMethods.forEachRemaining(this, action);
			}
		}
	}
}
