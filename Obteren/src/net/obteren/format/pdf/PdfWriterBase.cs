/*
 * Provides one check for PDF writers: whether a string fits in single-byte chars. It returns false
 * as soon as any char exceeds 255, and true for an empty string.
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
using String = System.String;

namespace net.obteren.format.pdf;

public class PdfWriterBase : java.lang.Object
{
	/// <summary>
	/// Same rule as the isCodePageOk in PdfWrapperBase.
	/// </summary>
	[LineNumberTable(new byte[]
	{
		159, 166, 107, 110, 2, 166
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual bool isCodePageOk(String text)
	{
		for (int i = 0; i < java.lang.String.instancehelper_length(text); i++)
		{
			if (java.lang.String.instancehelper_charAt(text, i) > 255)
			{
				return false;
			}
		}
		return true;
	}

	[LineNumberTable(19)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal PdfWriterBase()
	{
	}
}
