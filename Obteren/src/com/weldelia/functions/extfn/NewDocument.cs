/*
 * Declares, inside NewDocument, an item consumer that forwards each item it accepts to a
 * ComplexContentOutputter. This lets a stream of items be appended as content to whatever that
 * outputter is building.
 */
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using java.lang;
using java.text;
using net.sf.saxon.type;
using java.util;
using net.sf.saxon.tree.util;
using net.sf.saxon.expr.parser;
using net.sf.saxon.expr.sort;
using net.sf.saxon.functions.registry;
using net.sf.saxon.@event;
using net.sf.saxon.ma.map;
using net.sf.saxon.lib;

namespace com.weldelia.functions.extfn
{
    /**
 * Implementation of the saxon:new-document extension
 */
    public partial class NewDocument : SystemFunction
    {

        [System.Runtime.CompilerServices.SpecialName]
        private sealed class ItemAppender : ItemConsumer
        {
            /// <summary>
            /// The outputter that receives every item is supplied at construction and is never
            /// replaced.
            /// </summary>
            private readonly ComplexContentOutputter cco;

            internal ItemAppender(ComplexContentOutputter complexContentOutputter)
            {
                this.cco = complexContentOutputter;
            }

            /// <summary>
            /// Each call appends one item, so the items end up in the order in which they are
            /// pushed.
            /// </summary>
            public void accept(Item item)
            {
                cco.append(item);
            }
        }
    }
}
