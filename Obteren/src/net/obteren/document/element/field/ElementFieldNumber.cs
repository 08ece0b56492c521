using System;
using System.Resources;
using ikvm.runtime;
using Number = java.lang.Number;
using Throwable = java.lang.Throwable;
using ArrayIndexOutOfBoundsException = java.lang.ArrayIndexOutOfBoundsException;
using Character = java.lang.Character;
using Exception = java.lang.Exception;
using IllegalAccessException = java.lang.IllegalAccessException;
using IllegalArgumentException = java.lang.IllegalArgumentException;
using Long = java.lang.Long;
using Object = java.lang.Object;
using RuntimeException = java.lang.RuntimeException;
using StringBuilder = java.lang.StringBuilder;
using AssertException = net.obteren.util.AssertException;
using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using StreamingContext = System.Runtime.Serialization.StreamingContext;
namespace net.obteren.document.element.field
{
    /// <summary>
    /// Base for fields that print a number, either through a style code or through a DecimalFormat
    /// pattern when numFormat is USE_FORMAT.
    /// </summary>
    [Serializable]
    public abstract class ElementFieldNumber : ElementField
    {
        // Class initialisation (the IKVM static-init hook callers trigger).
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
        public static void __clinit()
        {
        }

        public ElementFieldNumber() :
        base()
        {
        }
        
        /** Pattern to format class with. */
        private string format = null;
        /** Formats the final result into a number (numFormat gives the format type if no pattern). */
        private static java.text.DecimalFormat formatter = (java.text.DecimalFormat) java.text.NumberFormat.getNumberInstance();
        /** Code specifying the format ('1','A','a','I','i') or -1 if the 'pattern' attribute holds a Pattern string. */
        protected internal int numFormat = 2;
        /** Value for case where code is '-1'/use format. */
        public const int USE_FORMAT = - 1;
        
        /**
         * Copy Constructor. For a given Element, this instantiates a duplicate of that element in full (independent of
         * the original). Duplicates always has values possibly inherited from parent nodes as direct formatting and does
         * not have a parent node.
         *
         * @param src The original Element to be copied.
         * @param copyMode How the element should be copied.
         */
        protected internal ElementFieldNumber(ElementFieldNumber src, int copyMode) :
        base(src, copyMode)
        {
            // This default is immediately replaced by the source's value.
            this.numFormat = 2;
            this.numFormat = src.numFormat;
            this.format = src.format;
        }
        
        /**
         * Creates a number field from its instruction. A "\* Arabic|roman|ROMAN|alphabetic|ALPHABETIC|ArabicDash"
         * switch picks the style code; a "\# pattern" switch makes the number use that DecimalFormat pattern. With
         * neither the number prints as plain decimal.
         */
        protected internal ElementFieldNumber(bool isSimple, net.obteren.document.element.ElementChar charField, string instrText,
                                              net.obteren.document.ListBody body) :
        base(isSimple, charField, instrText, body)
        {
            string[] opts = parseOptions(instrText);
            for (int i = 1; i < opts.Length - 1; i++)
            {
                if (opts[i].Equals("\\#"))
                {
                    this.format = opts[++i];
                    this.numFormat = USE_FORMAT;
                }
                else if (opts[i].Equals("\\*"))
                {
                    string style = opts[++i];
                    // The case of the name decides the case of letters and numerals, as in Word.
                    if (style.Equals("roman"))
                        this.numFormat = net.obteren.document.element.word.NumberFormatProperty.FORMAT_LOWER_ROMAN;
                    else if (style.Equals("ROMAN") || style.Equals("Roman"))
                        this.numFormat = net.obteren.document.element.word.NumberFormatProperty.FORMAT_UPPER_ROMAN;
                    else if (style.Equals("alphabetic"))
                        this.numFormat = net.obteren.document.element.word.NumberFormatProperty.FORMAT_LOWER_LETTER;
                    else if (style.Equals("ALPHABETIC") || style.Equals("Alphabetic"))
                        this.numFormat = net.obteren.document.element.word.NumberFormatProperty.FORMAT_UPPER_LETTER;
                    else if (style.Equals("Arabic", System.StringComparison.OrdinalIgnoreCase))
                        this.numFormat = net.obteren.document.element.word.NumberFormatProperty.FORMAT_DECIMAL;
                    // Other \* switches (MERGEFORMAT, CHARFORMAT, Upper...) leave the number style alone.
                }
            }
        }

