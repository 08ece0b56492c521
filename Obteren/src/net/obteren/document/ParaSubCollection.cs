using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.document.element;
using net.obteren.env;
using net.obteren.xmlreport.xsnv;
using java.io;
using java.lang;
using java.util;
using ArrayList = java.util.ArrayList;
using String = java.lang.String;

namespace net.obteren.document
{
    /// <summary>
    /// This class is used with lists.  It is a container for sub lists.  It is from there that we know from
    /// list level to list level.
    /// </summary>
    [Implements(new[] {"java.io.Serializable"})]
    [System.Serializable]
    public class ParaSubCollection : java.lang.Object, java.io.Serializable.__Interface, ISerializable
    {
        /// <summary>
        /// The list elements.
        /// </summary>
        [Signature("Ljava/util/ArrayList<Lnet/obteren/document/ParaSubList;>;")]
        protected internal ArrayList sublist;

        [LineNumberTable(new byte[] {78, 107, 130, 135, 120, 98, 112, 127, 5, 2, 198})]
        public override bool equals(object obj)
        {
            // Uses instanceof rather than the exact class, so a subclass can equal a base
            // collection. hashCode is not overridden alongside this equals.
            if (obj == null || !(obj is ParaSubCollection))
                return false;
            var other = (ParaSubCollection) obj;
            if (sublist.size() != other.sublist.size())
                return false;
            var index = 0;
            while (index < sublist.size())
            {
                // Compares levels in order, so the same levels in a different order are unequal.
                if (!((ParaSubList) sublist.@get(index)).equals(other.sublist.@get(index)))
                    return false;
                index++;
            }
            return true;
        }

        /// <summary>
        /// Returns the number of list elements.
        /// @return number of list elements.
        /// </summary>
        [LineNumberTable((ushort) 67)]
        public virtual int getNumSublist()
        {
            return sublist.size();
        }

        /// <summary>
        /// Returns the indicated list element.
        /// </summary>
        /// <param name="index">index (0 - n) of the element to return.</param>
        /// <returns>the indicated list element.</returns>
        [LineNumberTable(new byte[] {6, 114, 98})]
        public virtual ParaSubList getSublist(int index)
        {
            // An out-of-range index returns null instead of throwing, so callers must check the
            // result.
            return index < 0 || sublist.size() <= index ? null : (ParaSubList) sublist.@get(index);
        }


        [LineNumberTable(new byte[] {38, 139, 116, 108, 119, 130, 108})]
        public override string toString()
        {
            var sb = new StringBuffer("sub:[");
            Iterator it = sublist.iterator();
            while (it.hasNext())
            {
                var ps = (ParaSubList) it.next();
                sb.append("\r\n          ").append(ps.toString());
            }
            sb.append("]}");
            return sb.toString();
        }

        /// <summary>
        /// Creates an empty list collection.
        /// </summary>
        [LineNumberTable(new byte[] {159, 170, 104, 107})]
        public ParaSubCollection()
        {
            sublist = new ArrayList();
        }


        /// <summary>
        /// Copy a list collection.
        /// </summary>
        /// <param name="src">the list to copy.</param>
        [LineNumberTable(new byte[] {159, 174, 104, 108})]
        public ParaSubCollection(ParaSubCollection src)
        {
            // Copies the source's list, so adding a level to either collection does not change the
            // other. The levels themselves are shared.
            sublist = new ArrayList(src.sublist);
        }

        /// <summary>
        /// Adds a sublist (another sublevel).
        /// </summary>
        /// <param name="list">the sublist to add.</param>
        [LineNumberTable(new byte[] {159, 185, 109})]
        public virtual void addSublist(ParaSubList list)
        {
            sublist.@add(list);
        }

        // Returns the live backing list, so changes made through it change this collection.
        public virtual java.util.Collection sublistValues()
        {
            return sublist;
        }


        [LineNumberTable(new byte[] {54, 116, 108, 104, 98, 98})]
        public virtual bool isNumbered()
        {
            // True if any level is numbered; an empty collection gives false.
            Iterator it = sublist.iterator();
            while (it.hasNext())
            {
                var ps = (ParaSubList) it.next();
                if (ps.isNumbers())
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Copies a list from another user's style sheet.
        /// </summary>
        /// <param name="list">the list we are copying to (for containing stats and header).</param>
        /// <param name="src">the sublist we are copying.</param>
        [LineNumberTable(new byte[]
        {68, 112, 114, 104, 119, 237, 60, 230, 70})]
        public virtual void assignFromStyle(ParaList list, ParaSubCollection src)
        {
            // Each level is rebuilt against the target list, so the copies belong to that list,
            // not to src's. The new levels are added after any that already exist.
            var index = 0;
            while (index < src.sublist.size())
            {
                var srcSubList = (ParaSubList) src.sublist.@get(index);
                var psl = new ParaSubList(list, srcSubList);
                // Traps when a tenth or later level is about to be added, but the add still
                // happens.
                TRAP.trap(sublist.size() >= 9);
                sublist.@add(psl);
                index++;
            }
        }

        [SecurityCritical]
        [HideFromJava]
        protected virtual void
            GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ikvm.@internal.Serialization.writeObject(this, info);
        }

        void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
        {
            GetObjectData(p0, p1);
        }

        [HideFromJava]
        protected ParaSubCollection(SerializationInfo info, StreamingContext context)
        {
            // Rebuilds the fields through the IKVM runtime, so sublist is restored from the stream
            // and not set up by the normal constructor.
            ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
