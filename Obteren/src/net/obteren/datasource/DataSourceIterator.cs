/*
 * A Java Iterator that is also Serializable. It adds position queries (getIndex, getCount,
 * isFirst, isLast), getNode by int index, getResultSet, its forEach tag, clone and close.
 */
using System;
using IKVM.Attributes;

namespace net.obteren.datasource {
    [Implements(new string[] {"java.util.Iterator", "java.io.Serializable"})]
    public interface DataSourceIterator : java.util.Iterator, java.io.Serializable.__Interface {

        bool hasNext();

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        void close();

        object next();

        // getNode declares NoSuchElementException, the exception a Java Iterator's next throws
        // when no element is left.
        [Throws(new string[] {"java.util.NoSuchElementException"})]
        net.obteren.datasource.DataSourceNode getNode(int i);

        // UnsupportedOperationException is the standard way to refuse the optional Iterator
        // remove.
        [Throws(new string[] {"java.lang.UnsupportedOperationException"})]
        void remove();

        // The position queries, close and getResultSet declare DataSourceException, while hasNext
        // and next declare none.
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        int getIndex();

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        int getCount();

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        bool isFirst();

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        bool isLast();

        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        object getResultSet();

        // The forEach tag the iterator loops for.
        net.obteren.tags.ForEachTag getTag();

        net.obteren.datasource.DataSourceIterator clone();
    }
}
