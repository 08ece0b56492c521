/*
 * Holds table-of-contents field settings as boxed integers for method and heading start and end
 * levels, a hyperlink flag, a style map, a sepText string and a showPageNum flag, all null until
 * set.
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
	public class ElementFieldTOCFields : ElementFieldFields
	{
		public java.lang.Integer method;
		public java.lang.Integer headingStartLevel;
		public java.lang.Integer headingEndLevel;
		public java.lang.Boolean hyperlink;
		/// <summary>
		/// A raw java.util.Map, so neither key nor value types are checked when entries are put
		/// into it.
		/// </summary>
		public java.util.Map mapStyles;
		public string sepText;
		public java.lang.Boolean showPageNum;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFieldTOCFields()
		{
		}
	}
}
