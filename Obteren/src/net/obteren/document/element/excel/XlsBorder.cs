/*
 * Holds five Border edges (left, top, right, bottom and diagonal) and lets callers read each one
 * through a getter. An instance can start with default black edges, take five given edges, or copy
 * another instance. dupWithOverrides builds on the copy constructor to return a new instance in
 * which only the edges passed as non-null are replaced. equals and hashCode both treat the five
 * edges with null-aware checks, so equal instances hash alike. IKVM's internal serializer handles
 * both writing and reading the object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

using IKVM.Attributes;
using IKVM.Runtime;

using java.io;

namespace net.obteren.document.element.excel
{
    [Implements(new string[] { "java.io.Serializable" })]
    [Serializable]
    public class XlsBorder : java.lang.Object, Serializable.__Interface, ISerializable
    {
        // Any edge may be null when it is set through the five-argument constructor, and equals
        // and hashCode both allow for that.
        private Border left;

        private Border top;

        private Border right;

        private Border bottom;

        private Border diagonal;

        // Gives every edge its own Border(0, 0, ColorProperty.BLACK) instance, so no edge starts
        // out null.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 161, 104, 119, 119, 119, 
            119, 119
        })]
        public XlsBorder()
        {
            this.left = new Border(0, 0, ColorProperty.BLACK);
            this.top = new Border(0, 0, ColorProperty.BLACK);
            this.right = new Border(0, 0, ColorProperty.BLACK);
            this.bottom = new Border(0, 0, ColorProperty.BLACK);
            this.diagonal = new Border(0, 0, ColorProperty.BLACK);
        }

        public virtual Border getTop()
        {
            return this.top;
        }

        public virtual Border getBottom()
        {
            return this.bottom;
        }

        public virtual Border getLeft()
        {
            return this.left;
        }

        public virtual Border getRight()
        {
            return this.right;
        }

        // Stores the given edges as passed, with no validation, and keeps any nulls.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 169, 104, 103, 103, 103, 
            104, 104
        })]
        public XlsBorder(Border left, Border top, Border right, Border bottom, Border diagonal)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
            this.diagonal = diagonal;
        }

        // Copies references only, so the new instance shares the same Border objects as src, which
        // must be non-null.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 177, 104, 108, 108, 108, 
            108, 108
        })]
        public XlsBorder(XlsBorder src)
        {
            this.left = src.left;
            this.top = src.top;
            this.right = src.right;
            this.bottom = src.bottom;
            this.diagonal = src.diagonal;
        }

        // Leaves this instance unchanged and returns a copy in which a null argument keeps the
        // existing edge. For example, dupWithOverrides(null, t, null, null, null) yields a copy
        // whose top is t and whose other four edges are this instance's edges. Because null means
        // "keep", this method cannot clear an edge.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 186, 103, 99, 103, 99, 
            103, 99, 103, 100, 104, 100, 
            104
        })]
        public virtual XlsBorder dupWithOverrides(Border left, Border top, Border right, Border bottom, Border diagonal)
        {
            XlsBorder xlsBorder = new XlsBorder(this);
            if (left != null)
            {
                xlsBorder.left = left;
            }
            if (top != null)
            {
                xlsBorder.top = top;
            }
            if (right != null)
            {
                xlsBorder.right = right;
            }
            if (bottom != null)
            {
                xlsBorder.bottom = bottom;
            }
            if (diagonal != null)
            {
                xlsBorder.diagonal = diagonal;
            }
            return xlsBorder;
        }

        public virtual Border getDiagonal()
        {
            return this.diagonal;
        }

        // Compares the edges in the order left, top, right, bottom, diagonal and returns false at
        // the first mismatch. Two null edges count as equal, but a null edge and a non-null edge
        // do not.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            31, 102, 147, 135, 127, 8, 
            127, 8, 127, 8, 127, 8
        })]
        public override bool equals(object o)
        {
            if (this == o)
            {
                return true;
            }
            // Compares exact runtime types, so an instance of a subclass never equals an XlsBorder
            // even when all its edges match.
            if (o == null || this.GetType() != o.GetType())
            {
                return false;
            }
            XlsBorder xlsBorder = (XlsBorder)o;
            if (this.left != null)
            {
                if (!this.left.equals(xlsBorder.left))
                {
                    return false;
                }
            }
            else if (xlsBorder.left != null)
            {
                return false;
            }
            if (this.top != null)
            {
                if (!this.top.equals(xlsBorder.top))
                {
                    return false;
                }
            }
            else if (xlsBorder.top != null)
            {
                return false;
            }
            if (this.right != null)
            {
                if (!this.right.equals(xlsBorder.right))
                {
                    return false;
                }
            }
            else if (xlsBorder.right != null)
            {
                return false;
            }
            if (this.bottom != null)
            {
                if (!this.bottom.equals(xlsBorder.bottom))
                {
                    return false;
                }
            }
            else if (xlsBorder.bottom != null)
            {
                return false;
            }
            if (this.diagonal == null)
            {
                return xlsBorder.diagonal == null;
            }
            return this.diagonal.equals(xlsBorder.diagonal);
        }

        // Folds the edge hashes from left to right with multiplier 31, and a null edge contributes
        // 0. For example, if only left is non-null and its hash is 1, the steps give 31, 961,
        // 29791 and finally 923521.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            47, 119, 124, 124, 124, 124
        })]
        public override int hashCode()
        {
            int hash = (this.left == null) ? 0 : this.left.hashCode();
            hash = 31 * hash + ((this.top == null) ? 0 : this.top.hashCode());
            hash = 31 * hash + ((this.right == null) ? 0 : this.right.hashCode());
            hash = 31 * hash + ((this.bottom == null) ? 0 : this.bottom.hashCode());
            return 31 * hash + ((this.diagonal == null) ? 0 : this.diagonal.hashCode());
        }

        // Wraps this instance in the Serializable value so it can be passed where that Java
        // interface type is expected.
        [HideFromJava]
        public static implicit operator Serializable(XlsBorder a)
        {
            Serializable result;
            result.__n419d09ce27d40ccf8a2fb2a7 = a;
            return result;
        }

        // Writes the object's state through IKVM's serializer. The method is protected virtual, so
        // a subclass can override it, and the explicit ISerializable implementation below forwards
        // here.
        [SecurityCritical]
        [HideFromJava]
        protected virtual void GetObjectData(SerializationInfo _param1, StreamingContext _param2)
        {
            ikvm.@internal.Serialization.writeObject(this, _param1);
        }

        void ISerializable.GetObjectData(SerializationInfo _param1, StreamingContext _param2)
        {
            this.GetObjectData(_param1, _param2);
        }

        // This is the deserialization constructor used by .NET serialization, and it restores the
        // fields through IKVM's readObject.
        [HideFromJava]
        protected XlsBorder(SerializationInfo _param1, StreamingContext _param2)
        {
            ikvm.@internal.Serialization.readObject(this, _param1);
        }
    }
}
