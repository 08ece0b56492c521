/*
 * Builds the whole-table part of a table style. The start step creates a fresh TableStyle on the
 * parser and points dispatch at ppt_wholeTblMap. The child handlers then fill pp.tableStyleOn
 * while it is current, and the end step stores it in pp.tableStylesOn. The end step stores
 * whatever tableStyleOn holds at that moment, so it depends on the start step having run first.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.env.xml;
using net.obteren.format;
using ikvm.runtime;

namespace net.obteren.format.pptx
{
    #line hidden

    /// <summary>
    /// This class shares pp.tableStyleOn with other controls. For example, ppt_topControl reads the
    /// calculated border's top side from it.
    /// </summary>
    internal class ppt_wholeTblControl : PptxControl
    {
        public static void __clinit()
        {
        }

        [LineNumberTable(1595)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_wholeTblControl()
        {
        }

        [ThrowsAttribute(new string[]
		{
			"net.obteren.format.TemplateParseException"
		})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			165, 203, 118, 112, 109
		})]
        internal override void startElement(PptxParser pp, string ln, OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            // Each wholeTbl section starts a new table style based on "Normal", which the child
            // handlers fill.
            pp.tableStyleOn = new TableStyle(pp.doc, "Normal");
            // The name set here is the same key that endElement registers the style under.
            pp.tableStyleOn.setName("wholeTable");
            pp.setProcessControl(PptxParser.ppt_wholeTblMap);
        }

        [ThrowsAttribute(new string[]
		{
			"net.obteren.env.xml.TinyException",
			"net.obteren.format.TemplateParseException"
		})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			165, 209, 120
		})]
        internal override void endElement(PptxParser pp, string ln)
        {
            // Registers the finished style under "wholeTable", replacing any entry with that name.
            pp.tableStylesOn.setTableStyle("wholeTable", pp.tableStyleOn);
        }

        /// <summary>
        /// This static constructor runs the base control's class initialiser first.
        /// </summary>
        [HideFromJava]
        static ppt_wholeTblControl() => global::net.obteren.format.pptx.PptxControl.__clinit();
    }
}
