/*
 * Reports message counts held by an XSLT controller. With an empty argument it sums every counter
 * in the controller's map; otherwise it returns the count stored under the given QName, or zero
 * when that name has none. Under a controller that is not an XsltController it returns zero.
 */
using java.lang;
using java.util;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.value;
namespace com.weldelia.functions.extfn
{
    /**
     * saxon:message-count
     */

    public class MessageCount : SystemFunction
    {
        public virtual net.sf.saxon.value.IntegerValue call(XPathContext context, Sequence[] arguments)
        {
            net.sf.saxon.Controller controller = context.getController();
            if (!(controller is XsltController))
            {
                return Int64Value.ZERO;
            }

            java.util.Map result = ((XsltController)controller).getMessageCounters();

            QNameValue qname = (QNameValue)arguments[0].head();
            if (qname == null)
            {
                // Counts are summed in a long so that many int counters cannot overflow; for
                // example, counters 3 and 4 give 7.
                long count = 0;
                for (Iterator iter = result.values().iterator(); iter.hasNext();)
                {
                    int val = ((Integer)iter.next()).intValue();
                    count += (long)val;
                }
                return new Int64Value(count);
            }

            Integer count1 = (Integer)result.get(qname.getStructuredQName());
            int res = count1 != null ? count1.intValue() : 0;
            return new Int64Value(res);

        }



    }
    }
