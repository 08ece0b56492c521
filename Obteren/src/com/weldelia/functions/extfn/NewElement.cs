/*
 * Declares, inside NewElement, an item consumer that appends each accepted item to the
 * ComplexContentOutputter given at construction.
 */
using com.weldelia.functions.extfn;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.functions;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.tree.util;
using net.sf.saxon.value;
namespace com.weldelia.functions.extfn
{
    /**
     * Implementation of the saxon:new-element extension.
     */

    public partial class NewElement : SystemFunction
    {

        [System.Runtime.CompilerServices.SpecialName]
        private sealed class ItemAppender : ItemConsumer
        {
            private readonly ComplexContentOutputter cco;

            internal ItemAppender(ComplexContentOutputter complexContentOutputter)
            {
                this.cco = complexContentOutputter;
            }

            /// <summary>
            /// Items are appended one at a time, in the order they arrive.
            /// </summary>
            public void accept(Item item)
            {
                cco.append(item);
            }
        }
    }
    }
