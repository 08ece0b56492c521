/*
 * Holds a boxed cacheId, a string rId, raw byte[] content with a filename, and an ArrayList of
 * records; all of them are null at first.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class PivotCacheFields : Object
	{
		public Integer cacheId;

		public string rId;

		public byte[] content;

		public string filename;

		public ArrayList records;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PivotCacheFields()
		{
		}
	}
}
