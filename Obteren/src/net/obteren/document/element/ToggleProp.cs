/*
 * Represents a three-valued setting (off, on or toggle) as a single int chosen at construction and
 * never changed afterwards. The static constructor builds one shared instance per defined state,
 * and the OFF, ON and TOGGLE properties hand those out. Equality and hashing use only the state,
 * so a shared instance and a freshly built one with the same state compare equal. The static
 * equals overload also accepts nulls on either side.
 */
namespace net.obteren.document.element {
    /// <summary>
    /// The constructors do not validate their argument, so an instance may hold an int outside the
    /// three constants; isOn and toString still give a result for such values.
    /// </summary>
    [System.Serializable]
    [IKVM.Attributes.ImplementsAttribute(new string[] { "java.io.Serializable" })]
    public sealed class ToggleProp : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable {
        public const int STATE_OFF = 0;
        public const int STATE_ON = 1;
        public const int STATE_TOGGLE = 2;
        // Holds 0 for off, 1 for on or 2 for toggle when built from the constants or the bool
        // constructor; the int constructor stores any value as given.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private int state;

        // These three fields are filled by the static constructor and returned by the OFF, ON and
        // TOGGLE properties, so callers share one instance per state.
        internal static ToggleProp offValue;
        internal static ToggleProp onValue;
        internal static ToggleProp toggleValue;
        // true maps to STATE_ON and false to STATE_OFF; this constructor never produces
        // STATE_TOGGLE.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 128, 98, 104, 109})]
        public ToggleProp(bool on) {
            ToggleProp toggleProp = this;
            this.state = on ? 1 : 0;
        }

        // Two nulls count as equal, a null against a non-null does not, and two instances are
        // compared by state.
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {34, 112, 98, 99, 98})]
        public static bool equals(ToggleProp prop1, ToggleProp prop2) {
            // Each side maps to 1 when null and 0 otherwise, so a difference means exactly one
            // argument is null.
            if ((prop1 != null ? 0 : 1) != (prop2 != null ? 0 : 1))
                return false;
            // Here both arguments are null or both are set, so a null prop1 means prop2 is null
            // too, and the state comparison only runs with two instances.
            return prop1 == null || prop1.state == prop2.state;
        }

        // The state doubles as the hash, which agrees with equals because equals also compares
        // only the state.
        public override int hashCode() {
            return this.state;
        }

        public int getState() {
            return this.state;
        }

        // Toggle counts as on; every other state, including out-of-range values such as 5, reads
        // as off.
        public bool isOn() {
            return this.state == 1 || this.state == 2;
        }

        // Stores the state unchecked, so new ToggleProp(5) reads as off in isOn but prints as
        // "toggle".
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 191, 104, 103})]
        public ToggleProp(int state) {
            ToggleProp toggleProp = this;
            this.state = state;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {43, 102, 147, 135, 144})]
        public override bool equals(object o) {
            ToggleProp toggleProp1 = this;
            if (this == o)
                return true;
            // The runtime types must match exactly; since the class is sealed, this is the same as
            // requiring another ToggleProp.
            if (o == null || this.GetType() != o.GetType())
                return false;
            ToggleProp other = (ToggleProp) o;
            return this.state == other.state;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(110)]
        public override string toString() {
            string str;
            switch (this.state) {
                case 0:
                    str = "off";
                    break;
                case 1:
                    str = "on";
                    break;
                // Every state other than 0 or 1 prints as "toggle", so both 2 and 5 give
                // "ToggleProp{toggle}".
                default:
                    str = "toggle";
                    break;
            }
            return "ToggleProp{" + str + '}';
        }

        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 173, 235, 69, 235, 69})]
        static ToggleProp() {
            ToggleProp.offValue = new ToggleProp(0);
            ToggleProp.onValue = new ToggleProp(1);
            ToggleProp.toggleValue = new ToggleProp(2);
        }

        // Returns the shared instance instead of a new one, so reference comparison with another
        // OFF result holds; equals still matches a separately built ToggleProp(0).
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static ToggleProp OFF {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return ToggleProp.offValue;
            }
        }

        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static ToggleProp ON {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return ToggleProp.onValue;
            }
        }

        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static ToggleProp TOGGLE {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return ToggleProp.toggleValue;
            }
        }

        [IKVM.Attributes.HideFromJavaAttribute]
        public static implicit operator java.io.Serializable(ToggleProp t) {
            java.io.Serializable serializable;
            serializable.__n419d09ce27d40ccf8a2fb2a7 = t;
            return serializable;
        }

        // Writing is handed to ikvm's internal Serialization helper; the protected constructor
        // below reads the data back through the same helper.
        [System.Security.SecurityCritical]
        [IKVM.Attributes.HideFromJavaAttribute]
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            ikvm.@internal.Serialization.writeObject(this, info);
        }

        [IKVM.Attributes.HideFromJavaAttribute]
        protected ToggleProp(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
