using net.obteren.format.pptx;
using System;
using System.Runtime.Serialization;

namespace net.obteren.document.element.drawing
{
    /// <summary>
    /// A PPTX <CxnShape/> "Connector".
    /// </summary>
    [Serializable]
    public class ElementPptxConnectorShape
        : Element
    {
        /// <summary>
        /// Create an instance of a Connector at this point in the list.
        /// </summary>
        /// <param name="shape">The object representing the <CxnShape/>.</param>
        public ElementPptxConnectorShape(
                CxnShape shape)
        {
            this.shapeObject = shape;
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
            // The duplicate shares both the shape object and the shape tree with this element, so
            // changes made through one are seen by the other.
            ElementPptxConnectorShape dup = new ElementPptxConnectorShape(this.shapeObject);
            dup.spTree = this.spTree;
            return dup;
        }

        /// <summary>
        /// Get the type.
        /// </summary>
        /// <return>this element's type.</returns>
        public override int getType()
        {
            return TYPE_PPTX_CONNECTOR_SHAPE;
        }

        /// <summary>
        /// The overall object.
        /// </summary>
        private CxnShape shapeObject;

        /// <summary>
        /// The Shape tree config.
        /// </summary>
        private ShapeTree spTree;

        /// <summary>
        /// Gets the overall object.
        /// </summary>
        /// <returns>The overall object.</returns>
        public virtual CxnShape getShapeObject()
        {
            return this.shapeObject;
        }

        /// <summary>
        /// Sets the overall object.
        /// </summary>
        /// <param name="shapeObject">The overall object.</param>
        public virtual void setShapeObject(CxnShape shapeObject)
        {
            this.shapeObject = shapeObject;
        }

        /// <summary>
        /// Sets the Shape tree config.
        /// </summary>
        /// <param name="_spTree">The shape tree config.</param>
        public virtual void setSpTree(ShapeTree _spTree)
        {
            spTree = _spTree;
        }

        /// <summary>
        /// Gets the Shape tree config.
        /// </summary>
        /// <returns>The shape tree config.</returns>
        public virtual ShapeTree getSpTree()
        {
            return spTree;
        }

        /// <summary>
        /// Create an instance during deserialization.
        /// </summary>
        protected ElementPptxConnectorShape(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

    }
}
