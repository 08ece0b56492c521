/*
 * Detects two different tag objects that carry the same "id" attribute. Each validated id is
 * recorded with its tag in a map. Validating the same tag instance again is allowed, but a
 * different instance with a recorded id raises TagException. clear() empties the map, so ids from
 * earlier validation no longer count.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.report.data
{
    public class DuplicateTagHandler : java.lang.Object
    {

        /// <summary>
        /// Maps each id seen so far to the first tag that claimed it.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Ljava/util/Map<Ljava/lang/String;Lnet/obteren/tags/BaseTag;>;")]
        private java.util.Map existingTagIds;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
        159,
        164,
        104,
        107
        })]
        public DuplicateTagHandler()
        {
            this.existingTagIds = new java.util.HashMap();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
        159,
        191,
        109
        })]
        public virtual void clear()
        {
            this.existingTagIds.clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new string[]
        {
        "net.obteren.tags.TagException"
        })]
        [LineNumberTable(new byte[]
        {
        159,
        174,
        108,
        107,
        193,
        125,
        191,
        19,
        110
        })]
        public virtual void validateTag(net.obteren.tags.BaseTag tag)
        {
            string attribute = tag.getAttribute("id");
            // Tags with no id, or an empty one, are never recorded or checked.
            if (attribute == null || java.lang.String.instancehelper_isEmpty(attribute))
            {
                return;
            }
            // The comparison is by reference: after tag A with id "x" is recorded, A passes again,
            // but a separate tag B with id "x" throws, even if B looks identical.
            if (this.existingTagIds.containsKey(attribute) && this.existingTagIds.get(attribute) != tag)
            {
                string text = "Duplicate tag ID detected: " + attribute + ". Run CleanTemplate to populate each tag with a unique ID.";
                throw new net.obteren.tags.TagException(net.obteren.tags.TagException.DUPLICATE_TAG_IDS, text, tag);
            }
            // Rewrites the same entry when the tag was already recorded, since a different tag
            // would have thrown above.
            this.existingTagIds.put(attribute, tag);
        }
    }
}
