/*
 * Escapes XQuery-style text for XML output by wrapping each brace-enclosed expression in '\0'
 * markers before handing it to the inherited XML escaping. writeEscape scans the characters once
 * and tracks whether it is inside braces. Quoted strings inside braces are copied as a unit, so
 * their braces do not end the expression. The base writeEscape receives the marked buffer, not the
 * original characters.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using net.sf.saxon.serialize;
using net.sf.saxon.tree.util;

namespace com.weldelia.serialize
{
    [SourceFile("XQueryEmitter.java")]
    public class XQueryEmitter : net.sf.saxon.serialize.XMLEmitter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void alfq() { }

        [LineNumberTable(16)]
        public XQueryEmitter()
        {
        }

        /// <summary>
        /// Marks each embedded expression with '\0' before normal escaping: "{a}" becomes
        /// "\0{a\0}". A '{' followed by another '{' opens nothing.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 135, 76, 98, 122, 125, 123, 127, 9, 98, 110, 105, 98, 110, 111, 105, 134, 106, 127, 2, 102, 105, 107, 108, 105, 134, 106, 127, 2, 102, 105, 134, 234, 37, 235, 93, 127, 2 }), Throws(new string[] { "java.io.IOException", "net.sf.saxon.trans.XPathException" })]
        protected internal override void writeEscape(CharSequence chars, bool inAttribute)
        {
            // Carries across iterations whether the scan is inside an expression; a '{' seen while
            // already inside matches no branch and is copied as plain text.
            bool inBraces = false;
            // Sized to the input length, but each marker adds one character, so the buffer may
            // need to grow.
            FastStringBuffer buff = new FastStringBuffer(chars.length());
            int i = 0;
            while (i < chars.length())
            {
                char c = chars.charAt(i);
                // The lookahead means a '{' in the last position never opens an expression.
                if (!inBraces && c == '{' && i + 1 < chars.length() && chars.charAt(i + 1) != '{')
                {
                    inBraces = true;
                    buff.cat('\0');
                }
                else if (inBraces && c == '}')
                {
                    inBraces = false;
                    buff.cat('\0');
                }
                else if (inBraces && c == '"')
                {
                    // Quoted strings inside braces are copied whole, so a '}' within quotes does
                    // not close the expression.
                    buff.cat('\0');
                    i++;
                    do
                    {
                        buff.cat(c);
                        // A quote left open makes charAt run past the end of chars, so a quoted
                        // string inside braces must be closed within the same input.
                        c = chars.charAt(i++);
                    }
                    while (c != '"');
                    buff.cat('\0');
                    // Steps back so the closing quote is appended by the shared step below, after
                    // the marker.
                    i--;
                }
                else if (inBraces && c == '\'')
                {
                    // Example: "{'x}'}" becomes "\0{\0'x}\0'\0}", and the '}' inside the quotes
                    // does not close the expression.
                    buff.cat('\0');
                    i++;
                    do
                    {
                        buff.cat(c);
                        c = chars.charAt(i++);
                    }
                    while (c != '\'');
                    buff.cat('\0');
                    i--;
                }
                buff.cat(c);
                i++;
            }
            // The marked buffer is passed on in place of chars, with inAttribute unchanged.
            base.writeEscape(buff, inAttribute);
        }

        [HideFromJava]
        static XQueryEmitter()
        {
            XMLEmitter.apgk();
        }
    }
}
