/*
 * Describes a font with boxed charset, pitch, family, num and codepage integers, panose, name and
 * altName strings, and four Boolean usage flags: used, boldUsed, italicUsed and bothUsed. Each
 * flag is a java.lang.Boolean, so it can be null as well as true or false.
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
	public class FontAttributesFields : j.lang.Object
	{
		public java.lang.Integer charset;
		public java.lang.Integer pitch;
		public java.lang.Integer family;
		public string panose;
		public string name;
		public string altName;
		public java.lang.Integer num;
		public java.lang.Integer codepage;
		public java.lang.Boolean used;
		public java.lang.Boolean boldUsed;
		public java.lang.Boolean italicUsed;
		public java.lang.Boolean bothUsed;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontAttributesFields()
		{
		}
	}
}
