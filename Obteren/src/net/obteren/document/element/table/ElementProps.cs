/*
 * Abstract base for the width settings of a table element's properties, holding a width property
 * together with a width in twips. Subclasses supply the owning document header, cell, row, table,
 * paragraph, style and sub-list. The setters keep the two widths in step: when the width type is
 * 'd', the width value and the twips value are set to the same number. Equality, hashing, copying
 * and assign use only these two width fields.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

namespace net.obteren.document.element.table
{
    [Implements(new string[] {"net.obteren.document.IPropParent", "java.io.Serializable"})]
    [Serializable]
    public abstract class ElementProps : java.lang.Object, net.obteren.document.IPropParent, java.io.Serializable.__Interface, ISerializable
    {
        public TableWidthProperty width;
        
        // Twips width kept next to `width`. `setWidth` and `setWidthAndTwips` synchronise it for
        // type 'd', but `setWidthTwips` changes it alone.
        private int widthTwips;
        protected internal net.obteren.document.IPropParent propParent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(new byte[] {
            159, 190, 136, 107
        })]
        protected internal ElementProps()
        {
            // `widthTwips` starts at 0 here.
            width = new TableWidthProperty();
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] {
            3, 104, 113, 108
        })]
        public ElementProps(ElementProps src)
        {
            // A new width object is built, so later changes do not reach `src`; `propParent` is
            // not copied.
            width = new TableWidthProperty(src.width);
            widthTwips = src.widthTwips;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(new byte[] {
            113, 104, 130, 103, 110, 98
        })]
        public override bool equals(object obj)
        {
            // Only the two width fields are compared, the same fields `hashCode` uses, so
            // subclasses with equal widths compare equal.
            if (!(obj is ElementProps))
            {
                return false;
            }
            ElementProps other = (ElementProps)obj;
            if (widthTwips != other.widthTwips)
            {
                return false;
            }
            return other.width.equals(width);
        }

        [HideFromJava]
        public abstract DocHeader getDocHeader();

        // The elements these properties belong to (as far as they belong to one).
        public abstract ElementCell getCell();

        public abstract ElementRow getRow();

        public abstract ElementTable getTable();

        public abstract net.obteren.document.element.ElementPara getPara();

        [LineNumberTable(new byte[] {
            31, 109, 103, 127, 13, 63, 7
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TableWidthProperty getCalculatedWidth()
        {
            // A set width is returned as the same instance. An unset one yields a new property
            // whose missing type defaults to 'd' and missing width to 0, e.g. type null and width
            // null give ('d', 0).
            return (!width.isSet()) ? new TableWidthProperty(java.lang.Character.valueOf((width.getType() == null) ? 'd' : width.getType().charValue()), java.lang.Integer.valueOf((width.getWidth() == null) ? 0 : width.getWidth().intValue())) : width;
        }

        public virtual int getWidthTwips()
        {
            return widthTwips;
        }

        [LineNumberTable(new byte[] {
            64, 103, 127, 2, 125
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setWidthAndTwips(int twipsWidth)
        {
            widthTwips = twipsWidth;
            // Only for type 'd' is the width value replaced by the twips, e.g. 1440 twips gives
            // ('d', 1440); for other types only `widthTwips` changes.
            if (width.getType() != null && width.getType().charValue() == 'd')
            {
                width = new TableWidthProperty(java.lang.Character.valueOf('d'), java.lang.Integer.valueOf(widthTwips));
            }
        }

        [HideFromJava]
        public abstract string getStyleOrDefault();

        [HideFromJava]
        public abstract bool isSubList();

        [HideFromJava]
        public abstract net.obteren.document.ParaSubList getSubList();

        // The width property is left as is, so a 'd' width can differ from `widthTwips`
        // afterwards.
        public virtual void setWidthTwips(int twipsWidth)
        {
            widthTwips = twipsWidth;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(new byte[] {
            76, 99, 109, 99, 109, 109, 112, 108
        })]
        public virtual void setWidth(java.lang.Character type, java.lang.Integer typeWidth)
        {
            // A null argument keeps the current part, so `setWidth(null, 720)` changes only the
            // value; with type 'd' this also sets `widthTwips` to 720.
            if (type == null)
            {
                type = width.getType();
            }
            if (typeWidth == null)
            {
                typeWidth = width.getWidth();
            }
            width = new TableWidthProperty(type, typeWidth);
            if (type != null && type.charValue() == 'd' && typeWidth != null)
            {
                widthTwips = typeWidth.intValue();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable((ushort)141)]
        public virtual bool isSet()
        {
            return width.isSet();
        }

        [LineNumberTable((ushort)180), MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode()
        {
            // Built from the same fields `equals` compares, keeping equal objects at equal hash
            // codes.
            return widthTwips * 17 ^ width.hashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] {
            15, 113, 108
        })]
        public virtual void assign(ElementProps src)
        {
            // Same copying as the copy constructor but into an existing instance; `propParent` is
            // kept.
            width = new TableWidthProperty(src.width);
            widthTwips = src.widthTwips;
        }

        [LineNumberTable((ushort)189), MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            return width.toString();
        }

        // Nothing is cached at this level; subclasses can override this.
        public virtual void clearCache()
        {
        }

        [HideFromJava]
        public static implicit operator java.io.Serializable(ElementProps props)
        {
            return java.io.Serializable.Cast(props);
        }

        [SecurityCritical, HideFromJava]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Field writing goes through the runtime serialization helper; the protected
            // constructor below reads the fields back with the matching helper.
            ikvm.@internal.Serialization.writeObject(this, info);
        }

        void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
        {
            this.GetObjectData(p0, p1);
        }

        [HideFromJava]
        protected ElementProps(SerializationInfo info, StreamingContext context)
        {
            ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
