/*
 * Defines a serializable report tag for a case branch that renders as <wr:case and carries the
 * nesting level given at construction. The constructor rejects a tag that is not self-contained
 * unless errors are being ignored, and every copy is made through the copy constructor. The type
 * code 23 is passed to the base constructor and to toTagText and returned by getXmlType, so these
 * three must stay equal. toString shows the inherited level and the node returned by getNode.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
namespace net.obteren.tags
{
    using dotnetUtilities;
    using net.obteren.document.element;
    using net.obteren.document.element.attributes;
    [Serializable]
    [Source("CaseTag.java")]
    public class CaseTag : BaseTag
    {
        /// <summary>
        /// Exposes the typed duplicate under the base Element return type, so a caller holding an
        /// Element still receives a CaseTag copy.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)4161)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(25)]
        public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            return duplicate(i1, i2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.tags.TagException" })]
        [LineNumberTable(new byte[] { 159, 131, 165, 108, 102, 110 })]
        public CaseTag(java.util.Map map, bool selfContained, int nestLevel, bool ignoreErrors)
            : base(map, 23, nestLevel)
        {
            bool flag = selfContained;
            bool flag2 = ignoreErrors;
            // This check runs only after the base constructor has consumed the map and nestLevel;
            // ignoreErrors set to true lets a case that is not self-contained through.
            if (!flag && !flag2)
                throw new TagException(12, this);
        }

        [LineNumberTable(new byte[] { 159, 175, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CaseTag(CaseTag caseTag)
            : base(caseTag)
        {
        }

        /// <summary>
        /// Ignores copyProps and copyBody and always returns a copy built by the copy constructor.
        /// </summary>
        [LineNumberTable(61)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CaseTag duplicate(int copyProps, int copyBody)
        {
            return new CaseTag(this);
        }

        public override string tagNodeName()
        {
            return "Case";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.tags.TagException" })]
        [LineNumberTable(81)]
        protected internal override string toText(bool obfuscatePasswords)
        {
            bool flag = obfuscatePasswords;
            return toTagText("<wr:case", 23, true, flag);
        }

        [LineNumberTable(91)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toDisplay(int type)
        {
            return toDisplay(type, "[case:");
        }

        public override int getXmlType()
        {
            return 23;
        }

        /// <summary>
        /// For level 2 and a node that prints as x, this yields &lt;wr:case[2] select=x&gt;.
        /// </summary>
        [LineNumberTable(110)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            return new java.lang.StringBuilder().append("<wr:case[").append(level)
                                                .append("] select=")
                                                .append(getNode()).append(">")
                                                .toString();
        }

        [HideFromJava]
        static CaseTag()
        {
            BaseTag.__clinit();
        }

        [HideFromJava]
        protected CaseTag(SerializationInfo A_0, StreamingContext A_1)
            : base(A_0, A_1)
        {
        }
    }
}
