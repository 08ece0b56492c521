using net.obteren.document;
using System;
using System.Runtime.Serialization;

namespace net.obteren.document.element.drawing
{
    /// <summary>
    /// A marker element denoting where a group shape (e.g., array) is completed.
    /// </summary>
    [Serializable]
    public class ElementGroupShapeEnd
        : ElementPsuedoEnd
    {
        internal ElementGroupShape start;

        /// <summary>
        /// Create an instance for a marker element denoting where a group shape (e.g., array) is completed.
        /// </summary>
        /// <param name="start">The element denoting the start of this paired group shape.</param>
        public ElementGroupShapeEnd(ElementGroupShape start)
        {
            this.start = start;
        }

        /// <summary>
        /// The start of the pair.
        /// </summary>
        /// <returns>The start element.</returns>
        public override Element getStartElement()
        {
            return this.start;
        }

        /// <summary>
        /// Duplicate this element. Must override in child classes.
        /// </summary>
        /// <param name="copyProps">If zero, only do a shallow
        ///              copy of properties and ignore logFont. Use PROP_XXX flags if you only want to copy
        ///              properties that have changed.</params>
        /// <param name="copyBody">If zero, ok to ignore this element's body (replacing it with empty
        ///              one). Else use BODY_XXX flags to indicate which body text to duplicate.</params>
        /// <return>a duplicate of current element.</returns>
        public override Element duplicate(
                int copyProps,
                int copyBody)
        {
            // The duplicate points to the same start element and not to a copy, so it still pairs
            // with the original group start.
            return new ElementGroupShapeEnd(this.start);
        }

        /// <summary>
        /// Get the type.
        /// </summary>
        /// <return>This element's type.</returns>
        public override int getType()
        {
            return TYPE_GROUP_SHAPE_END;
        }

        /// <summary>
        /// Create an instance during deserialization.
        /// </summary>
        protected ElementGroupShapeEnd(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
