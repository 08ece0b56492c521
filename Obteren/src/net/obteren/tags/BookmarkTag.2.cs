/*
 * Defines a serializable report tag for bookmarks that renders as <wr:bookmark and is built from
 * an attribute map with no nesting level. The constructor rejects a tag that is not self-contained
 * unless errors are being ignored, and copies are made through a copy constructor. The type code
 * 26 is passed to the base constructor and to toTagText and returned by getXmlType, so all three
 * must change together.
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
    [Source("BookmarkTag.java")]
    public class BookmarkTag : BaseTag
    {
        /// <summary>
        /// Returns the result of the typed duplicate below under the base Element return type, so a
        /// caller holding an Element still gets a BookmarkTag copy.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)4161)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(24)]
        public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            return duplicate(i1, i2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [LineNumberTable(new byte[] { 159, 133, 68, 140, 102, 110 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.tags.TagException" })]
        public BookmarkTag(java.util.Map map, bool selfContained, bool ignoreErrors)
            : base(map, 26, 0)
        {
            bool flag = selfContained;
            bool flag2 = ignoreErrors;
            // Thrown only after the base constructor has already processed the map; passing
            // ignoreErrors as true lets a bookmark that is not self-contained through.
            if (!flag && !flag2)
                throw new TagException(12, this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 186, 105 })]
        internal BookmarkTag(BookmarkTag bookmarkTag)
            : base(bookmarkTag)
        {
        }

        /// <summary>
        /// Returns a copy made by the copy constructor whatever copyProps and copyBody hold.
        /// </summary>
        [LineNumberTable(56)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BookmarkTag duplicate(int copyProps, int copyBody)
        {
            return new BookmarkTag(this);
        }

        public override string tagNodeName()
        {
            return "Bookmark";
        }

        [LineNumberTable(76)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.tags.TagException" })]
        protected internal override string toText(bool obfuscatePasswords)
        {
            bool flag = obfuscatePasswords;
            return toTagText("<wr:bookmark", 26, true, flag);
        }

        [LineNumberTable(86)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toDisplay(int type)
        {
            return toDisplay(type, "[bookmark]");
        }

        public override int getXmlType()
        {
            return 26;
        }

        public override string toString()
        {
            return "<wr:bookmark ... />";
        }

        /// <summary>
        /// Runs BaseTag's static setup before this class is first used.
        /// </summary>
        [HideFromJava]
        static BookmarkTag()
        {
            BaseTag.__clinit();
        }

        [HideFromJava]
        protected BookmarkTag(SerializationInfo A_0, StreamingContext A_1)
            : base(A_0, A_1)
        {
        }
    }
}
