/*
 * Picks the character and PDF base font used to draw a checkbox marker, starting from either a
 * content-control checkbox or a text element inside a paragraph. Both overloads return null when
 * the marker is the ☒ character or the symbol text is null, and the form overload also returns
 * null for anything that is not a content-control checkbox. The font comes from the first
 * ElementChar in the owning paragraph's body, or from the checkbox's own character formatting when
 * it has no paragraph. Fonts are loaded with Identity-H encoding. A separate helper converts an
 * AWT color into an iText color.
 */
using IKVM.Attributes;
using net.obteren.document.element;
using net.obteren.document.element.content_control;
using net.obteren.format.pdf;
using System;
using System.Runtime.CompilerServices;
using BaseColor = com.itextpdf.text.BaseColor;
using BaseFont = com.itextpdf.text.pdf.BaseFont;
using FontFactory = com.itextpdf.text.FontFactory;
using Iterator = java.util.Iterator;

namespace net.obteren.util
{
    public class ITextHelpers : java.lang.Object
    {
        /// <summary>
        /// Compared against the first character of the symbol text; a match makes both overloads
        /// return null.
        /// </summary>
        public const char MS_DEFUALT_CHECKBOX = '☒';

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 177, 104, 162, 103, 103, 99, 130, 104, 104, 162, 98, 112, 109, 159, 6, 105, 124, 130, 98, 98, 155 })]
        public static CheckBoxTextWrapper determineCheckboxMarkerType(IElementFormCheckBox form)
        {
            if (!(form is ElementContentControlCheckBox))
            {
                return null;
            }
            ElementContentControlCheckBox checkBox = (ElementContentControlCheckBox)form;
            string symbol = checkBox.getCheckboxSymbol();
            if (symbol == null)
            {
                return null;
            }
            // Only the first character is kept, so a symbol of "☐x" yields a marker of "☐".
            char marker = java.lang.String.instancehelper_charAt(symbol, 0);
            if (marker == MS_DEFUALT_CHECKBOX)
            {
                return null;
            }
            // Stays null if the paragraph body holds no ElementChar, and the wrapper is then built
            // with a null font.
            BaseFont font = null;
            if (checkBox.containsPara())
            {
                ElementPara para = checkBox.getElementPara();
                Iterator iterator = para.getElementBody().iterator();
                while (iterator.hasNext())
                {
                    Element element = (Element)iterator.next();
                    if (element is ElementChar)
                    {
                        // The first ElementChar wins; the break stops later characters from
                        // overriding its font.
                        font = FontFactory.getFont(((ElementChar)element).getFontName(), "Identity-H").getBaseFont();
                        break;
                    }
                }
            }
            else
            {
                // With no paragraph, the font comes from the checkbox's own character formatting
                // instead.
                font = FontFactory.getFont(form.getCharFormatting().getFontName(), "Identity-H").getBaseFont();
            }
            return new CheckBoxTextWrapper(java.lang.String.valueOf(marker), font);
        }

        /// <summary>
        /// Copies red, green, blue and alpha (each 0 to 255) unchanged, so transparency survives
        /// the conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(28)]
        public static BaseColor itextColorFromJavaColor(java.awt.Color javaColor) => new BaseColor(javaColor.getRed(), javaColor.getGreen(), javaColor.getBlue(), javaColor.getAlpha());

        /// <summary>
        /// Overload for a plain text checkbox; the paragraph-scan logic matches the content-control
        /// branch, without the type and paragraph checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 19, 103, 99, 130, 104, 104, 162, 98, 108, 159, 5, 105, 124, 130, 98 })]
        public static CheckBoxTextWrapper determineCheckboxMarkerType(ElementText checkbox)
        {
            string text = checkbox.getText();
            if (text == null)
            {
                return null;
            }
            char marker = java.lang.String.instancehelper_charAt(text, 0);
            if (marker == MS_DEFUALT_CHECKBOX)
            {
                return null;
            }
            BaseFont font = null;
            // The cast requires the text's parent to be an ElementPara, otherwise it throws.
            ElementPara para = (ElementPara)checkbox.getParent();
            Iterator iterator = para.getElementBody().iterator();
            while (iterator.hasNext())
            {
                Element element = (Element)iterator.next();
                if (element is ElementChar)
                {
                    font = FontFactory.getFont(((ElementChar)element).getFontName(), "Identity-H").getBaseFont();
                    break;
                }
            }
            return new CheckBoxTextWrapper(java.lang.String.valueOf(marker), font);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(24)]
        public ITextHelpers() { }
    }
}