        /**
         * Builds the field from its stored state; a missing code keeps plain decimal.
         */
        protected internal ElementFieldNumber(net.obteren.document.atweb.ElementFieldNumberFields fields) :
        base(fields)
        {
            if (fields.numFormat != null)
                this.numFormat = fields.numFormat.intValue();
            this.format = fields.format;
        }

        [IKVM.Attributes.HideFromJava]
        protected ElementFieldNumber(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
        base(info, context)
        {
        }

        /**
         * Returns the formatting pattern (or null if style is used).
         *
         * @return Pattern or null if style is not null.
         */
        public virtual string getFormat()
        {
            return this.format;
        }
        
        /**
         * Returns the formatting style or null if a pattern is used. Return constant seg2StyleXxx from FieldNumber.
         *
         * @return Style or null.
         */
        public virtual int getNumFormat()
        {
            return this.numFormat;
        }
        
        /**
         * Formats the number (page or whatever) using the format code, or the pattern if the code is USE_FORMAT.
         *
         * @param num       Number.
         * @return String.
         */
        protected internal virtual string formatNumber(int num)
        {
            // Any code other than -1 goes to the style formatter, and the pattern is then ignored.
            if (this.numFormat != -1)
                return net.obteren.document.element.word.NumberFormatProperty.formatNumber(this.numFormat, num);
            
            // The formatter is static and shared, and applyPattern changes it in place, so the pattern
            // and the format call are held together under a lock on the formatter.
            // A null pattern here lets applyPattern fail.
            lock (ElementFieldNumber.formatter)
            {
                ElementFieldNumber.formatter.applyPattern(this.format);
                // The int is widened to long before formatting; the value itself is unchanged.
                return ElementFieldNumber.formatter.format(num);
            }
        }
        
        /**
         * Returns true if this is a dynamic field (if setResult can benefit from the Element and Document parameters on
         * the call), or false if it is a non-dynamic static field (eg: hyperlinks).
         *
         * <p>We can't rely on doing things like setting dynamic fields to specific DOC_REFER_xxx in case a dynamic field
         * is not initialized, so setting a non-dynamic field may suppress it unless REFER is specified).</p>
         *
         * <p>Also, if this is a dynamic field but not nested field (eg hyperlink INCLUDETEXT) the result of setResult
         * may be cached when originally loaded (since setResult is called when the page is formatted).</p>
         *
         * @return true if this is a dynamic field, false if it is a non-dynamic static field.
         */
        public override bool isDynamic()
        {
            return true;
        }
        
        /**
         * Determines if this Element is identical to that. If so, it equals method it returns true.
         *
         * @return true if this object is equivalent to that.
         */
        public override bool equals(System.Object obj)
        {
            if (!(obj is ElementFieldNumber))
                return false;
            
            // ignore text
            if (!base.equals(obj))
                return false;
            // The format pattern is not compared, so two fields that differ only by pattern are
            // treated as equal.
            return ((ElementFieldNumber) obj).numFormat == this.numFormat;
        }
        
        /**
         * Compute a hash code for this Element.
         *
         * @return A hash code for this object.
         */
        public override int hashCode()
        {
            // Consistent with equals, because only numFormat is mixed in on top of the base hash.
            return base.hashCode() ^ this.numFormat;
        }
        
        /**
         * Used for debugging: gives a basic textual description of the object.
         *
         * @return The String representing this object.
         */
        public override string toString()
        {
            return new StringBuilder().append(base.toString()).append(", numFmt:").append(this.numFormat).toString();
        }
    }
}
