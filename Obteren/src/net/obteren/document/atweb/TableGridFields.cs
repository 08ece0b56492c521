/*
 * Keeps one java.util.List, columns, which is null until a caller assigns one.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class TableGridFields : Object
	{
		public List columns;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TableGridFields()
		{
		}
	}
}
