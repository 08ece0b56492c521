using System;

namespace net.obteren.document.element.drawing
{
    /// <summary>
    /// Basis that a distance is measured from; new instances default to MARGIN.
    /// </summary>
    [Serializable]
    public abstract class DistanceRelativeProperty : ByteProperty
    {
        /// <summary>
        /// Values start at 1, so 0 is not one of these bases.
        /// </summary>
        public const byte MARGIN = 1;
        public const byte PAGE = 2;
        public const byte INNER_MARGIN = 3;
        public const byte OUTER_MARGIN = 4;

        /// <summary>
        /// Creates a new instance of DistanceRelativeProperty .
        /// </summary>
        protected internal DistanceRelativeProperty() : base( MARGIN )
        {
        }


        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="src">The source to make this a copy of.</param>
        protected internal DistanceRelativeProperty( DistanceRelativeProperty src ) : base( src )
        {
        }

        /// <summary>
        /// Creates an instance measuring from the given base.
        /// </summary>
        protected internal DistanceRelativeProperty( byte value ) : base( value )
        {
        }

        [IKVM.Attributes.HideFromJava]
        protected DistanceRelativeProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
