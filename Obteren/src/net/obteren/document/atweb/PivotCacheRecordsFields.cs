/*
 * Stores a string rId, raw byte[] content and a filename; the constructor sets none of these three
 * fields.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class PivotCacheRecordsFields : Object
	{
		public string rId;

		public byte[] content;

		public string filename;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PivotCacheRecordsFields()
		{
		}
	}
}
