/*
 * Bundles iteration state: boxed rowInd, cellInd, sectInd and saveNextIndex, a numElements count,
 * a ListIterator, a ListBody and an IElementBody, an untyped handle, a TableIterator.BODY_MODE,
 * elemMode and sectMode integers, and a sentEnd flag. Every field starts null.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class TableIteratorFields : Object
	{
		public Integer rowInd;

		public Integer cellInd;

		public ListIterator li;

		public ListBody body;

		public Integer saveNextIndex;

		public Integer numElements;

		public object handle;

		public Integer sectInd;

		public IElementBody elemBody;

		public TableIterator.BODY_MODE bodyMode;

		public Boolean sentEnd;

		public Integer elemMode;

		public Integer sectMode;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TableIteratorFields()
		{
		}
	}
}
