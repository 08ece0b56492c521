/*
 * Stores a block position as one of three byte codes and converts it to and from the names
 * "static", "absolute" and "relative". A default-constructed instance holds static.
 */
using System;
using net.obteren.env;

namespace net.obteren.document.element.drawing
{
    [Serializable]
    public class BlockPositionProperty : ByteProperty
    {
        public const byte POSITION_STATIC = 0;
        public const byte POSITION_ABSOLUTE = 1;
        public const byte POSITION_RELATIVE = 2;

        /// <summary>
        /// Creates a new instance of BlockPositionProperty .
        /// </summary>
        public BlockPositionProperty() : base( POSITION_STATIC )
        {
        }

        public BlockPositionProperty( ByteProperty src ) : base( src )
        {
        }

        public virtual String getDocxPosition()
        {
            // Any byte outside 0 to 2 calls TRAP.trap and falls back to "static", so the result is
            // always one of the three names.
            switch( getValue() )
            {
                case POSITION_STATIC:
                    return "static";
                case POSITION_ABSOLUTE:
                    return "absolute";
                case POSITION_RELATIVE:
                    return "relative";
                default:
                    TRAP.trap(); // shouldn't happen
                    return "static";
            }
        }

        public virtual void setDocxPosition( String flip )
        {
            // Matching is exact and case-sensitive. An unrecognised name, such as "Static", calls
            // TRAP.trap and leaves the stored byte unchanged.
            switch( flip )
            {
                case "static":
                    setValue( POSITION_STATIC );
                    break;
                case "absolute":
                    setValue( POSITION_ABSOLUTE );
                    break;
                case "relative":
                    setValue( POSITION_RELATIVE );
                    break;
                default:
                    TRAP.trap(); // shouldn't happen
                    break;
            }
        }
    }
}
