/*
 * Defines three action constants, CONTINUE, SKIP and SKIP_TENTATIVE, as a Java-style enum. The
 * static constructor builds each instance once and stores it in an internal field. Read-only
 * static properties expose the fields, and values and valueOf look the constants up by position
 * and by name. The constructor is private, so these three objects are the only instances and
 * callers can compare them by reference.
 */
namespace net.obteren.report.data.logic {
    using System;

    using global::java.lang;
    using global::IKVM.Attributes;

    [Serializable, global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lnet/obteren/report/data/logic/LogicAction;>;")]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Final)]
    public sealed class LogicAction : global::java.lang.Enum {
        // Fields
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static LogicAction continueValue;
        /// <summary>
        /// skipValue and the other constant fields are internal, so code outside the assembly
        /// reaches them only through the read-only properties below.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static LogicAction skipValue;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal static LogicAction skipTentativeValue;
        /// <summary>
        /// valuesArray holds the constants in ordinal order and backs values(); callers never
        /// receive it directly.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static LogicAction[] valuesArray;


        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(14)]
        public static LogicAction[] values()
        {
            // Returns a clone so that a caller writing into the returned array cannot change the
            // shared valuesArray seen by later calls.
            return (LogicAction[]) valuesArray.Clone();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(14)]
        public static LogicAction valueOf(string name)
        {
            // Lookup uses the constant names given in the static constructor, such as
            // "SKIP_TENTATIVE", not the C# field names. Passing "skipTentativeValue" throws
            // IllegalArgumentException.
            return (LogicAction)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<LogicAction>.Value, name);
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 157, 112, 112, 240, 61 })]
        static LogicAction()
        {
            // Ordinals follow declaration order, CONTINUE 0, SKIP 1 and SKIP_TENTATIVE 2; values()
            // returns the constants in this order.
            continueValue = new LogicAction("CONTINUE", 0);
            skipValue = new LogicAction("SKIP", 1);
            skipTentativeValue = new LogicAction("SKIP_TENTATIVE", 2);
            // The array is filled only after all three constants exist; built earlier, it would
            // hold nulls.
            valuesArray = new LogicAction[] { continueValue, skipValue, skipTentativeValue };
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(14)]
        [global::IKVM.Attributes.Signature("()V")]
        private LogicAction(string name, int ordinal) : base(name, ordinal)
        {
            // The name and ordinal are stored by the base Enum constructor; KeepAlive only keeps
            // this instance reachable until the constructor returns.
            global::System.GC.KeepAlive(this);
        }

        // Properties
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static LogicAction CONTINUE
        {
            // The getter carries HideFromJava, which keeps it out of the Java-visible members. It
            // returns the single instance stored in continueValue.
            [HideFromJava]
            get
            {
                return continueValue;
            }
        }

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static LogicAction SKIP
        {
            [HideFromJava]
            get
            {
                // Returns the same object each time, so SKIP can be compared by reference.
                return skipValue;
            }
        }

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static LogicAction SKIP_TENTATIVE
        {
            [HideFromJava]
            get
            {
                // Returns the instance created with the name "SKIP_TENTATIVE" and ordinal 2.
                return skipTentativeValue;
            }
        }

    }
}
