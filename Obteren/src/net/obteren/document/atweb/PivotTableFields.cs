/*
 * Has the same rId, byte[] content and filename fields as PivotCacheRecordsFields, plus a
 * cacheTarget string; all begin null.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class PivotTableFields : Object
	{
		public string rId;

		public byte[] content;

		public string filename;

		public string cacheTarget;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PivotTableFields()
		{
		}
	}
}
