/*
 * A set of ints with contains, add and remove, plus union, intersect and except that each return
 * an IntSet. It offers both copy and mutableCopy, with isMutable to ask a set whether it can be
 * changed, and iterates through an IntIterator.
 */
using IKVM.Attributes;

namespace net.sf.saxon.z {
    public interface IntSet {
        bool contains(int i);

        bool add(int i);

        bool remove(int i);

        [Modifiers(Modifiers.Public)]
        bool containsAll(IntSet other);

        int size();

        IntIterator iterator();

        IntSet copy();

        [Modifiers(Modifiers.Public)]
        IntSet union(IntSet other);

        bool isEmpty();

        [Modifiers(Modifiers.Public)]
        IntSet intersect(IntSet other);

        [Modifiers(Modifiers.Public)]
        IntSet except(IntSet other);

        IntSet mutableCopy();

        [Modifiers(Modifiers.Public)]
        bool isMutable();

        void clear();
    }
}
