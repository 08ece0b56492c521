/*
 * Produces PDF output for a document by giving the page-layout base class an iTextOutputBuilder
 * that writes to the given stream. It also overrides symbol handling so that a symbol becomes
 * plain text. A symbol element is copied into a text element holding a hyphen and sent through the
 * normal buildText path, so it gets the same font and layout handling as any other text.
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
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.format.pdf.output;
using net.obteren.format.pdf.output.pdf;
using net.obteren.xmlreport;
using org.xmlpull.mxp1;
using org.xmlpull.v1;
using Class = java.lang.Class;
using Console = System.Console;
using Exception = java.lang.Exception;
using String = System.String;
using Thread = System.Threading.Thread;

namespace net.obteren.format.pdf;

public class PdfOutputBuilder : PageOutputBuilder
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public static void __clinit()
	{
	}

	/// <summary>
	/// The iTextOutputBuilder is created here and passed to the base constructor, so the writer has
	/// the document, stream and process object before any element is built.
	/// </summary>
	[LineNumberTable(new byte[] { 2, 114 })]
	[ThrowsAttribute(new string[] { "java.io.IOException", "net.obteren.env.OutputLimitationException", "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException" })]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public PdfOutputBuilder(Document rtfDoc, OutputStream file, ProcessPdf process)
		: base(rtfDoc, process, new iTextOutputBuilder(rtfDoc, file, process))
	{
	}

	/// <summary>
	/// Symbol code 1 is drawn only when the element reports isDisplay, code 2 is always drawn, and
	/// every other code produces nothing.
	/// </summary>
	[LineNumberTable(new byte[]
	{
		16, 151, 103, 107, 103, 130, 104, 98,
		103, 107, 103, 194
	})]
	[ThrowsAttribute(new string[] { "java.io.IOException", "net.obteren.env.OutputLimitationException", "net.obteren.format.TemplateParseException", "net.obteren.env.InvalidImportException" })]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void buildSymbol(ElementSymbol elem)
	{
		int switch_value = elem.getSymbol();
		if (1 == switch_value)
		{
			if (!elem.isDisplay())
			{
				return;
			}
		}
		else if (2 == switch_value)
		{
		}
		else
		{
			return;
		}
		// Building the text element from the symbol element carries the symbol's formatting over;
		// the text is then replaced by a single hyphen.
		ElementText elem2 = new ElementText(elem);
		elem2.setText("-");
		buildText(elem2);
	}
}
