/*
 * Describes one spreadsheet font whose style values are boxed Java wrappers, where null stands for
 * a value that was never set. Readers such as getSize, getVertAlign and the is methods turn a null
 * into a default, while equals and hashCode compare the stored values as they are, so null and its
 * default stay different. New fonts come from the constructors, from a copy constructor that
 * deep-copies the attributes and colour, and from dupWithOverrides, which lays non-null arguments
 * over this font's values. Eight of the nine fields take part in equality and hashing, which lets
 * equal fonts be used as one map key.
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
    /// Font description where a null field means not set; accessors give defaults, and equal fonts
    /// share one spreadsheet entry.
    /// </summary>
    [Serializable]
    [Implements(new string[]
    {
        "java.io.Serializable"
    })]
    public sealed class XlsFont : java.lang.Object, Serializable.__Interface, ISerializable
    {
        // The only field the no-argument constructor fills with an object; the other constructors
        // store whatever they are given, null included.
        internal FontAttributes fontValue;

        // The seven-argument constructor always sets this to null; only the nine-argument
        // constructor and the copy constructor can give it a value.
        internal java.lang.Integer vertAlignValue;

        // Null means no size was set: getSize then reads 20, yet equals treats a null size and a
        // size of 20 as different fonts.
        internal java.lang.Integer sizeValue;

        // The copy constructor wraps this in a new ColorProperty, while dupWithOverrides and the
        // other constructors keep the reference they receive.
        internal ColorProperty colorValue;

        // The four style flags are nullable Booleans, so each has three stored states (null, true,
        // false) that equals keeps apart, while the is methods fold null into false.
        internal java.lang.Boolean boldValue;

        internal java.lang.Boolean italicValue;

        internal java.lang.Boolean strikeValue;

        internal java.lang.Boolean underlineValue;

        // Scheme is neither compared in equals nor hashed, so fonts differing only in scheme count
        // as the same font.
        internal string schemeValue;

        // C# callers read the fields through these properties; every setter is private, so code
        // outside this class changes a font only through its constructors or the internal fields.
        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public FontAttributes font
        {
            [HideFromJava]
            get
            {
                return this.fontValue;
            }
            [HideFromJava]
            private set
            {
                this.fontValue = value;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public java.lang.Integer vertAlign
        {
            [HideFromJava]
            get
            {
                return this.vertAlignValue;
            }
            [HideFromJava]
            private set
            {
                this.vertAlignValue = value;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public java.lang.Integer size
        {
            [HideFromJava]
            get
            {
                return this.sizeValue;
            }
            [HideFromJava]
            private set
            {
                this.sizeValue = value;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public ColorProperty color
        {
            [HideFromJava]
            get
            {
                return this.colorValue;
            }
            [HideFromJava]
            private set
            {
                this.colorValue = value;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public java.lang.Boolean bold
        {
            [HideFromJava]
            get
            {
                return this.boldValue;
            }
            [HideFromJava]
            private set
            {
                this.boldValue = value;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public java.lang.Boolean italic
        {
            [HideFromJava]
            get
            {
                return this.italicValue;
            }
            [HideFromJava]
            private set
            {
                this.italicValue = value;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public java.lang.Boolean strike
        {
            [HideFromJava]
            get
            {
                return this.strikeValue;
            }
            [HideFromJava]
            private set
            {
                this.strikeValue = value;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public java.lang.Boolean underline
        {
            [HideFromJava]
            get
            {
                return this.underlineValue;
            }
            [HideFromJava]
            private set
            {
                this.underlineValue = value;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public string scheme
        {
            [HideFromJava]
            get
            {
                return this.schemeValue;
            }
            [HideFromJava]
            private set
            {
                this.schemeValue = value;
            }
        }

        // Values for vertAlign; a null vertAlign reads as VERT_OFF.
        public const int VERT_OFF = 0;

        public const int VERT_SUPERSCRIPT = 1;

        public const int VERT_SUBSCRIPT = 2;

        // Example: a font built with size null returns 20, and one built with Integer 11 returns
        // 11.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(111)]
        public int getSize()
        {
            // A missing size reads as 20.
            return (this.sizeValue != null) ? this.sizeValue.intValue() : 20;
        }

        // Apart from the attributes, every field starts null, so a default font reports isBold
        // false, getSize 20 and getVertAlign 0, and equals any other font built this way whose
        // attributes compare equal.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 187, 104, 107, 103, 103, 
            103, 103, 103, 103, 103, 103
        })]
        public XlsFont()
        {
            this.fontValue = new FontAttributes();
            this.vertAlignValue = null;
            this.sizeValue = null;
            this.colorValue = null;
            this.boldValue = null;
            this.italicValue = null;
            this.strikeValue = null;
            this.underlineValue = null;
            this.schemeValue = null;
        }

        // Stores each argument by reference without copying or checking it; vertical alignment and
        // scheme are not taken and stay null.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            7, 104, 103, 103, 104, 104, 
            104, 104, 103, 103, 103
        })]
        public XlsFont(FontAttributes font, java.lang.Integer size, ColorProperty color, java.lang.Boolean bold, java.lang.Boolean italic, java.lang.Boolean strike, java.lang.Boolean underline)
        {
            this.fontValue = font;
            this.sizeValue = size;
            this.boldValue = bold;
            this.italicValue = italic;
            this.strikeValue = strike;
            this.underlineValue = underline;
            this.colorValue = color;
            this.vertAlignValue = null;
            this.schemeValue = null;
        }

        // Stores all nine arguments by reference with no copying and no checks; dupWithOverrides
        // builds its result through this constructor.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            19, 104, 103, 103, 103, 104, 
            104, 104, 104, 104, 104
        })]
        public XlsFont(FontAttributes font, java.lang.Integer vertAlign, java.lang.Integer size, ColorProperty color, java.lang.Boolean bold, java.lang.Boolean italic, java.lang.Boolean strike, java.lang.Boolean underline, string scheme)
        {
            this.fontValue = font;
            this.vertAlignValue = vertAlign;
            this.sizeValue = size;
            this.colorValue = color;
            this.boldValue = bold;
            this.italicValue = italic;
            this.strikeValue = strike;
            this.underlineValue = underline;
            this.schemeValue = scheme;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            31, 104, 113, 108, 108, 108, 
            108, 108, 118, 108, 108
        })]
        public XlsFont(XlsFont src)
        {
            // Deep copies the font attributes and colour, so the copy can change them without
            // affecting the source; other fields are shared or immutable wrappers.
            this.fontValue = new FontAttributes(src.fontValue);
            this.sizeValue = src.sizeValue;
            this.boldValue = src.boldValue;
            this.italicValue = src.italicValue;
            this.strikeValue = src.strikeValue;
            this.underlineValue = src.underlineValue;
            // The colour is passed straight to the ColorProperty copy constructor even when the
            // source colour is null.
            this.colorValue = new ColorProperty(src.colorValue);
            this.schemeValue = src.schemeValue;
            this.vertAlignValue = src.vertAlignValue;
        }

        // A null argument keeps this font's value, so an override can never unset a field.
        // Vertical alignment always comes from this font, and unlike the copy constructor,
        // attributes and colour are shared, not copied.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(99)]
        public XlsFont dupWithOverrides(FontAttributes font, java.lang.Integer size, ColorProperty color, java.lang.Boolean bold, java.lang.Boolean italic, java.lang.Boolean strike, java.lang.Boolean underline, string scheme)
        {
            // Example: on a font with size 20 and bold true, passing 12 as size and null for every
            // other argument gives a font with size 12, bold true and all remaining fields taken
            // from this one.
            return new XlsFont((font == null) ? this.fontValue : font, this.vertAlignValue, (size == null) ? this.sizeValue : size, (color == null) ? this.colorValue : color, (bold == null) ? this.boldValue : bold, (italic == null) ? this.italicValue : italic, (strike == null) ? this.strikeValue : strike, (underline == null) ? this.underlineValue : underline, (scheme == null) ? this.schemeValue : scheme);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            69, 117, 98
        })]
        public bool isBold()
        {
            // Null counts as false for all four style flags.
            return this.boldValue != null && this.boldValue.booleanValue();
        }

        // Same null rule as isBold: a missing italic flag reads as false.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            79, 117, 98
        })]
        public bool isItalic()
        {
            return this.italicValue != null && this.italicValue.booleanValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            88, 117, 98
        })]
        public bool isStrike()
        {
            return this.strikeValue != null && this.strikeValue.booleanValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            97, 117, 98
        })]
        public bool isUnderline()
        {
            return this.underlineValue != null && this.underlineValue.booleanValue();
        }

        // Example: a stored vertical alignment of 2 returns 2, and a missing one returns 0, the
        // value of VERT_OFF.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(156)]
        public java.lang.Integer getVertAlign()
        {
            // Returns a boxed value even when nothing is set, so callers never get null; that 0
            // default is not used by equals, where null and 0 differ.
            return java.lang.Integer.valueOf((this.vertAlignValue != null) ? this.vertAlignValue.intValue() : 0);
        }

        // Exact runtime type must match; null fields only equal null fields.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            111, 102, 147, 167, 127, 8, 
            127, 8, 127, 8, 127, 8, 
            127, 8, 127, 8, 127, 8, 
            159, 8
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
            // Fields are checked in the order attributes, size, colour, bold, italic, strike,
            // underline, vertical alignment, and the first mismatch returns false.
            XlsFont xlsFont = (XlsFont)o;
            if (this.fontValue != null)
            {
                if (!this.fontValue.equals(xlsFont.fontValue))
                {
                    return false;
                }
            }
            else if (xlsFont.fontValue != null)
            {
                return false;
            }
            if (this.sizeValue != null)
            {
                if (!this.sizeValue.equals(xlsFont.sizeValue))
                {
                    return false;
                }
            }
            else if (xlsFont.sizeValue != null)
            {
                return false;
            }
            if (this.colorValue != null)
            {
                if (!this.colorValue.equals(xlsFont.colorValue))
                {
                    return false;
                }
            }
            else if (xlsFont.colorValue != null)
            {
                return false;
            }
            if (this.boldValue != null)
            {
                if (!this.boldValue.equals(xlsFont.boldValue))
                {
                    return false;
                }
            }
            else if (xlsFont.boldValue != null)
            {
                return false;
            }
            if (this.italicValue != null)
            {
                if (!this.italicValue.equals(xlsFont.italicValue))
                {
                    return false;
                }
            }
            else if (xlsFont.italicValue != null)
            {
                return false;
            }
            if (this.strikeValue != null)
            {
                if (!this.strikeValue.equals(xlsFont.strikeValue))
                {
                    return false;
                }
            }
            else if (xlsFont.strikeValue != null)
            {
                return false;
            }
            if (this.underlineValue != null)
            {
                if (!this.underlineValue.equals(xlsFont.underlineValue))
                {
                    return false;
                }
            }
            else if (xlsFont.underlineValue != null)
            {
                return false;
            }
            if (this.vertAlignValue != null)
            {
                if (!this.vertAlignValue.equals(xlsFont.vertAlignValue))
                {
                    return false;
                }
            }
            else if (xlsFont.vertAlignValue != null)
            {
                return false;
            }
            return true;
        }

        // Same eight fields as equals, scheme excluded, nulls hashing as 0.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            160, 67, 119, 124, 124, 124, 
            124, 124, 124, 124
        })]
        public override int hashCode()
        {
            // Example: a font whose only non-null field is the attributes, hashing to h, yields h
            // times 31 to the seventh power, since each of the seven later steps multiplies by 31
            // and adds 0; overflow wraps.
            int hash = (this.fontValue == null) ? 0 : this.fontValue.hashCode();
            hash = 31 * hash + ((this.sizeValue == null) ? 0 : this.sizeValue.hashCode());
            hash = 31 * hash + ((this.colorValue == null) ? 0 : this.colorValue.hashCode());
            hash = 31 * hash + ((this.boldValue == null) ? 0 : this.boldValue.hashCode());
            hash = 31 * hash + ((this.italicValue == null) ? 0 : this.italicValue.hashCode());
            hash = 31 * hash + ((this.strikeValue == null) ? 0 : this.strikeValue.hashCode());
            hash = 31 * hash + ((this.underlineValue == null) ? 0 : this.underlineValue.hashCode());
            return 31 * hash + ((this.vertAlignValue == null) ? 0 : this.vertAlignValue.hashCode());
        }

        // Lets an instance be passed where the IKVM Serializable wrapper type is expected by
        // storing this object in a new wrapper value.
        [HideFromJava]
        public static implicit operator Serializable(XlsFont a)
        {
            Serializable result;
            result.__n419d09ce27d40ccf8a2fb2a7 = a;
            return result;
        }

        // The class is sealed, so writing happens directly in this explicit interface method with
        // no protected virtual hook, unlike XlsCellFormat.
        [SecurityCritical]
        [HideFromJava]
        void ISerializable.GetObjectData(SerializationInfo _param1, StreamingContext _param2)
        {
            ikvm.@internal.Serialization.writeObject(this, _param1);
        }

        // Called by .NET deserialization; the public constructors do not run, so every field, the
        // attributes included, holds only what the IKVM runtime reads back.
        [HideFromJava]
        private XlsFont(SerializationInfo _param1, StreamingContext _param2)
        {
            ikvm.@internal.Serialization.readObject(this, _param1);
        }
    }
}
