/*
 * Binds the run attributes of a defRPr element (caps, size in hundredths of a point, bold, italic,
 * baseline, lang) and its latin, ea and cs typeface elements. After binding, afterUnmarshal turns
 * the raw b and i strings into BoolProperty values. The getters work out point size, subscript and
 * superscript, and caps type. When no typeface is present, they fall back to a default Office font
 * chosen by language. The nested CharProperties binds rPr and reads defaults from a parent
 * RichRun: its bold, italic and typeface come from those defaults when its own are not set.
 */
using System;
using System.Runtime.CompilerServices;
using net.obteren.util;
using net.obteren.document;
using net.obteren.document.xml;
using net.obteren.format.drawingml.text;
using javax.xml.bind;
using javax.xml.bind.annotation;

namespace net.obteren.format.drawingml.shape
{

    [XmlRootElement(name = "defRPr")]
    public class TextRunProperties : FillableProperty
    {

        [Serializable]
        public sealed class TextCapsType : java.lang.Enum
        {

            /**
             * All characters are made uppercase
             */
            public static readonly TextCapsType ALL = new TextCapsType("ALL", 0);

            /**
             * Displayed in lower case
             */
            public static readonly TextCapsType NONE = new TextCapsType("NONE", 1);

            /**
             * Not Set
             */
            public static readonly TextCapsType NOTSET = new TextCapsType("NOTSET", 2);

            /**
             * All characters are made uppercase and displayed in small caps
             */
            public static readonly TextCapsType SMALL = new TextCapsType("SMALL", 3);

            /// <summary>
            /// Backs values(), which returns a clone so callers cannot change this array.
            /// </summary>
            private static readonly TextCapsType[] allValues = new TextCapsType[] { ALL, NONE, NOTSET, SMALL };

