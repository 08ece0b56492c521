/*
 * An abstract class with no fields and an empty constructor; it cannot be instantiated directly.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public abstract class PropertyElementFields : Object
	{
		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PropertyElementFields()
		{
		}
	}
}
