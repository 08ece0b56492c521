/*
 * Holds boxed list-numbering counters and a current index; getListNumbers returns the counters
 * unboxed as an int array.
 */
using org.apache.commons.lang3;
using Integer = java.lang.Integer;
namespace net.obteren.xmlreport.layout
{
    public class ListNumberState
    {
        internal Integer[] listNumbers;

        internal int listIndex;

        public virtual int[] getListNumbers()
        {
            return ArrayUtils.toPrimitive(this.listNumbers);
        }
    }
}
