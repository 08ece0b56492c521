using IKVM.Attributes;
using java.lang;


using System;

namespace com.weldelia.ee.stream
{
    /// <summary>
    /// An enumeration type showing the degree to which a consuming function "sweeps" through
    /// its input in an unpredictable fashion. "Free ranging" sweep means that the function
    /// can access ancestors of the "anchor node" and following siblings of the anchor node
    /// and their descendants. "Consuming" sweep means that the function can access the anchor
    /// node and its attributes and descendants, but not ancestors or following siblings of
    /// the anchor node. "Motionless" means that the function can access only the anchor
    /// node and its attributes, but none of those properties (such as base URI) that involve
    /// ancestor searching
    /// </summary>
    [Serializable]
    public sealed class Sweep : java.lang.Enum
    {
        /// <summary>
        /// Ordinals rise with width: 0 motionless, 1 consuming, 2 free ranging.
        /// </summary>
        internal static Sweep motionless = new Sweep("MOTIONLESS", 0);
        internal static Sweep consuming = new Sweep("CONSUMING", 1);
        internal static Sweep freeRanging = new Sweep("FREE_RANGING", 2);
        private static Sweep[] enumValues = new[] {motionless, consuming, freeRanging};

        private Sweep(string name, int ordinal)
            : base(name, ordinal)
        {
        }

        /// <summary>
        /// Returns whichever argument sweeps more widely. For example, wider(consuming, motionless)
        /// gives consuming, and wider(consuming, freeRanging) gives freeRanging.
        /// </summary>
        public static Sweep wider(Sweep a, Sweep b)
        {
            // The switch goes through SweepSwitchMap codes, not the ordinals themselves: 1 is free
            // ranging, 2 is consuming, 3 is motionless.
            switch (SweepSwitchMap.ordinals[a.ordinal()])
            {
                // a is already the widest, so b cannot widen it.
                case 1:
                    return a;
                case 2:
                    // Only free ranging is wider than consuming.
                    return b != freeRanging ? a : b;
                case 3:
                    // Motionless is the narrowest, so b is never narrower.
                    return b;
                default:
                    throw new IllegalArgumentException();
            }
        }

        public static Sweep[] values()
        {
            Sweep[] result;
            result = enumValues;
            // Returns a copy so that callers cannot change the shared array.
            return (Sweep[]) result.Clone();
        }

        public static Sweep valueOf(string name)
        {
            return

                (Sweep)
                java.lang.Enum.valueOf((Class) typeof(Sweep), name);
        }

        [HideFromJava]
        public static Sweep MOTIONLESS
        {
            get { return motionless; }
        }

        [HideFromJava]
        public static Sweep CONSUMING
        {
            get { return consuming; }
        }

        [HideFromJava]
        public static Sweep FREE_RANGING
        {
            get { return freeRanging; }
        }
        [InnerClass(null, Modifiers.Synthetic | Modifiers.Static)]
        [EnclosingMethod(null, null, null)]
        internal class SweepSwitchMap : java.lang.Object
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Static | Modifiers.Final)]
            internal static int[] ordinals = new int[values().Length];

            [LineNumberTable(20)]
            static SweepSwitchMap()
            {
                try
                {
                    ordinals[Sweep.freeRanging.ordinal()] = 1;
                }
                catch (NoSuchFieldError)
                {
                }

                try
                {
                    ordinals[Sweep.consuming.ordinal()] = 2;
                }
                catch (NoSuchFieldError)
                {
                }

                try
                {
                    ordinals[Sweep.motionless.ordinal()] = 3;
                }
                catch (NoSuchFieldError)
                {
                }
            }
        }

        [Serializable]
        [HideFromJava]
        public enum __Enum
        {
            MOTIONLESS = 0,
            CONSUMING = 1,
            FREE_RANGING = 2
        }
    }
}
