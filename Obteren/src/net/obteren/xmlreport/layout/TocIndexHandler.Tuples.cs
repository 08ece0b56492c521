using net.obteren.document.element;
using net.obteren.document.element.field;
using net.obteren.util;


namespace net.obteren.xmlreport.layout {
    public partial class TocIndexHandler {
        /// <summary>
        /// Holds an index field with the paragraph it was found in; the base TwoTuple carries both
        /// values and adds no typing of its own.
        /// </summary>
        internal class IndexParaPair : TwoTuple {
            public IndexParaPair(ElementFieldIndex ele, ElementPara para)
                : base(ele, para) {
            }

            /// <summary>The index field.</summary>
            internal object index {
                get { return first; }
            }
        }

        /// <summary>
        /// ElementFieldTOC, ElementSection and ElementPara trio for TOC fields found. The first is the field.
        /// </summary>
        internal class TOCParaTuple : ThreeTuple {
            /// <summary>
            /// Order matters: the base ThreeTuple keeps field, section and paragraph in this
            /// position.
            /// </summary>
            public TOCParaTuple(ElementFieldTOC fld, ElementSection sec, ElementPara par)
                : base(fld, sec, par) {
            }

            /// <summary>The field, its section and its paragraph.</summary>
            internal object toc {
                get { return first; }
            }

            internal object sect {
                get { return second; }
            }

            internal object para {
                get { return third; }
            }
        }
    }
}
