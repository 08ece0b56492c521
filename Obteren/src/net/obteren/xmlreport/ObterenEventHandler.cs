/*
 * Stores arbitrary values under string keys in a private hash map, so callers can pass data to one
 * another through a shared handler instance. It also supplies a default tag hook that builds no
 * attribute map.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.xmlreport
{
	public class ObterenEventHandler : java.lang.Object, IEventHandler
	{
		internal java.util.HashMap dataMap;

		[LineNumberTable(new byte[]
		{
			159,
			161,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ObterenEventHandler()
		{
			this.dataMap = new java.util.HashMap();
		}

		[LineNumberTable(52)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object getData(string key)
		{
			// A HashMap lookup gives null both for a missing key and for a key stored with a null
			// value.
			return this.dataMap.get(key);
		}

		[LineNumberTable(new byte[]
		{
			159,
			184,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setData(string key, object value)
		{
			this.dataMap.put(key, value);
		}

		public virtual java.util.Map processTag(int xmlType, java.util.Map attributes)
		{
			// This base hook ignores both the type and the attributes and returns null on every
			// call.
			return null;
		}

		[LineNumberTable(61)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public java.lang.Double testVal()
		{
			return java.lang.Double.valueOf(42.543);
		}
	}
}
