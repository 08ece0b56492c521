using System;
using java.util;

namespace net.obteren.env.xml
{

/// <summary>
/// Holds a collection of namespaces, used by GenericInputElement/OutputElement.
/// @version 1.0
/// </summary>
	public class TinyNamespaceCollection : java.lang.Object
	{
		// collection of all namespaces encountered
		internal java.util.ArrayList namespaces;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 151, 136})]
		public TinyNamespaceCollection() : base()
		{
			TinyNamespaceCollection _ = this;
			// Starts empty, so getIterator on a fresh collection yields no entries.
			namespaces = new java.util.ArrayList();
		}
		
		/// <summary> Adds the namespace to the namespace collection.
		/// 
		/// </summary>
		/// <param name="str1">URI of the namespace
		/// 
		/// </param>
		/// <param name="str2">prefix of the namespace
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 157, 115})]
		public virtual void  add(System.String str1, System.String str2)
		{
			// Duplicates are not merged: adding the same uri and prefix twice yields two entries,
			// and the iterator returns both.
			namespaces.add(new TinyNamespace(str1, str2));
		}
		
		/// <summary> Get the iterator for the list of namespaces.
		/// </summary>
		/// <returns> java.util.Iterator object
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(20)]
		public virtual java.util.Iterator getIterator()
		{
			// Entries come back in the order they were added. Adding through add while this
			// iterator is in use makes the next call to it throw ConcurrentModificationException,
			// as java.util.ArrayList iterators do.
			return namespaces.iterator();
		}
	}
}
