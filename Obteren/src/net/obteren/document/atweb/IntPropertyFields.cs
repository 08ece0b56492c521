/*
 * Extends PropertyFields with a boxed Integer value and a Boolean set flag, both null after
 * construction.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class IntPropertyFields : PropertyFields
	{
		public Integer value;

		public Boolean set;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IntPropertyFields()
		{
		}
	}
}
