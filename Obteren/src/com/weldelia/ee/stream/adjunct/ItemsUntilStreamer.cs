using System;
using System.Text;
using com.weldelia.ee.stream;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using IKVM.Attributes;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.sort;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.regex;
using net.sf.saxon.trans;
using net.sf.saxon.util;
using net.sf.saxon.value;
using java.lang;
using StringBuilder = System.Text.StringBuilder;

namespace com.weldelia.ee.stream.adjunct
{

/**
 * Adjunct class that provides filtering for the function items-until() on streamed input
 */
	public class ItemsUntilStreamer : FilterFnStreamer
	{
    /**
     * Make an item filter for this operation. All filters support the matches() method, which must be called
     * to determine whether each incoming item is to be accepted or not.
     *
     * @param context  the dynamic context of the transformation
     * @param out      output destination for the result nodes
     * @return the item filter to be used.
     * @throws net.sf.saxon.trans.XPathException
     */
    public override FilteringFeed.Filter makeFilter(XPathContext context, ItemFeed @out)
    {
      Function test = (Function)((SystemFunctionCall)getExpression()).getArg(1).evaluateItem(context);

      Sequence[] args = SequenceTool.makeSequenceArray(1);
      return new ItemsUntilFilter(args, test, context);
    }

    /**
     * Filter that accepts items up to and including the first one that satisfies the test,
     * and rejects all items after it.
     */
    internal class ItemsUntilFilter : java.lang.Object, FilteringFeed.Filter
    {
      internal bool found;
      private readonly Sequence[] args;
      private readonly Function test;
      private readonly XPathContext context;

      internal ItemsUntilFilter(Sequence[] args, Function test, XPathContext context)
      {
        this.args = args;
        this.test = test;
        this.context = context;
        found = false;
      }

      public virtual int matches(Item item, int position)
      {
        args[0] = item;
        if (found)
        {
          return 2;
        }
        bool matched = ((BooleanValue)test.call(context, args).head()).getBooleanValue();
        if (matched)
        {
          found = true;
        }
        return 1;
      }
    }
	}

}
