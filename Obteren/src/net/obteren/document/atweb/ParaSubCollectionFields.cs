/*
 * Holds one ArrayList, sublist, which ParaListFields and ParaListIndexFields inherit; it starts
 * null because the constructor allocates nothing.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class ParaSubCollectionFields : Object
	{
		public ArrayList sublist;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ParaSubCollectionFields()
		{
		}
	}
}
