/*
 * Turns a delimited list of option phrases into a set of lowercase keys, then answers yes or no
 * for each known error-handling option. The constructor fills the map once, and every query only
 * checks whether a fixed phrase is present as a key.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.tags
{
    // Error handling.
    public class ErrorHandling : java.lang.Object
    {
        [LineNumberTable(new byte[] { 159, 170, 232, 57, 235, 73, 127, 11, 105, 121, 62, 168 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ErrorHandling(string a)
        {
            this.flags = new java.util.HashMap();
            string k = a;
            object semicolon = ";";
            java.lang.CharSequence charSequence = java.lang.CharSequence.Cast(semicolon);
            // Any semicolon makes semicolons the separator, otherwise commas are used, so "a; b,
            // c" gives the two items "a" and "b, c".
            string regex = (!java.lang.String.instancehelper_contains(k, charSequence) ? "," : ";");
            foreach (string text in java.lang.String.instancehelper_split(a, regex))
            {
                // Lowercasing and trimming make "Ignore type error , Node must exist" yield the
                // keys "ignore type error" and "node must exist"; only the presence of a key
                // matters, since every value is true.
                this.flags.put(java.lang.String.instancehelper_trim(java.lang.String.instancehelper_toLowerCase(text)), java.lang.Boolean.valueOf(true));
            }
        }

        [LineNumberTable(92)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool hasValue(string a)
        {
            // Only the query is lowercased, not trimmed, so it matches the stored keys only
            // because the fixed phrases have no surrounding spaces.
            return this.flags.containsKey(java.lang.String.instancehelper_toLowerCase(a));
        }

        [Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/Boolean;>;")]
        private java.util.Map flags;

        [LineNumberTable(43)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ignoreType()
        {
            return this.hasValue("Ignore type error");
        }

        [LineNumberTable(52)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ignoreFormatting()
        {
            return this.hasValue("Ignore formatting error");
        }

        [LineNumberTable(61)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ignoreSelect()
        {
            return this.hasValue("Ignore select error");
        }

        [LineNumberTable(70)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool nodeMustExist()
        {
            return this.hasValue("Node must exist");
        }

        [LineNumberTable(79)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool nodeMustNotReturnNull()
        {
            return this.hasValue("Node must not return NULL");
        }

        [LineNumberTable(88)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool reportError()
        {
            // This phrase matches the input text in any letter case.
            return this.hasValue("Treat warning as error");
        }
    }
}
