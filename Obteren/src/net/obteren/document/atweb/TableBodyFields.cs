/*
 * Holds a ListBody, an IElementBody and boxed rowInd and cellInd indexes; the constructor
 * initialises none of them.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class TableBodyFields : Object
	{
		public ListBody body;

		public IElementBody elemBody;

		public Integer rowInd;

		public Integer cellInd;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TableBodyFields()
		{
		}
	}
}
