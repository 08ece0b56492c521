/*
 * Holds the four positional codes of one letter, with -1 marking a form the letter lacks, as
 * ArabicCharMap checks.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.net;
using java.security;
using java.util;
using net.obteren.format.pdf.output;
using net.obteren.format.pdf.output.pdf;
using net.obteren.xmlreport;
using org.xmlpull.mxp1;
using org.xmlpull.v1;
using Class = java.lang.Class;

namespace net.obteren.format.pdf.output.pdf;

public class ArabicCharMapEntry : java.lang.Object
{
	public int isolated;

	public int end;

	public int middle;

	public int beginning;

	/// <summary>
	/// Arguments come in the order isolated, end, middle, beginning, which is the column order of
	/// the ArabicCharMap table rather than the field declaration order.
	/// </summary>
	[LineNumberTable(new byte[]
	{
		159, 163, 104, 103, 103,
		103, 104
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public ArabicCharMapEntry(int isolated, int end, int mid, int begin)
	{
		this.isolated = isolated;
		this.end = end;
		middle = mid;
		beginning = begin;
	}
}
