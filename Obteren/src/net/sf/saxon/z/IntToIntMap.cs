/*
 * A map from int keys to int values with a settable default value, an IntIterator over its keys,
 * and find and remove that return booleans.
 */
using IKVM.Attributes;

namespace net.sf.saxon.z {
    public interface IntToIntMap {
        void put(int i1, int i2);

        int get(int i);

        int getDefaultValue();

        int size();

        bool find(int i);

        void setDefaultValue(int i);

        void clear();

        bool remove(int i);

        IntIterator keyIterator();
    }
}
