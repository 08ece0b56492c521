/*
 * Declares no fields; its empty constructor yields an object with no state of its own.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class NullIteratorFields : Object
	{
		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NullIteratorFields()
		{
		}
	}
}
