/*
 * Defines two small holder types nested in TocIndexHandler that bundle document elements. One
 * pairs an index field with a paragraph, and the other groups a table-of-contents field with a
 * section and a paragraph; each passes its arguments straight to a tuple base class.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.xmlreport.layout
{
    public class TocIndexHandler : java.lang.Object
    {
        /// <summary>
        /// Pairs an index field with a paragraph. The Signature attribute records the tuple's
        /// element types, because the base type is named here without type arguments.
        /// </summary>
        [Signature("Lnet/obteren/util/TwoTuple<Lnet/obteren/document/element/field/ElementFieldIndex;Lnet/obteren/document/element/ElementPara;>;")]
        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        internal class IndexParaPair : net.obteren.util.TwoTuple
        {
            [LineNumberTable(new byte[] { 159, 186, 106 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public IndexParaPair(net.obteren.document.element.field.ElementFieldIndex index, net.obteren.document.element.ElementPara para)
                : base(index, para)
            {
            }
        }

        /// <summary>
        /// Holds the table-of-contents field, section and paragraph in that tuple order.
        /// </summary>
        [Signature("Lnet/obteren/util/ThreeTuple<Lnet/obteren/document/element/field/ElementFieldTOC;Lnet/obteren/document/element/ElementSection;Lnet/obteren/document/element/ElementPara;>;")]
        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        internal class TOCParaTuple : net.obteren.util.ThreeTuple
        {
            [LineNumberTable(new byte[] { 159, 179, 107 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public TOCParaTuple(net.obteren.document.element.field.ElementFieldTOC toc, net.obteren.document.element.ElementSection section, net.obteren.document.element.ElementPara para)
                : base(toc, section, para)
            {
            }
        }
    }
}
