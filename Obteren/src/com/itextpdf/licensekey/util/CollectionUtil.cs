/*
 * Wraps Arrays.asList, and provides a HashSet subclass that copies a given set and then refuses
 * add, remove and clear.
 */
namespace com.itextpdf.licensekey.util
{
	/// <summary>
	/// Lists and sets of the licence module.
	/// </summary>
	public class CollectionUtil : java.lang.Object
	{
		public static java.util.List asList(params object[] items)
		{
			return java.util.Arrays.asList(items);
		}

		/// <summary>A set that cannot be changed (a copy).</summary>
		public static java.util.Set unmodifiableSet(java.util.Set set)
		{
			return new ReadOnlySet(set);
		}

		private sealed class ReadOnlySet : java.util.HashSet
		{
			private readonly bool sealedSet;

			internal ReadOnlySet(java.util.Set set)
				: base(set)
			{
				// The flag is set only after the base constructor has copied the elements. If that
				// copy goes through add, setting the flag first would make construction itself
				// throw.
				sealedSet = true;
			}

			public override bool add(object o)
			{
				if (sealedSet)
					throw new java.lang.UnsupportedOperationException();
				return base.add(o);
			}

			public override bool remove(object o)
			{
				throw new java.lang.UnsupportedOperationException();
			}

			public override void clear()
			{
				throw new java.lang.UnsupportedOperationException();
			}
		}
	}
}
