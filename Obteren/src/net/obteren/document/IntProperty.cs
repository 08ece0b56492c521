/*
 * Pairs an int value with a set flag that records whether the value was explicitly assigned. The
 * value-only constructors and reset leave the flag false, setValue raises it, and setValueNoDirty
 * changes the value without touching it. The assign overloads and mask merge another IntProperty
 * into this one, deciding whether to copy the value and how to update the flag. equals and
 * hashCode treat the flag as part of the identity.
 */
#pragma warning disable 109, 1591


namespace net.obteren.document
{
    [System.Serializable()]
    public class IntProperty : net.obteren.document.Property
    {
        internal protected int value;

        internal protected bool set;

        public override bool isSet() 
        {
            return set;
        }

        public virtual int getValue() 
        {
            return value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 176, 104, 103, 103 })]
        public IntProperty(int value) 
            
        {
            // The given value acts as a default: it is stored, but the property still reports
            // unset.
            this.value = value;
            set = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 185, 104, 108, 108 })]
        public IntProperty(net.obteren.document.IntProperty src) 
            
        {
            value = src.value;
            set = src.set;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 15, 175, 98, 116, 105, 108, 162, 123 })]
        public virtual void assign(net.obteren.document.IntProperty src, int mode) 
        {
            // sameValue is taken before any copy, so calcSet sees whether the two values matched
            // originally. The value is copied only when calcAssignMode allows it and the COPY_NONE
            // bit is clear in mode; the flag is recomputed either way.
            bool sameValue = value == src.value;
            bool copied = false;
            if (net.obteren.document.Property.calcAssignMode(set, src.set, mode) && (mode & COPY_NONE) == 0)
            {
                value = src.value;
                copied = true;
            }
            set = calcSet(sameValue, set, src.set, copied, mode);
        }
        
        public virtual void setValue(int value) 
        {
            this.value = value;
            set = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 167, 104, 103, 103 })]
        public IntProperty() 
            
        {
            value = 0;
            set = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 77, 102, 147, 135, 112, 144 })]
        public override bool equals(object o) 
        {
            if (this == o)
            {
                return true;
            }
            if (o == null || GetType() != o.GetType())
            {
                return false;
            }
            IntProperty other = (IntProperty) o;
            if (set != other.set)
            {
                return false;
            }
            return value == other.value;
        }

        public override int hashCode() 
        {
            // Bit 1<<25 marks a set property: value 7 hashes to 7 when unset and 33554439 when
            // set.
            return value | (set ? 33554432 : 0);
        }

        public override void reset() 
        {
            value = 0;
            set = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 191, 126 })]
        public virtual void assign(net.obteren.document.IntProperty src) 
        {
            // Copies only when this property is unset and the source is set, so a value already
            // set here is never overwritten.
            if (!set && src.set)
            {
                setValue(src.getValue());
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 5, 127, 13 })]
        public virtual void mask(net.obteren.document.IntProperty master) 
        {
            // Keeps the local value but marks it set when the master is set with a different
            // value. Local 0 unset with master 5 set gives 0 set; equal values leave the local
            // property unset.
            if (!set && master.set && value != master.value)
            {
                setValue(value);
            }
        }

        /// <summary>
        /// Changes the value while leaving the flag as it was, so an unset property stays unset.
        /// </summary>
        public virtual void setValueNoDirty(int value) 
        {
            this.value = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(148)]
        public override string toString() 
        {
            // Prints the value followed by the flag in parentheses, for example 12(true).
            return new java.lang.StringBuilder().append(value).append("(").append(set).append(')').toString();
        }
        
        /// <summary>
        /// Forwards the .NET serialization data to the base class constructor.
        /// </summary>
        [IKVM.Attributes.HideFromJava()]
        [System.Security.SecurityCritical]
        protected IntProperty(System.Runtime.Serialization.SerializationInfo param0, System.Runtime.Serialization.StreamingContext param1) : base(param0, param1)
        {
        }
        
    }
}
