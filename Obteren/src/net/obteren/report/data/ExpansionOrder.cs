/*
 * Defines four expansion-order constants as a Java-style enum. The static constructor creates each
 * instance once with its name and ordinal, and values and valueOf look them up by position and by
 * name. The constructor is private, so these four objects are the only instances and callers can
 * compare them by reference.
 */
namespace net.obteren.report.data {
    using System;


    [Serializable, global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lnet/obteren/report/data/ExpansionOrder;>;")]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Final)]
    internal sealed class ExpansionOrder : global::java.lang.Enum {

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static ExpansionOrder NONE;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static ExpansionOrder LEGACY;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static ExpansionOrder ROW;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static ExpansionOrder COLUMN;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static ExpansionOrder[] valuesArray;

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 160, 112, 112, 112, 240, 60 })]
        static ExpansionOrder() {
            // Ordinals follow declaration order, from NONE at 0 to COLUMN at 3. The order of
            // values() and any comparison by ordinal depend on this sequence, so inserting a
            // constant in the middle shifts every later ordinal.
            NONE = new ExpansionOrder("NONE", 0);
            LEGACY = new ExpansionOrder("LEGACY", 1);
            ROW = new ExpansionOrder("ROW", 2);
            COLUMN = new ExpansionOrder("COLUMN", 3);
            // valuesArray is built only after all four constants are assigned; built earlier, it
            // would hold nulls.
            valuesArray = new ExpansionOrder[] { NONE, LEGACY, ROW, COLUMN };
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(17)]
        public static ExpansionOrder[] values() {
            // Returns a clone so that a caller writing into the returned array cannot change the
            // shared valuesArray seen by later calls.
            return (ExpansionOrder[]) valuesArray.Clone();
        }

        [global::IKVM.Attributes.LineNumberTable(17)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ExpansionOrder valueOf(string name) {
            // Name lookup is delegated to java.lang.Enum.valueOf with this class's class literal.
            // It matches the exact constant name, so "ROW" yields ROW, and a name that matches no
            // constant throws IllegalArgumentException.
            return (ExpansionOrder) global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<ExpansionOrder>.Value, name);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("()V")]
        [global::IKVM.Attributes.LineNumberTable(17)]
        private ExpansionOrder(string name, int ordinal)
            : base(name, ordinal) {
            // The name and ordinal are stored by the base Enum constructor; KeepAlive only keeps
            // this instance reachable until the constructor returns.
            global::System.GC.KeepAlive(this);
        }

    }
}
