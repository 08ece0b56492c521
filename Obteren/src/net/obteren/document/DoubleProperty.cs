using System;

namespace net.obteren.document
{


    /// <summary>
    /// Holds a double plus a flag saying whether it was explicitly set; reset and construction
    /// leave it at 0 and not set.
    /// </summary>
    [Serializable]
    public class DoubleProperty : Property
    {
        public virtual double getValue()
        {
            return value;
        }

        public virtual void setValue( double value )
        {
            // Marks the property as set so assign(src) will no longer overwrite it.
            this.value = value;
            set = true;
        }

        protected internal double value;
        protected internal bool set;

        public override void reset()
        {
            value = 0;
            set = false;
        }

        /// <summary>
        /// Changes the value without marking it set, so a later assign(src) can still replace it.
        /// </summary>
        public virtual void setValueNoDirty( double value )
        {
            this.value = value;
        }

        public override bool isSet()
        {
            return set;
        }

        /// <param name="o">A DoubleProperty.</param>
        public override bool equals( Object o )
        {
            if (this == o)
                return true;
            if (o == null || this.GetType() != o.GetType())
                return false;

            DoubleProperty dp = (DoubleProperty)o;

            // Two properties with the same value differ if only one was explicitly set.
            if (set != dp.set)
                return false;
            if (value != dp.value)
                return false;

            return true;
        }

        /// <summary>Calculate the hashcode of this object by combining the hashcodes of all attributes .
        /// <p/>
        /// Note that if an extension implements a Property this method <em>must</em> be overloaded.
        /// The extension class being different must also be reflected in the hashcode.
        /// 
        /// </summary>
        /// <returns></returns>
        public override int hashCode()
        {
            // OR-ing in bit 0x02000000 when set keeps hashCode consistent with equals, which also
            // compares the set flag.
            return ( new double?( value ) ).GetHashCode() | ( ( set ) ? 0x02000000 : 0 );
        }

        /// <summary>Display everything we have (for debugging).</summary>
        /// <returns>A string.</returns>
        public override String toString()
        {
            return value + "" + "(" + set + ')';
        }


        /// <summary>Construct new instance of DoubleProperty. </summary>
        public DoubleProperty()
        {
            value = 0;
            set = false;
        }

        /// <summary>Construct new instance of DoubleProperty. </summary>
        /// <param name="value">The value to set this property to.</param>
        public DoubleProperty( double value )
        {
            this.value = value;
            // The value given here is a default; the property still reports not set.
            set = false;
        }

        /// <summary>Copy constructor.  Does a deep copy.
        /// </summary>
        /// <param name="src">The source to make this a copy of.
        /// </param>
        public DoubleProperty( DoubleProperty src )
        {
            value = src.value;
            set = src.set;
        }

        [IKVM.Attributes.HideFromJava]
        protected DoubleProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>Assigns the source attributes to this object, but only if there is not a value already set here.
        /// </summary>
        /// <param name="src">Where to copy the attributes from.
        /// </param>
        public virtual void assign( DoubleProperty src )
        {
            // Only fills in a missing value: an already set property is never overwritten, and an
            // unset source is ignored.
            if( !set && src.set ) setValue( src.getValue() );
        }

        /// <summary>Assigns the source attributes to this object, but overwriting what is there.
        /// </summary>
        /// <param name="src">Where to copy the attributes from.</param>
        /// <param name="mode">How to mark this instance after the copy. Typically this is <code>COPY_SOFT</code> on a source
        /// page or template object and <code>COPY_HARD</code> on a data object.  Those require relatively
        /// few properties to be set on a objects before adding to a Page and for the copy process.</param>
        public virtual void assign( DoubleProperty src, int mode )
        {
            // Despite its name, anyChanged is true when the two values are equal; calcSet receives
            // it as is.
            bool anyChanged = ( ( value == src.value ) ? true : false );
            bool apply = false;
            // The value is copied only when calcAssignMode allows it and the COPY_NONE bit is
            // clear in mode.
            if( calcAssignMode( set, src.set, mode ) && ( mode & COPY_NONE ) == 0 )
            {
                value = src.value;
                apply = true;
            }

            // The set flag is recomputed even when no value was copied.
            set = calcSet( anyChanged, set, src.set, apply, mode );
        }
    }
}
