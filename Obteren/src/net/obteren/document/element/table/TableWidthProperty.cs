/*
 * Stores a table width as a one-character type code plus an integer amount, and converts the type
 * between word-processing string names and integer codes. The string constructor maps the names
 * "dxa", "pct", "auto" and "nil" onto codes, and getDocxType maps codes back to those names.
 * getRtfType maps codes onto small integers. Either field may be null. isSet reports the value as
 * usable only when both fields are present, while equals and hashCode treat nulls as ordinary
 * values.
 */
namespace net.obteren.document.element.table {
    [System.Serializable]
    [IKVM.Attributes.ImplementsAttribute(new System.String[] { "java.io.Serializable" })]
    public sealed class TableWidthProperty : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable {
        public const char TYPE_AUTO = 'a';
        public const char TYPE_DXA = 'd';
        public const char TYPE_NIL = 'n';
        public const char TYPE_PCT = 'p';
        public const char TYPE_USE_CELL = 'u';
        public const string TYPE_ORDER = "nupda";
        // One of the TYPE_ codes, or null when no type was given. getDocxType and getRtfType unbox
        // it, so they need it to be set.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private java.lang.Character type;
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private java.lang.Integer width;
        // Both parts must be present: a type with a null width, or a width with a null type,
        // counts as not set.
        public bool isSet() {
            return this.type != null && this.width != null;
        }
        public java.lang.Character getType() {
            return this.type;
        }
        public java.lang.Integer getWidth() {
            return this.width;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 181, 104, 103, 103})]
        public TableWidthProperty() {
            TableWidthProperty table = this;
            this.type = null;
            this.width = null;
        }
        // Copies both references from src, which must not be null. The boxed values are shared
        // with src, not duplicated.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 186, 104, 108, 108})]
        public TableWidthProperty(net.obteren.document.element.table.TableWidthProperty src) {
            TableWidthProperty table = this;
            this.type = src.type;
            this.width = src.width;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 191, 104, 103, 103})]
        public TableWidthProperty(java.lang.Character type, java.lang.Integer width) {
            TableWidthProperty table = this;
            this.type = type;
            this.width = width;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {109, 102, 147, 135, 127, 8, 159, 8})]
        public override bool equals(object o) {
            TableWidthProperty table1 = this;
            if (this == o)
                return true;
            if (o == null || this.GetType() != o.GetType())
                return false;
            TableWidthProperty other = (TableWidthProperty) o;
            // A null field matches only another null field; otherwise the boxed values' equals
            // decides. The width check below follows the same rule.
            if (this.type != null ? !this.type.equals(other.type) : other.type != null)
                return false;
            if (this.width != null ? !this.width.equals(other.width) : other.width != null)
                return false;
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {122, 119, 124})]
        public override int hashCode() {
            // Character and Integer hash to their own values, so type 'd' (100) with width 1440
            // gives 31 * 100 + 1440 = 4540. Two null fields give 0.
            int hash = this.type == null ? 0 : this.type.hashCode();
            return 31 * hash + (this.width == null ? 0 : this.width.hashCode());
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(179)]
        public override string toString() {
            // String.valueOf prints unset fields as "null", for example
            // "TableWidthProperty{type=null, width=null}".
            return "TableWidthProperty{type=" + java.lang.String.valueOf(type) + ", width=" + java.lang.String.valueOf(width) + '}';
        }
        // Stores the width as given and picks the type code by exact, case-sensitive string
        // comparison. For example, "DXA" does not match "dxa" and falls through to the fallback.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {9, 136, 103, 109, 109, 129, 109, 109, 129, 109, 109, 129, 109, 109, 129, 101,
        109})]
        public TableWidthProperty(string docxType, java.lang.Integer twips) {
            TableWidthProperty table = this;
            this.width = twips;
            // This branch does not return early, but nothing follows the outer if/else, so it ends
            // the same way as the branches that do return.
            if (java.lang.String.instancehelper_equals(docxType, "dxa"))
            {
                this.type = java.lang.Character.valueOf('d');
            }
            else
            {
                if (java.lang.String.instancehelper_equals(docxType, "pct"))
                {
                    this.type = java.lang.Character.valueOf('p');
                    return;
                }
                if (java.lang.String.instancehelper_equals(docxType, "auto"))
                {
                    this.type = java.lang.Character.valueOf('a');
                    return;
                }
                if (java.lang.String.instancehelper_equals(docxType, "nil"))
                {
                    this.type = java.lang.Character.valueOf('n');
                    return;
                }
                // Any string other than the four names reaches this point. After TRAP.trap()
                // returns, the type is set to the dxa code as a fallback.
                net.obteren.env.TRAP.trap();
                this.type = java.lang.Character.valueOf('d');
            }
        }
        // Reverses the string constructor for the four codes it produces. A null type fails when
        // it is unboxed in the switch.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {60, 159, 15, 134, 134, 134, 134, 101})]
        public string getDocxType() {
            switch (this.type.charValue())
            {
                case 'a':
                    return "auto";
                case 'd':
                    return "dxa";
                case 'n':
                    return "nil";
                case 'p':
                    return "pct";
                // Codes without a case here, 'u' among them, call TRAP.trap() and then return
                // "dxa".
                default:
                    net.obteren.env.TRAP.trap();
                    return "dxa";
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {79, 159, 15, 130, 130, 130, 130, 101})]
        public int getRtfType() {
            switch (this.type.charValue())
            {
                case 'a':
                    return 1;
                case 'd':
                    return 3;
                case 'p':
                    return 2;
                case 'u':
                    return 0;
                default:
                    net.obteren.env.TRAP.trap();
                    return 3;
            }
        }
        [IKVM.Attributes.HideFromJavaAttribute]
        public static implicit operator java.io.Serializable(TableWidthProperty t) {
            java.io.Serializable serializable;
            serializable.__n419d09ce27d40ccf8a2fb2a7 = t;
            return serializable;
        }

        // Writing is handed to ikvm's internal Serialization helper; the protected constructor
        // below reads the data back.
        [System.Security.SecurityCritical]
        [IKVM.Attributes.HideFromJavaAttribute]
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            ikvm.@internal.Serialization.writeObject(this, info);
        }

        [IKVM.Attributes.HideFromJavaAttribute]
        protected TableWidthProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
