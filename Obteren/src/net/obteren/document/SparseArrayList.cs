/*
 * Holds a list of Element objects in one of two modes: a plain ArrayList, or a sparse view over a
 * source list (copyFromList) whose entries are copied in lazily. In sparse mode the backing
 * ArrayList holds only a window of logical indexes starting at indexElementZero, padded with null
 * slots. get fills an empty slot by duplicating a source entry. size and isEmpty report the source
 * list, not the window. Index-taking members first pad the window with addNullRowsIfNeeded, then
 * subtract indexElementZero to reach the backing position. Elements appended, inserted or
 * duplicated receive the list's parent through setParent.
 */
using System;
using System.ComponentModel;
using ikvm.runtime;
using IKVM.Attributes;

using net.obteren.env;
using net.obteren.util;
using net.obteren.document.element;
using net.obteren.document.element.table;

namespace net.obteren.document
{
    [Serializable]
    [SignatureAttribute("<T:Lnet/windward/document/element/Element;>Ljava/util/ArrayList<TT;>;")]
    public abstract class SparseArrayList:java.util.ArrayList
    {
		
        /// <summary>
        /// Element given to each appended, inserted or duplicated element; the sparse-mode
        /// constructor leaves it null until setParent is called.
        /// </summary>
        private net.obteren.document.element.Element parent;
        [SignatureAttribute("Ljava/util/ArrayList<TT;>;")]
        private java.util.ArrayList copyFromList;
        /// <summary>
        /// Logical index held at backing position 0, so logical index i is stored at i -
        /// indexElementZero; e.g. with 5, logical 7 sits at position 2. Only addNullRowsIfNeeded
        /// moves it, and only downward.
        /// </summary>
        private int indexElementZero;
        public override int size()
        {
            if (!isSparseArray())
                return base.size();
            // In sparse mode the reported size is the source's, however many entries have been
            // copied in so far.
            return copyFromList.size();
        }
        public override bool isEmpty()
        {
            if (!isSparseArray())
                return base.isEmpty();
            return copyFromList.isEmpty();
        }
        [SignatureAttribute("()Ljava/util/Iterator<TT;>;")]
        public override java.util.Iterator iterator()
        {
            // In sparse mode the backing list holds null padding and window-relative positions, so
            // iteration is only checked for the plain mode.
            AssertException._assert(!isSparseArray());
            return base.iterator();
        }
        [SignatureAttribute("(TT;)Z")]
        public virtual bool add(net.obteren.document.element.Element element)
        {
            // Pads the window up to logical index copyFromList.size() so the appended element
            // lands just past the source's last index.
            if (isSparseArray())
                addNullRowsIfNeeded(copyFromList.size());
            bool changed = base.add(element);
            element.setParent(parent);
            return changed;
        }
        [SignatureAttribute("(I)TT;")]
        public virtual net.obteren.document.element.Element get(int index)
        {
            // Copies the source entry in first if its slot is missing or null, so the cast below
            // sees a duplicated element rather than padding.
            copyRowsIfNeeded(index, 1);
            return (net.obteren.document.element.Element) base.get(index - indexElementZero);
        }
        [SignatureAttribute("(ITT;)V")]
        public virtual void add(int index, net.obteren.document.element.Element element)
        {
            TRAP.trap(isSparseArray());
            // Padding runs before the shift so that a logical index below the window is turned
            // into a valid backing position.
            addNullRowsIfNeeded(index);
            TRAP.trap(indexElementZero != 0);
            base.add(index - indexElementZero, element);
            element.setParent(parent);
        }
        [SignatureAttribute("(I)TT;")]
        public virtual net.obteren.document.element.Element remove(int index)
        {
            TRAP.trap(isSparseArray());
            addNullRowsIfNeeded(index);
            TRAP.trap(indexElementZero != 0);
            return (net.obteren.document.element.Element) base.remove(index - indexElementZero);
        }
        [SignatureAttribute("()Ljava/util/ListIterator<TT;>;")]
        public override java.util.ListIterator listIterator()
        {
            AssertException._assert(!isSparseArray());
            return base.listIterator();
        }
        [SignatureAttribute("(I)Ljava/util/ListIterator<TT;>;")]
        public override java.util.ListIterator listIterator(int index)
        {
            AssertException._assert(!isSparseArray());
            return base.listIterator(index);
        }
        [SignatureAttribute("(II)Ljava/util/List<TT;>;")]
        public override java.util.List subList(int fromIndex, int toIndex)
        {
            AssertException._assert(!isSparseArray());
            return base.subList(fromIndex, toIndex);
        }
        [SignatureAttribute("(Ljava/util/Collection<+TT;>;)Z")]
        public override bool addAll(java.util.Collection c)
        {
            TRAP.trap(isSparseArray());
            if (isSparseArray())
                addNullRowsIfNeeded(copyFromList.size());
            bool changed = base.addAll(c);
            
            java.util.Iterator iter = c.iterator();
            while (iter.hasNext())
            {
                net.obteren.document.element.Element obj = (net.obteren.document.element.Element) iter.next();
                obj.setParent(parent);
            }
            return changed;
        }
        public override void  removeRange(int fromIndex, int toIndex)
        {
            TRAP.trap(isSparseArray());
            copyRowsIfNeeded(fromIndex, toIndex - fromIndex);
            base.removeRange(fromIndex, toIndex);
        }
        public virtual void  setParent(net.obteren.document.element.table.ElementTable parent)
        {
            this.parent = parent;
            // Walks the backing list directly, including null padding slots in sparse mode, which
            // the null-conditional call skips.
            java.util.Iterator iter = base.iterator();
            while (iter.hasNext())
            {
                net.obteren.document.element.Element element = (net.obteren.document.element.Element) iter.next();
                element?.setParent(parent);
            }
        }
        [SignatureAttribute("(ITT;)TT;")]
        public virtual net.obteren.document.element.Element set(int index, net.obteren.document.element.Element element)
        {
            // Two pads are needed: the first extends the window downward when index lies below it;
            // the second makes it reach index itself, because padding stops just before its
            // target. E.g. indexElementZero 5 with 3 stored entries (logical 5..7), set(10): the
            // first call appends 2 nulls (to logical 9), the second appends 1, and the value goes
            // to position 5.
            addNullRowsIfNeeded(index);
            addNullRowsIfNeeded(index + 1);
            return (net.obteren.document.element.Element) base.set(index - indexElementZero, element);
        }
        private bool isSparseArray()
        {
            return copyFromList != null;
        }
        /// <summary>
        /// In plain mode this does nothing. Below the window it inserts nulls at the front and
        /// lowers indexElementZero; otherwise it appends nulls until the window ends just before
        /// index. E.g. indexElementZero 5 and 3 stored entries: index 2 inserts 3 nulls and sets
        /// indexElementZero to 2; index 10 appends 2 nulls so the window covers 5..9.
        /// </summary>
        private void  addNullRowsIfNeeded(int index)
        {
            if (!isSparseArray())
                return ;
            if (index < indexElementZero)
            {
                int moreRows = indexElementZero - index;
                while (moreRows-- > 0)
                    base.add(0, null);
                indexElementZero = index;
            }
            else
            {
                int moreRows2 = index - (indexElementZero + base.size());
                while (moreRows2-- > 0)
                    base.add(null);
            }
        }
        private void  copyRowsIfNeeded(int rawStartIndex, int numRows)
        {
            if (!isSparseArray())
                return ;
            
            // Pads first so that a start below the window gets a real backing position and index
            // is never negative.
            addNullRowsIfNeeded(rawStartIndex);
            int rawIndex = rawStartIndex;
            int index = rawIndex - indexElementZero;
            while (rawIndex < rawStartIndex + numRows)
            {
                // Only missing or null slots are filled, so an entry already copied in, possibly
                // changed since, is kept on later calls.
                if (index >= base.size() || base.get(index) == null)
                {
                    net.obteren.document.element.Element newElement = ((net.obteren.document.element.Element) copyFromList.get(rawStartIndex)).duplicate(1, 1);
                    // A slot inside the window is overwritten; one just past its end is appended,
                    // which extends the window by exactly one.
                    if (index < base.size())
                        base.set(index, newElement);
                    else
                        base.add(newElement);
                    newElement.setParent(parent);
                }
                rawIndex += 1;
                index += 1;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal static void  __clinit()
        {
        }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal SparseArrayList(net.obteren.document.element.Element parent):base()
        {
            this.parent = parent;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), SignatureAttribute("(Ljava/util/List<TT;>;Lnet/windward/document/element/Element;)V")]
        protected internal SparseArrayList(java.util.List coll, net.obteren.document.element.Element parent):base(coll)
        {
            this.parent = parent;
        }
        protected internal SparseArrayList(int initialCapacity, net.obteren.document.element.Element parent):base(initialCapacity)
        {
            this.parent = parent;
        }

		
        /// <summary>
        /// Sparse-mode constructor: nothing is copied in at first, so e.g. a 10-entry source with
        /// indexElementZero 4 gives an empty backing list while size() reports 10.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), SignatureAttribute("(Ljava/util/ArrayList<TT;>;I)V")]
        protected internal SparseArrayList(java.util.ArrayList copyFromList, int indexElementZero):base()
        {
            this.copyFromList = copyFromList;
            this.indexElementZero = indexElementZero;
        }
        [SignatureAttribute("(ILjava/util/Collection<+TT;>;)Z")]
        public override bool addAll(int index, java.util.Collection c)
        {
            TRAP.trap(isSparseArray());
            addNullRowsIfNeeded(index);
            TRAP.trap(indexElementZero != 0);
            // The elements are inserted first, then each gets the parent by walking c again.
            bool changed = base.addAll(index - indexElementZero, c);
            
            java.util.Iterator iter = c.iterator();
            while (iter.hasNext())
            {
                net.obteren.document.element.Element obj = (net.obteren.document.element.Element) iter.next();
                obj.setParent(parent);
            }
            return changed;
        }
        /// <summary>
        /// This and the following bridge members let callers using the object-typed list signatures
        /// reach the Element-typed overloads by casting; an argument that is not an Element fails
        /// the cast.
        /// </summary>
        [ModifiersAttribute(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [LineNumberTableAttribute(24)]
        public virtual object __nc97a3c00eaa05a9894f48124(int i)
        {
            return this.remove(i);
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [LineNumberTableAttribute(24)]
        public override void add(int i, object obj)
        {
            this.add(i, (net.obteren.document.element.Element) obj);
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [LineNumberTableAttribute(24)]
        public override bool add(object obj)
        {
            return this.add((net.obteren.document.element.Element) obj);
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [LineNumberTableAttribute(24)]
        public override object set(int i, object obj)
        {
            return this.set(i, (net.obteren.document.element.Element) obj);
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [LineNumberTableAttribute(24)]
        public virtual object __ncd2833f1648ea169d246a9ca(int i)
        {
            return this.get(i);
        }

        [HideFromJava]
        static SparseArrayList()
        {
            java.util.ArrayList.__n3f1040d18b54b1c2cd1e4b5e();
        }

        [HideFromJava]
        protected SparseArrayList(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b)
            : base(a, b)
        {
        }
    }
}
