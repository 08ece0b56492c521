/*
 * Adds the IntProperty slots colFirst and colLast and the StringProperty slots ed and edGrp to the
 * location and id inherited from ElementPermFields.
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
	public class ElementPermStartFields : ElementPermFields
	{
		public IntProperty colFirst;
		public IntProperty colLast;
		public StringProperty ed;
		public StringProperty edGrp;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementPermStartFields()
		{
		}
	}
}
