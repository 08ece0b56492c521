/*
 * Holds a section's column settings: an equal-widths flag, a column count, a separator flag, a
 * spacing, and an optional list of per-column width and space pairs. Instances never change after
 * construction. The building constructors wrap the list as unmodifiable and store a one-entry list
 * as empty, so isColumns means there are at least two explicit columns. dupWithOverrides builds a
 * merged copy. calculateIfNeeded creates equal-width columns from num and a total width when fewer
 * explicit columns exist than num, and flags the result as calculated. getColumnLeft and
 * isColumnsEqual read the list for layout, while equals and hashCode ignore it.
 */
namespace net.obteren.document.element.word {
    [System.Serializable]
    [IKVM.Attributes.ImplementsAttribute(new string[] { "java.io.Serializable" })]
    public sealed class ColumnsProperty : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable {
        // A null here, and in num, sep and space below, means the setting was not given.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private java.lang.Boolean equalWidths;

        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private java.lang.Integer num;

        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private java.lang.Boolean sep;

        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private java.lang.Integer space;

        // Set to an unmodifiable list by each building constructor, so it is not null for
        // instances built through them.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        [IKVM.Attributes.SignatureAttribute("Ljava/util/List<Lnet/obteren/document/element/word/ColumnsProperty$ColumnProps;>;")]
        private java.util.List columns;

