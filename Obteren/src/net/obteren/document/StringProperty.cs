/*
 * Holds a string value together with a flag telling whether the value was explicitly set, so a
 * property can carry a default value that isSet still reports as unset. setValue raises the flag;
 * setValueNoDirty and the String constructor change only the value; reset clears both. The assign
 * overloads copy from another property, either by mode-driven rules or only into an unset
 * property. equals and hashCode take both the value and the flag into account.
 */
using net.obteren.env;
using net.obteren.util;
using IKVM.Attributes;

namespace net.obteren.document
{
    /// <summary> String property.
    /// 
    /// </summary>
    [System.Serializable]
    public class StringProperty : Property
    {
        private System.String value;
        /// <summary>
        /// if true,value set</summary>
        private bool set;
        /// <summary> get value</summary>
        /// <returns> obtain value
        /// </returns>
        public virtual string getValue()
        {
            return value;
        }
        /// <summary>
        /// returns true if value set</summary>
        /// <returns> true if value set
        /// </returns>
        public override bool isSet()
        {
            return set;
        }
        /// <summary>
        /// set value</summary>
        /// <param name="value">
        /// </param>
        public virtual void setValue(System.String value)
        {
            this.value = value;
            set = true;
        }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StringProperty():base()
        {
            this.value = null;
            set = false;
        }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StringProperty(StringProperty src):base()
        {
            this.value = src.value;
            this.set = src.set;
        }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void  assign(StringProperty src, int mode)
        {
            // When useEqual(mode) is false the values count as equal regardless; otherwise the
            // comparison is null-safe, two nulls being equal.
            bool nowEqual = (!useEqual(mode)) || ((value == null)?(src.value == null):value.Equals(src.value));
            bool nowIsChanged = false;
            // The copy happens only when calcAssignMode allows it for both flags and the mode does
            // not carry the COPY_NONE bit.
            if (Property.calcAssignMode(set, src.set, mode) && (mode & COPY_NONE) == 0)
            {
                value = src.value;
                nowIsChanged = true;
            }
            // The flag is recomputed from the equality, both previous flags and whether a copy
            // just happened, so it may change even when no value was copied.
            set = calcSet(nowEqual, set, src.set, nowIsChanged, mode);
        }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool equals(object o)
        {
            if (this == o)
                return true;
            if (o == null || GetType() != o.GetType())
                return false;
            StringProperty that = (StringProperty) o;
            // Equal strings with different flags compare unequal, e.g. "a" set against "a" unset.
            if (set != that.set)
                return false;
            if (value != null?!value.Equals(that.value):that.value != null)
                return false;
            
            return true;
        }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int hashCode()
        {
            // Matches equals: value null and set gives 0 ^ 31 = 31; the same value unset gives 0.
            return ((value != null?java.lang.String.instancehelper_hashCode(value):0) ^ (set?31:0));
        }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StringProperty(System.String value):base()
        {
            // Stores the value as a default, leaving isSet false until setValue is called.
            this.value = value;
            set = false;
        }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void assign(StringProperty src)
        {
            // Copies only into an unset property from a set one; the copy goes through setValue,
            // so this property becomes set too.
            if (!set && src.set)
                setValue(src.getValue());
        }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void mask(StringProperty master)
        {
            // Keeps its own value and only raises the flag, when the master is set and holds a
            // different, non-null-compared value.
            if (!set && master.set && value != null && !value.Equals(master.value))
                setValue(value);
        }
		
        public override void reset()
        {
            value = null;
            set = false;
        }

		
        public virtual void setValueNoDirty(string value)
        {
            // Changes the value without touching the flag, so an unset property stays unset.
            this.value = value;
        }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string toString()
        {
            // E.g. "abc(true)"; after reset it prints "null(false)".
            return new java.lang.StringBuilder().append(value).append("(").append(set).append(')').toString();
        }

        [HideFromJava]
        protected StringProperty(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b)
            : base(a, b)
        {
        }
    }
}
