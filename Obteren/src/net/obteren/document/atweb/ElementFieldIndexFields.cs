/*
 * Holds the data slots for an index field on top of ElementFieldFields: a boxed column count, five
 * text strings and a subentriesSameLine Boolean, all null after construction because the
 * constructor assigns nothing.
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
	public class ElementFieldIndexFields : ElementFieldFields
	{
		public java.lang.Integer numColumns;
		public string textPage;
		public string pageRange;
		public string textCross;
		public string pagePage;
		public string heading;
		public java.lang.Boolean subentriesSameLine;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFieldIndexFields()
		{
		}
	}
}
