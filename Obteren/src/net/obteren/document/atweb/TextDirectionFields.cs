/*
 * Pairs a boxed Integer angle with two Boolean flags, charsRotated and bottomUp, all null after
 * construction.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class TextDirectionFields : Object
	{
		public Integer angle;

		public Boolean charsRotated;

		public Boolean bottomUp;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextDirectionFields()
		{
		}
	}
}
