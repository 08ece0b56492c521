/*
 * Stores one spreadsheet cell format as property objects: integer values for fill, font, border,
 * number format and style id, three boolean flags, and protection and alignment settings. The
 * no-argument constructor gives every field its own fresh property object. The equality methods
 * and hashCode then call each field's methods directly. setFill, setFont and setBorder swap in a
 * new IntProperty, while the remaining fields are reached only through getters that hand back the
 * stored objects. equals and hashCode cover all ten fields so that identical formats can share one
 * map key, and equalsIgnoreStyle is the same test without styleId.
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
    /// <summary>
    /// Cell format entry holding indexes of fill, font, border and number format plus protection
    /// and alignment settings; used as a key to share identical formats.
    /// </summary>
    [Implements(new string[] { "java.io.Serializable" })]
    [Serializable]
    public class XlsCellFormat : java.lang.Object, Serializable.__Interface, ISerializable
    {
        // Hashed first in hashCode, so after the nine later steps it ends up multiplied by 7 to
        // the ninth power in the combined value.
        private IntProperty fill;

        private IntProperty font;

        private IntProperty border;

        private IntProperty numFormat;

        // Checked by equals and hashed by hashCode but skipped by equalsIgnoreStyle; this class
        // has no setter for it, so it is reached only through getStyleId.
        private IntProperty styleId;

        private BoolProperty applyProtection;

        private BoolProperty quotePrefix;

        private CellProtectionProperty protection;

        private BoolProperty applyAlignment;

        // Public and mutable, yet part of equals and hashCode; changing it after the format is
        // used as a map key loses that entry.
        public CellAlignmentProperty alignment;

        // Returns the stored object itself; after a later setFont call, a reference obtained
        // earlier still holds the previous value.
        public virtual IntProperty getFont()
        {
            return this.font;
        }

        // Every field gets its own property object here, and both equality methods and hashCode
        // call methods on each field without a null check, so they rely on this constructor having
        // filled all of them.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 168, 136, 107, 107, 107, 
            107, 107, 107, 108, 107, 107, 
            107
        })]
        public XlsCellFormat()
        {
            this.fill = new IntProperty();
            this.font = new IntProperty();
            this.border = new IntProperty();
            this.numFormat = new IntProperty();
            this.styleId = new IntProperty();
            this.applyProtection = new BoolProperty();
            // Unlike the other flags, the quote prefix starts from a BoolProperty built with true.
            this.quotePrefix = new BoolProperty(true);
            this.protection = new CellProtectionProperty();
            this.applyAlignment = new BoolProperty();
            this.alignment = new CellAlignmentProperty();
        }

        // The only access to styleId in this class, since no setter exists for it.
        public virtual IntProperty getStyleId()
        {
            return this.styleId;
        }

        public virtual IntProperty getFill()
        {
            return this.fill;
        }

        public virtual IntProperty getBorder()
        {
            return this.border;
        }

        public virtual BoolProperty getApplyAlignment()
        {
            return this.applyAlignment;
        }

        public virtual BoolProperty getQuotePrefix()
        {
            return this.quotePrefix;
        }

        public virtual BoolProperty getApplyProtection()
        {
            return this.applyProtection;
        }

        public virtual CellProtectionProperty getProtection()
        {
            return this.protection;
        }

        public virtual IntProperty getNumFormat()
        {
            return this.numFormat;
        }

        // Same as equals but skips styleId, so two formats that differ only in named style still
        // match.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            70, 102, 147, 135, 117, 117, 
            117, 117, 117, 117, 117, 117, 
            149
        })]
        public virtual bool equalsIgnoreStyle(object o)
        {
            if (this == o)
            {
                return true;
            }
            // Comparing GetType values means an instance of a subclass never matches, even when
            // all its fields are equal.
            if (o == null || this.GetType() != o.GetType())
            {
                return false;
            }
            XlsCellFormat xlsCellFormat = (XlsCellFormat)o;
            // Each field of this instance is dereferenced directly, so all ten must be non-null;
            // the other format's field is passed as the argument, leaving the property's own
            // equals to decide how a null there compares.
            if (!this.border.equals(xlsCellFormat.border))
            {
                return false;
            }
            if (!this.fill.equals(xlsCellFormat.fill))
            {
                return false;
            }
            if (!this.font.equals(xlsCellFormat.font))
            {
                return false;
            }
            if (!this.numFormat.equals(xlsCellFormat.numFormat))
            {
                return false;
            }
            if (!this.applyProtection.equals(xlsCellFormat.applyProtection))
            {
                return false;
            }
            if (!this.quotePrefix.equals(xlsCellFormat.quotePrefix))
            {
                return false;
            }
            if (!this.applyAlignment.equals(xlsCellFormat.applyAlignment))
            {
                return false;
            }
            if (!this.protection.equals(xlsCellFormat.protection))
            {
                return false;
            }
            if (!this.alignment.equals(xlsCellFormat.alignment))
            {
                return false;
            }
            return true;
        }

        // Replaces the property object rather than changing it, so a property handed out by a
        // getter keeps its old value.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 183, 108
        })]
        public virtual void setFill(int fill)
        {
            this.fill = new IntProperty(fill);
        }

        // Like setFill, replaces the object; because font takes part in equals and hashCode,
        // calling this on a format already stored as a hash key leaves that entry under its old
        // hash.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 187, 108
        })]
        public virtual void setFont(int font)
        {
            this.font = new IntProperty(font);
        }

        // Replaces the border object the same way; border is part of both equality methods and of
        // hashCode, so the format's hash changes with it.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 191, 108
        })]
        public virtual void setBorder(int border)
        {
            this.border = new IntProperty(border);
        }

        public virtual CellAlignmentProperty getAlignment()
        {
            return this.alignment;
        }

        // Runs the same checks as equalsIgnoreStyle in the same order with styleId added after
        // numFormat, so any two formats equal here also pass equalsIgnoreStyle.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            89, 102, 147, 135, 117, 117, 
            117, 117, 117, 117, 117, 117, 
            117, 149
        })]
        public override bool equals(object o)
        {
            if (this == o)
            {
                return true;
            }
            if (o == null || this.GetType() != o.GetType())
            {
                return false;
            }
            XlsCellFormat xlsCellFormat = (XlsCellFormat)o;
            if (!this.border.equals(xlsCellFormat.border))
            {
                return false;
            }
            if (!this.fill.equals(xlsCellFormat.fill))
            {
                return false;
            }
            if (!this.font.equals(xlsCellFormat.font))
            {
                return false;
            }
            if (!this.numFormat.equals(xlsCellFormat.numFormat))
            {
                return false;
            }
            if (!this.styleId.equals(xlsCellFormat.styleId))
            {
                return false;
            }
            if (!this.applyProtection.equals(xlsCellFormat.applyProtection))
            {
                return false;
            }
            if (!this.quotePrefix.equals(xlsCellFormat.quotePrefix))
            {
                return false;
            }
            if (!this.applyAlignment.equals(xlsCellFormat.applyAlignment))
            {
                return false;
            }
            if (!this.protection.equals(xlsCellFormat.protection))
            {
                return false;
            }
            if (!this.alignment.equals(xlsCellFormat.alignment))
            {
                return false;
            }
            return true;
        }

        // Combines the same ten fields as equals with multiplier 7; for fields hashing to 1 and 2
        // the first two steps give 7 * 1 + 2 = 9. Overflow just wraps.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            109, 108, 112, 112, 112, 112, 
            112, 112, 112, 112, 112
        })]
        public override int hashCode()
        {
            int hash = this.fill.hashCode();
            hash = 7 * hash + this.font.hashCode();
            hash = 7 * hash + this.border.hashCode();
            hash = 7 * hash + this.numFormat.hashCode();
            // styleId is hashed here, so two formats that equalsIgnoreStyle treats as the same may
            // still land in different hash buckets.
            hash = 7 * hash + this.styleId.hashCode();
            hash = 7 * hash + this.applyProtection.hashCode();
            hash = 7 * hash + this.quotePrefix.hashCode();
            hash = 7 * hash + this.protection.hashCode();
            hash = 7 * hash + this.applyAlignment.hashCode();
            return 7 * hash + this.alignment.hashCode();
        }

        // Lets an instance be passed where the IKVM Serializable wrapper type is expected by
        // storing this object in a new wrapper value.
        [HideFromJava]
        public static implicit operator Serializable(XlsCellFormat a)
        {
            Serializable result;
            result.__n419d09ce27d40ccf8a2fb2a7 = a;
            return result;
        }

        // Protected and virtual so a subclass can change what is written; the explicit
        // ISerializable method below only forwards to it.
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

        // Called by .NET deserialization; it does not run the public constructor, so the fields
        // are filled only by what the IKVM runtime reads back.
        [HideFromJava]
        protected XlsCellFormat(SerializationInfo _param1, StreamingContext _param2)
        {
            ikvm.@internal.Serialization.readObject(this, _param1);
        }
    }
}
