/*
 * Holds a tab's position and width as boxed integers, its align, leader and relativeTo as
 * java.lang.Character values and an absolute flag; each starts null, distinct from any real
 * character or zero.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using cli;
using j = global::java;
using System.Runtime.Versioning;
using IKVM.Attributes;

namespace net.obteren.document.atweb
{
	public class ElementTabFields : ElementFields
	{
		public java.lang.Integer position;
		public java.lang.Integer width;
		public java.lang.Character align;
		public java.lang.Character leader;
		public java.lang.Boolean absolute;
		public java.lang.Character relativeTo;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementTabFields()
		{
		}
	}
}
