/*
 * Holds a page-reference field's name string, a hyperlink flag and a reference to an ElementPara;
 * the hyperlink is a java.lang.Boolean, so it can be null as well as true or false.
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
	public class ElementFieldPageRefFields : ElementFieldFields
	{
		public string name;
		public java.lang.Boolean hyperlink;
		public net.obteren.document.element.ElementPara para;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFieldPageRefFields()
		{
		}
	}
}
