/*
 * Holds a mark's name and text strings on top of ElementFields; ElementMarkEndFields declares
 * neither, so only this record carries them.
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
	public class ElementMarkFields : ElementFields
	{
		public string name;
		public string text;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementMarkFields()
		{
		}
	}
}