        // true only on instances created by calculateIfNeeded through the private constructor;
        // dupWithOverrides resets it to false.
        [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private bool calculatedColumns;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(175)]
        public bool isColumns() {
            // Because one-entry lists are dropped, this is true only when there are two or more
            // explicit columns.
            return this.columns.size() > 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {112, 109, 98})]
        public int getNumColumns() {
            // An empty list counts as one column, and num is not consulted. With num 3 and no list
            // the result is 1 until calculateIfNeeded fills in the columns.
            return this.columns.size() == 0 ? 1 : this.columns.size();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(192)]
        public ColumnsProperty.ColumnProps getColumn(int index) {
            // An index outside the list throws from list.get; when the list is empty, even index 0
            // fails.
            return (ColumnsProperty.ColumnProps) this.columns.get(index);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 175, 104, 114, 114, 103, 112})]
        public ColumnsProperty() {
            ColumnsProperty columnsProperty = this;
            ColumnsProperty columns = this;
            this.sep = null;
            columns.equalWidths = null;
            ColumnsProperty columnsProperty1 = this;
            this.space = null;
            columnsProperty1.num = null;
            this.calculatedColumns = false;
            // Every setting is unset and the list is empty, so isSet is false and getNumColumns is
            // 1.
            this.columns = java.util.Collections.unmodifiableList(new java.util.ArrayList());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.SignatureAttribute("(Ljava/lang/Boolean;Ljava/lang/Integer;Ljava/lang/Boolean;Ljava/lang/Integer;Ljava/util/List<Lnet" +
        "/obteren/document/element/word/ColumnsProperty$ColumnProps;>;)V")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 182, 104, 103, 103, 103, 104, 103, 110, 99, 115, 108})]
        public ColumnsProperty(java.lang.Boolean equalWidths, java.lang.Integer num, java.lang.Boolean sep, java.lang.Integer space, java.util.List columns) {
            ColumnsProperty columnsProperty = this;
            this.equalWidths = equalWidths;
            this.num = num;
            this.sep = sep;
            this.space = space;
            this.calculatedColumns = false;
            // A one-entry list is dropped. As a result getNumColumns still reports 1, isColumns is
            // false, and getColumn(0) fails.
            if (columns != null && columns.size() == 1)
                columns = null;
            java.util.ArrayList arrayList;
            if (columns == null) {
                arrayList = new java.util.ArrayList();
            } else {
                // Copies the entries into a new ArrayList, so later changes to the caller's list
                // do not reach this instance.
                arrayList = new java.util.ArrayList(columns);
            }
            this.columns = java.util.Collections.unmodifiableList(arrayList);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.SignatureAttribute("(I)Ljava/util/List<Lnet/obteren/document/element/word/ColumnsProperty$ColumnProps;>;")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {39, 127, 17, 102, 112, 56, 134})]
        private java.util.List calculateColumns(int totalWidth) {
            // An absent w:space means Word's default of 720 twips between columns.
            int space = this.space != null ? this.space.intValue() : 720;
            // The space is subtracted once per gap between columns. For example, totalWidth 10000,
            // num 3 and space 720 give 10000 - 2 * 720 = 8560.
            int textWidth = totalWidth - (this.num.intValue() - 1) * space;
            int columnCount = this.num.intValue();
            // Integer division drops the remainder, so 8560 / 3 gives 2853 per column and the
            // three columns fall 1 short of textWidth.
            int columnWidth = columnCount != -1 ? textWidth / columnCount : -textWidth;
            java.util.ArrayList arrayList = new java.util.ArrayList();
            for (int index = 0; index < this.num.intValue(); ++index)
                ((java.util.List) arrayList).add(new ColumnsProperty.ColumnProps(columnWidth, space));
            return arrayList;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.SignatureAttribute("(Ljava/lang/Boolean;Ljava/lang/Integer;Ljava/lang/Boolean;Ljava/lang/Integer;ZLja" +
        "va/util/List<Lnet/obteren/document/element/word/ColumnsProperty$ColumnProps;>" +
        ";)V")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 123, 102, 104, 103, 103, 103, 104, 103, 118, 102, 127, 0})]
        private ColumnsProperty(java.lang.Boolean equalWidths, java.lang.Integer num, java.lang.Boolean sep, java.lang.Integer space, bool useCalc, java.util.List columns) {
            // Unlike the public constructor, this wraps the given list without copying it. The
            // only caller passes a freshly built list, so nothing else holds a reference to it.
            java.util.List columnList = columns;
            this.equalWidths = equalWidths;
            this.num = num;
            this.sep = sep;
            this.space = space;
            this.calculatedColumns = useCalc;
            // With num 1, calculateColumns yields one column and it is replaced by an empty list
            // here. The result is flagged as calculated yet holds no columns.
            if (columnList != null && columnList.size() == 1)
                columnList = new java.util.ArrayList();
            this.columns = java.util.Collections.unmodifiableList(columnList);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.SignatureAttribute("(Ljava/lang/Boolean;Ljava/lang/Integer;Ljava/lang/Boolean;Ljava/lang/Integer;Ljava/util/Lis" +
        "t<Lnet/obteren/document/element/word/ColumnsProperty$ColumnProps;>;)Lnet/windwar" +
        "d/document/element/word/ColumnsProperty;")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {4, 110, 131, byte.MaxValue, 25, 69, 244, 59})]
        public ColumnsProperty dupWithOverrides(java.lang.Boolean equalWidths, java.lang.Integer num, java.lang.Boolean sep, java.lang.Integer space, java.util.List columns) {
            // Each null argument keeps this instance's value. A one-entry list also counts as
            // null, so it keeps the current columns instead of clearing them. The result goes
            // through the public constructor, which copies the list and sets calculatedColumns to
            // false.
            if (columns != null && columns.size() == 1)
                columns = null;
            return new ColumnsProperty(equalWidths == null ? this.equalWidths : equalWidths, num == null ? this.num : num, sep == null ? this.sep : sep, space == null ? this.space : space, columns == null ? this.columns : java.util.Collections.unmodifiableList(columns));
        }

        // Returns this unchanged when num is unset or the list already has at least num entries.
        // For example, num 2, an empty list, a null space and totalWidth 9000 give two columns of
        // (9000 - 720) / 2 = 4140 each, with a space of 720.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {22, 127, 1, 98})]
        public ColumnsProperty calculateIfNeeded(int totalWidth) {
            if (this.num == null || this.num.intValue() <= this.columns.size())
                return this;
            else
                return new ColumnsProperty(this.equalWidths, this.num, this.sep, this.space, true, this.calculateColumns(totalWidth));
        }

        public java.lang.Boolean getEqualWidths() {
            return this.equalWidths;
        }

        public java.lang.Integer getNum() {
            return this.num;
        }

        public java.lang.Boolean getSep() {
            return this.sep;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(126)]
        public bool isSeparator() {
            return this.sep != null && this.sep.booleanValue();
        }

        public java.lang.Integer getSpace() {
            return this.space;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(142)]
        public java.util.Iterator iterator() {
            return this.columns.iterator();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(153)]
        public bool isSet() {
            return this.equalWidths != null || this.num != null || this.sep != null || this.space != null || this.columns.size() > 0;
        }

        public bool isCalculatedColumns() {
            return this.calculatedColumns;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {160, 89, 110, 98, 112, 122, 2, 166})]
        public bool isColumnsEqual() {
            // Zero or one entries count as equal.
            if (this.columns.size() <= 1)
                return true;
            for (int index = 1; index < this.columns.size(); ++index) {
                // Compares each later column's width with the first column's width; spaces are not
                // compared.
                if (this.getColumn(0).getWidth() != this.getColumn(index).getWidth())
                    return false;
            }
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {160, 105, 98, 102, 60, 134})]
        public int getColumnLeft(int col) {
            int columnLeft = 0;
            for (int index = 0; index < col; ++index)
                columnLeft += this.getColumn(index).getWidth() + this.getColumn(index).getSpace();
            return columnLeft;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {160, 112, 102, 147, 135, 117, 117, 117, 149})]
        public override bool equals(object o) {
            ColumnsProperty columnsProperty1 = this;
            if (this == o)
                return true;
            if (o == null || this.GetType() != o.GetType())
                return false;
            ColumnsProperty other = (ColumnsProperty) o;
            if (this.equalWidths != null ? !this.equalWidths.equals(other.equalWidths) : other.equalWidths != null)
                return false;
            if (this.num != null ? !this.num.equals(other.num) : other.num != null)
                return false;
            if (this.sep != null ? !this.sep.equals(other.sep) : other.sep != null)
                return false;
            return this.space != null ? this.space.equals(other.space) : other.space == null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {160, 126, 108, 113, 113, 113})]
        public override int hashCode() {
            int hash = this.equalWidths == null ? 0 : this.equalWidths.hashCode();
            hash = 31 * hash + (this.num == null ? 0 : this.num.hashCode());
            hash = 31 * hash + (this.sep == null ? 0 : this.sep.hashCode());
            return 31 * hash + (this.space == null ? 0 : this.space.hashCode());
        }

        [IKVM.Attributes.HideFromJavaAttribute]
        public static implicit operator java.io.Serializable(ColumnsProperty c) {
            java.io.Serializable serializable;
            serializable.__n419d09ce27d40ccf8a2fb2a7 = c;
            return serializable;
        }

        [System.Security.SecurityCritical]
        [IKVM.Attributes.HideFromJavaAttribute]
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            ikvm.@internal.Serialization.writeObject(this, info);
        }

        [IKVM.Attributes.HideFromJavaAttribute]
        protected ColumnsProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            ikvm.@internal.Serialization.readObject(this, info);
        }

        // Holds one column's width and the space that follows it. The values never change after
        // construction.
        [System.Serializable]
        [IKVM.Attributes.ImplementsAttribute(new string[] { "java.io.Serializable" })]
        public sealed class ColumnProps : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable {
            [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
            private int width;

            [IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
            private int space;

            public int getWidth() {
                return this.width;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTableAttribute(new byte[] {160, 146, 104, 103, 103})]
            public ColumnProps(int width, int space) {
                ColumnsProperty.ColumnProps columnProps = this;
                this.width = width;
                this.space = space;
            }

            public int getSpace() {
                return this.space;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTableAttribute(new byte[] {160, 169, 102, 147, 135, 112, 144})]
            public override bool equals(object o) {
                ColumnsProperty.ColumnProps columnProps1 = this;
                if (this == o)
                    return true;
                if (o == null || this.GetType() != o.GetType())
                    return false;
                ColumnsProperty.ColumnProps other = (ColumnsProperty.ColumnProps) o;
                // Two entries are equal only when both the space and the width match.
                if (this.space != other.space)
                    return false;
                return this.width == other.width;
            }

            // For example, width 4140 and space 720 give 31 * 4140 + 720 = 129060.
            public override int hashCode() {
                return 31 * this.width + this.space;
            }

            [IKVM.Attributes.HideFromJavaAttribute]
            public static implicit operator java.io.Serializable(ColumnsProperty.ColumnProps c) {
                java.io.Serializable serializable;
                serializable.__n419d09ce27d40ccf8a2fb2a7 = c;
                return serializable;
            }

            [System.Security.SecurityCritical]
            [IKVM.Attributes.HideFromJavaAttribute]
            void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
                ikvm.@internal.Serialization.writeObject(this, info);
            }

            [IKVM.Attributes.HideFromJavaAttribute]
            protected ColumnProps(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
                ikvm.@internal.Serialization.readObject(this, info);
            }
        }
    }
}