            [MethodImpl(MethodImplOptions.NoInlining)]
            private TextCapsType(string name, int ordinal)
                : base(name, ordinal)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static TextCapsType fromValue(string v)
            {
                // A missing cap attribute maps to NOTSET. Otherwise the text is upper-cased and
                // looked up by constant name, so "all" gives ALL and "small" gives SMALL. Text
                // that names no constant makes Enum.valueOf throw IllegalArgumentException.
                return v == null ? NOTSET : valueOf(v.ToUpper());
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static TextCapsType valueOf(string name)
            {
                return (TextCapsType)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<TextCapsType>.Value, name);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static TextCapsType[] values()
            {
                return (TextCapsType[])allValues.Clone();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string value()
            {
                // Returns the constant name, for example "SMALL", not the lower-case attribute
                // text.
                return name();
            }
        }

        [XmlAttribute(name = "cap")]
        private string cap;

        /// <summary>
        /// Kept as the raw string in hundredths of a point; getFontSizePts converts it.
        /// </summary>
        [XmlAttribute(name = "sz")]
        private string fontSize;

        /// <summary>
        /// Raw b attribute text; afterUnmarshal derives bold from it.
        /// </summary>
        [XmlAttribute(name = "b")]
        private string boldRaw;
        private BoolProperty bold;

        [XmlAttribute(name = "i")]
        private string italicRaw;
        private BoolProperty italic;

        /// <summary>
        /// Only its sign is used, by isSubScript and isSuperScript.
        /// </summary>
        [XmlAttribute(name = "baseline")]
        private int baseline;

        [XmlElement(name = "latin")]
        private TypefaceProperty latinTypeface;
        [XmlElement(name = "ea")]
        private TypefaceProperty eaTypeface;
        [XmlElement(name = "cs")]
        private TypefaceProperty csTypeface;

        /// <summary>
        /// Language code used to pick a default font when no typeface element is present.
        /// </summary>
        [XmlAttribute(name = "lang")]
        private string lang;



        public virtual string getFontSize()
        {
            return this.fontSize;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual StringProperty getTypeface()
        {
            // The search order is latin, then cs, then ea, and the first non-null typeface is
            // returned. If none is present, each call builds a new property holding the default
            // font for lang, set without marking it dirty.
            if (this.latinTypeface != null)
            {
                return this.latinTypeface;
            }
            if (this.csTypeface != null)
            {
                return this.csTypeface;
            }
            if (this.eaTypeface != null)
            {
                return this.eaTypeface;
            }
            XmlValueProperty defaultTypeface = new XmlValueProperty();
            defaultTypeface.setValueNoDirty(LanguageUtils.getDefaultOfficeFontForLang(this.lang));
            return defaultTypeface;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual double getFontSizePts()
        {
            // A size of "1800" gives 18.0 points, and an absent size gives 10.0. Text that is not
            // numeric makes parseDouble throw NumberFormatException.
            return this.fontSize == null ? 10.0 : java.lang.Double.parseDouble(this.fontSize) / 100.0;
        }


        public virtual BoolProperty isBold()
        {
            return this.bold;
        }


        public virtual BoolProperty isItalic()
        {
            return this.italic;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual StringProperty getTypefaceCDFormat(string runText)
        {
            if (this.latinTypeface != null)
            {
                // Uses the same latin, cs, ea order as getTypeface, but skips any typeface whose
                // value contains "mn-" or "+mj-", the form of theme font references such as
                // +mn-lt.
                if (!latinTypeface.getValue().Contains("mn-"))
                {
                
                    if (!latinTypeface.getValue().Contains("+mj-"))
                    {
                        return latinTypeface;
                    }
                }
            }
            if (this.csTypeface != null)
            {
                if (!this.csTypeface.getValue().Contains("mn-"))
                {
                    if (!csTypeface.getValue().Contains("+mj-"))
                    {
                        return csTypeface;
                    }
                }
            }
            if (this.eaTypeface != null)
            {
                if (!eaTypeface.getValue().Contains("mn-"))
                {
                    
                    if (!eaTypeface.getValue().Contains("+mj-"))
                    {
                        return eaTypeface;
                    }
                }
            }
            // With no lang attribute, the language is detected from the run's text.
            var language = this.lang == null ? LanguageUtils.detectLanguageWithCode(runText) : this.lang;
            XmlValueProperty defaultTypeface = new XmlValueProperty();
            defaultTypeface.setValueNoDirty(LanguageUtils.getDefaultOfficeFontForLang(language));
            return defaultTypeface;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.lang.Boolean isSubScript()
        {
            // A baseline of -25000 gives subscript; 0 gives neither subscript nor superscript.
            return java.lang.Boolean.valueOf(this.baseline < 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.lang.Boolean isSuperScript()
        {
            return java.lang.Boolean.valueOf(this.baseline > 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setFontSizePts(double fontSizePts)
        {
            // An existing size is never overwritten. For example, 12.0 stores "1200.0", which
            // getFontSizePts parses back to 12.0.
            if (this.fontSize == null)
            {
                this.fontSize = java.lang.String.valueOf(fontSizePts * 100.0);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextRunProperties()
        {
            
            // Created here so that afterUnmarshal always has objects to set values on.
            this.bold = new BoolProperty();
            this.italic = new BoolProperty();
            this.baseline = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void afterUnmarshal(Unmarshaller u, object parent)
        {
            // An absent b attribute sets bold to false without marking it dirty; an absent i
            // attribute sets italic to false.
            if (this.boldRaw == null)
            {
                bold.setValueNoDirty(false);
            }
            else
            {
                // Only the exact text "1" counts as true, so "true" gives false. This branch goes
                // through setValue, not setValueNoDirty.
                bold.setValue(boldRaw.Equals("1"));
            }
            if (this.italicRaw == null)
            {
                italic.setValueNoDirty(false);
            }
            else
            {
                italic.setValue(italicRaw.Equals("1"));
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TextCapsType getCapsType()
        {
            return TextCapsType.fromValue(this.cap);
        }



        [XmlRootElement(name = "rPr")]
        public class CharProperties : TextRunProperties
        {

            /// <summary>
            /// Comes from the parent RichRun, or is a new empty TextRunProperties; it is null until
            /// afterUnmarshal runs, so the overrides below need unmarshalling first.
            /// </summary>
            private TextRunProperties defaultProperties;



            [MethodImpl(MethodImplOptions.NoInlining)]
            public CharProperties()
            {
            }

            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override BoolProperty isBold()
            {
                // The default is used only when it is set and this run's own value is not; in
                // every other case this run's value wins.
                return this.defaultProperties.isBold().isSet() && !base.isBold().isSet() ? this.defaultProperties.isBold() : base.isBold();
            }

        
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override BoolProperty isItalic()
            {
                return this.defaultProperties.isItalic().isSet() && !base.isItalic().isSet() ? this.defaultProperties.isItalic() : base.isItalic();
            }

        
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override StringProperty getTypeface()
            {
                // The base getTypeface never returns null, since with no typeface element it
                // returns a newly built default-font property.
                return this.defaultProperties.getTypeface().isSet() && !base.getTypeface().isSet() ? this.defaultProperties.getTypeface() : base.getTypeface();
            }

        
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void afterUnmarshal(Unmarshaller u, object parent)
            {
                // Runs first so bold and italic are resolved before the defaults are attached.
                base.afterUnmarshal(u, parent);
                if (parent is RichTextBody.RichRun)
                {
                    this.defaultProperties = ((RichTextBody.RichRun)parent).getDefaultProperties();
                }
                // Covers a parent that is not a RichRun, and a RichRun that has no defaults.
                if (this.defaultProperties == null)
                {
                    defaultProperties = new TextRunProperties();
                }
            }
        }

        [Serializable]
        public class TypefaceProperty : XmlValueProperty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [XmlAttribute(name = "typeface")]
            public override string getValue()
            {
                return base.getValue();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void setValue(string setValue)
            {
                base.setValue(setValue);
                // Also stores the value in the value field, after the base setter has run.
                this.value = setValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public TypefaceProperty()
            {
            }
        }
    }
}
