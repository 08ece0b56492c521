/*
 * Produces PostScript by reusing the Graphics2D output builder with a PostScriptPageWriter, and
 * turns print fields into raw PostScript commands. buildField passes every other field type to the
 * base. For a print field it strips the instruction text down to its payload and writes that as
 * one line through the page writer.
 */
using System;

namespace net.obteren.format.postscript
{
	public class PostScriptOutputBuilder : net.obteren.format.graphics2D.Graphics2DOutputBuilder
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void __clinit()
		{
		}

		/// <summary>
		/// The page writer is created inside the base-constructor call, so it already exists, sized
		/// to the document's first section, before the base builder runs.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 0, 114 })]
		[IKVM.Attributes.Throws(new string[] { "java.io.IOException", "net.obteren.env.OutputLimitationException", 
			"net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException" })]
		public PostScriptOutputBuilder(net.obteren.document.Document wrDoc, java.io.OutputStream @out, net.obteren.xmlreport.ProcessPostScript process)
			: base(wrDoc, process, new net.obteren.format.postscript.PostScriptPageWriter(wrDoc, @out, process))
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 12, 104, 105, 161, 108, 122, 141, 109, 109, 105, 
			143, 109, 150, 122, 112, 115 })]
		[IKVM.Attributes.Throws(new string[] { "java.io.IOException", "net.obteren.env.OutputLimitationException" })]
		public override void buildField(net.obteren.document.element.field.ElementField field)
		{
			if (!(field is net.obteren.document.element.field.ElementFieldPrint))
			{
				base.buildField(field);
				return;
			}
			// Leading and trailing whitespace is removed before each test, so the prefix and
			// suffix checks below see the text itself.
			string instrText = java.lang.String.instancehelper_trim(field.getInstrText());
			// Drops the five-character PRINT or print keyword. Mixed case such as Print is not
			// matched and stays in the text.
			if (java.lang.String.instancehelper_startsWith(instrText, "PRINT") || java.lang.String.instancehelper_startsWith(instrText, "print"))
			{
				instrText = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(instrText, 5));
			}
			// After \p, the word that follows up to the first space is dropped too. Example: "\p
			// para (x)" becomes "para (x)", the space is at index 4, and substring(5) leaves
			// "(x)". With no space, indexOf gives -1 and substring(0) keeps the whole remainder.
			if (java.lang.String.instancehelper_startsWith(instrText, "\\p"))
			{
				instrText = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(instrText, 2));
				int a = java.lang.String.instancehelper_indexOf(instrText, 32);
				instrText = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(instrText, a + 1));
			}
			// Cuts the 14-character \* MERGEFORMAT switch from the end and trims what is left.
			if (java.lang.String.instancehelper_endsWith(instrText, "\\* MERGEFORMAT"))
			{
				instrText = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(instrText, 0, java.lang.String.instancehelper_length(instrText) - 14));
			}
			// Removes one pair of surrounding double quotes; any quotes inside are kept.
			if (java.lang.String.instancehelper_startsWith(instrText, "\"") && java.lang.String.instancehelper_endsWith(instrText, "\""))
			{
				instrText = java.lang.String.instancehelper_substring(instrText, 1, java.lang.String.instancehelper_length(instrText) - 1);
			}
			((net.obteren.format.postscript.PostScriptPageWriter)pageWriter).writeCommand(instrText);
		}

		[IKVM.Attributes.HideFromJava]
		static PostScriptOutputBuilder()
		{
			net.obteren.format.graphics2D.Graphics2DOutputBuilder.__clinit();
		}
	}
}
