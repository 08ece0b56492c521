/*
 * Declares ElementPermEndFields, which inherits location and id from ElementPermFields and adds
 * none of the colFirst, colLast, ed or edGrp slots of ElementPermStartFields.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using cli;
using j = global::java;
using System.Runtime.Versioning;
using IKVM.Attributes;

namespace net.obteren.document.atweb
{
	public class ElementPermEndFields : ElementPermFields
	{
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementPermEndFields()
		{
		}
	}
}
