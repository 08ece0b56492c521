/*
 * An iterator over primitive int values, with hasNext and next as in a Java Iterator.
 */
using IKVM.Attributes;

namespace net.sf.saxon.z {
    public interface IntIterator {
        bool hasNext();
        int next();
    }
}
