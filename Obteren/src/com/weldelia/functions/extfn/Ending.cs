/*
 * Implements functions that return the leading run of a sequence, stopping at the first item for
 * which a supplied predicate returns true. call takes the input sequence and the predicate
 * function and wraps an EndingIterator in a LazySequence, so the predicate runs only as a consumer
 * pulls items. Subclasses choose only whether the matching item itself is returned: ItemsBefore
 * leaves it out and ItemsUntil keeps it. For input (1, 2, 3, 4) with a predicate testing . = 3,
 * ItemsBefore yields 1, 2 and ItemsUntil yields 1, 2, 3.
 */
using com.weldelia.functions.extfn;
using java.io;
using java.lang;
using java.util;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.value;
#pragma warning disable 109

namespace com.weldelia.functions.extfn
{
    
    public abstract class Ending : SystemFunction
    {
        
        public Ending() : 
                base()
        {
        }
        
        public override Sequence call(XPathContext context, Sequence[] arguments)
        {
            Sequence base_Renamed = arguments[0];
            // Only the first item of the second argument is used, and it must be a Function.
            Function end = (Function)arguments[1].head();
            return new LazySequence(new Ending.EndingIterator(base_Renamed.iterate(), end, this.includeMatchingItem(), context));
        }
        
        internal class EndingIterator : Object, SequenceIterator, Closeable, AutoCloseable
        {
            
            internal EndingIterator(SequenceIterator base_, Function end, bool inclusive, XPathContext context)
            {
                this.baseIterator = base_;
                this.end = end;
                this.inclusive = inclusive;
                this.context = context;
            }
            
            public virtual Item next()
            {
                // Once finished is set, every later call returns null without touching the base
                // iterator or the predicate.
                if (this.finished)
                {
                    return null;
                }
                else
                {
                    Item nextBase = this.baseIterator.next();
                    if (nextBase == null)
                    {
                        this.finished = true;
                        return null;
                    }
                    else
                    {
                        // The predicate is called with the single item as its only argument. The
                        // first item of its result is cast to BooleanValue, so the predicate must
                        // return a boolean.
                        BooleanValue endValue = (BooleanValue)this.end.call(this.context, SequenceTool.fromItems(new Item[]
                                        {
                                            nextBase
                                        })).head();
                        if (endValue.getBooleanValue())
                        {
                            this.finished = true;
                            if (this.inclusive)
                            {
                                // In the inclusive case the matching item is returned now, and the
                                // end of the sequence is reported on the next call.
                                return nextBase;
                            }
                            else
                            {
                                // In the exclusive case the sequence ends here, so the base
                                // iterator is closed at once, before any later item is read.
                                this.baseIterator.close();
                                return null;
                            }
                        }
                        else
                        {
                            return nextBase;
                        }
                    }
                }
            }
            
            public virtual void close()
            {
                this.baseIterator.close();
            }
            
            public virtual EnumSet getProperties()
            {
                return SequenceIterator.__DefaultMethods.getProperties(this);
            }
            
            public virtual void forEachOrFail(ItemConsumer action)
            {
                SequenceIterator.__DefaultMethods.forEachOrFail(this, action);
            }
            
            public virtual GroundedValue materialize()
            {
                return SequenceIterator.__DefaultMethods.materialize(this);
            }
            
            void System.IDisposable.Dispose()
            {
                this.close();
            }
            
            private SequenceIterator baseIterator;
            
            private Function end;
            
            private bool inclusive;
            
            private XPathContext context;
            
            private bool finished;
        }

        /// <summary>
        /// Decides whether the item that satisfies the predicate is part of the result.
        /// </summary>
        protected internal abstract bool includeMatchingItem();

        public class ItemsBefore : Ending
        {
            
            public ItemsBefore() : 
                    base()
            {
            }
            
            protected internal override bool includeMatchingItem()
            {
                return false;
            }
            
            public override string getStreamerName()
            {
                return "saxon:ItemsBefore";
            }
        }

        public class ItemsUntil : Ending
        {
            
            public ItemsUntil() : 
                    base()
            {
            }
            
            protected internal override bool includeMatchingItem()
            {
                return true;
            }
            
            public override string getStreamerName()
            {
                return "saxon:ItemsUntil";
            }
        }
    }
}
