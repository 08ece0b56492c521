/*
 * Declares two small holder types nested in TocIndexHandler that bundle document elements into
 * fixed groupings. One ties a table-of-contents field to a section and a paragraph, and the other
 * ties an index field to a paragraph.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.xmlreport.layout
{
    public class TocIndexHandler : java.lang.Object
    {
        /// <summary>
        /// Holds a TOC field, its section and a paragraph, stored by the ThreeTuple base in the
        /// order field, section, paragraph.
        /// </summary>
        [global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
        [SignatureAttribute("Lnet/obteren/util/ThreeTuple<Lnet/obteren/document/element/field/ElementFieldTOC;Lnet/obteren/document/element/ElementSection;Lnet/obteren/document/element/ElementPara;>;")]
        internal class TOCParaTuple : net.obteren.util.ThreeTuple
        {
            /// <summary>
            /// Passes a, b and c straight to the base in that order and adds no checks of its own.
            /// </summary>
            [LineNumberTable(new byte[] {
                159, 177, 107
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public TOCParaTuple(net.obteren.document.element.field.ElementFieldTOC a, net.obteren.document.element.ElementSection b, net.obteren.document.element.ElementPara c) : base(a, b, c)
            {
            }
        }

        /// <summary>
        /// Pairs an index field with a paragraph, stored by the TwoTuple base with the field first.
        /// </summary>
        [global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
        [SignatureAttribute("Lnet/obteren/util/TwoTuple<Lnet/obteren/document/element/field/ElementFieldIndex;Lnet/obteren/document/element/ElementPara;>;")]
        internal class IndexParaPair : net.obteren.util.TwoTuple
        {
            /// <summary>
            /// Hands a then b to the base unchanged and adds no checks of its own.
            /// </summary>
            [LineNumberTable(new byte[] {
                159, 184, 106
            }), MethodImpl(MethodImplOptions.NoInlining)]
            public IndexParaPair(net.obteren.document.element.field.ElementFieldIndex a, net.obteren.document.element.ElementPara b) : base(a, b)
            {
            }
        }
    }
}
