/*
 * Declares no fields and only an empty constructor, so an instance holds no state.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class PropertyChainingFields : Object
	{
		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PropertyChainingFields()
		{
		}
	}
}
