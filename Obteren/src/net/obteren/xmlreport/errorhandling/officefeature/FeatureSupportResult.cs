/*
 * Pairs a support status with an optional feature description and extra detail, as a value object
 * that feature checks return. The nested SupportStatus type works as a Java enum on the .NET
 * runtime. Its static constructor builds the three constants once, in ordinal order, and keeps
 * them in an array that values() copies and that valueOf() resolves by name. A result is built
 * either with all three values or with only a status, in which case the two strings stay null. The
 * getters hand the stored fields back unchanged.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java;

namespace net.obteren.xmlreport.errorhandling.officefeature
{

    /**
     * Holds details about support of a feature in a certain document processing.
     */
    public class FeatureSupportResult : java.lang.Object
    {

        /**
         * Support status of a feature.
         */
        [InnerClass(null, Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
        [Signature("Ljava/lang/Enum<Lnet/obteren/xmlreport/errorhandling/officefeature/FeatureSupportResult$SupportStatus;>;")]
        [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
        [Serializable]
        public sealed class SupportStatus : java.lang.Enum
        {
            /// <summary>
            /// Passes the constant's name and ordinal to java.lang.Enum; being private, it is
            /// called only from the static constructor, so no further instances can appear.
            /// </summary>
            [Signature("()V")]
            [LineNumberTable(18)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private SupportStatus(string a, int b) : base(a, b)
            {
                GC.KeepAlive(this);
            }

            [LineNumberTable(18)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static SupportStatus[] values()
            {
                // Returns a clone so a caller that writes into the array cannot alter ordinalMap,
                // which holds SUPPORTED at 0, UNSUPPORTED at 1 and PARTIALLY_SUPPORTED at 2.
                return (SupportStatus[])SupportStatus.ordinalMap.Clone();
            }

            [LineNumberTable(18)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static SupportStatus valueOf(string name)
            {
                // Resolution goes through java.lang.Enum.valueOf and matches the exact constant
                // name, so "SUPPORTED" resolves while "supported" does not.
                return (SupportStatus)(object)java.lang.Enum.valueOf(ClassLiteral<FeatureSupportResult.SupportStatus>.Value, name);
            }

            /// <summary>
            /// Returns the single instance made in the static constructor; callers such as
            /// checkUnsupportedFeature compare statuses with ==, which depends on there being one
            /// instance per constant.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
            public static SupportStatus SUPPORTED
            {
                [HideFromJava]
                get
                {
                    return SupportStatus.SUPPORTED_enum;
                }
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
            public static SupportStatus UNSUPPORTED
            {
                [HideFromJava]
                get
                {
                    return SupportStatus.UNSUPPORTED_enum;
                }
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
            public static SupportStatus PARTIALLY_SUPPORTED
            {
                [HideFromJava]
                get
                {
                    return SupportStatus.PARTIALLY_SUPPORTED_enum;
                }
            }

            /// <summary>
            /// Each constant is created with its ordinal before ordinalMap is filled in the same
            /// order, so an array index equals the ordinal of the constant stored there.
            /// </summary>
            static SupportStatus()
            {
                SUPPORTED_enum = new SupportStatus("SUPPORTED", 0);
                UNSUPPORTED_enum = new SupportStatus("UNSUPPORTED", 1);
                PARTIALLY_SUPPORTED_enum = new SupportStatus("PARTIALLY_SUPPORTED", 2);
                ordinalMap = new SupportStatus[] { SupportStatus.SUPPORTED_enum, SupportStatus.UNSUPPORTED_enum, SupportStatus.PARTIALLY_SUPPORTED_enum };
            }

            /// <summary>
            /// Mirrors the three constants with the same names and order, so each member's
            /// underlying value equals the matching ordinal; it is hidden from the Java side.
            /// </summary>
            [Serializable]
            [HideFromJava]
            public enum __Enum
            {
                SUPPORTED,
                UNSUPPORTED,
                PARTIALLY_SUPPORTED
            }

            /// <summary>
            /// Backing fields for the public properties; they are assigned only in the static
            /// constructor.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static SupportStatus SUPPORTED_enum;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static SupportStatus UNSUPPORTED_enum;
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static SupportStatus PARTIALLY_SUPPORTED_enum;
            [Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
            private static SupportStatus[] ordinalMap;
        }

        /// <summary>
        /// Stores the three arguments as given without any checks, so null strings are kept and
        /// later returned by the getters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 176, 104, 103, 103, 103 })]
        public FeatureSupportResult(FeatureSupportResult.SupportStatus status, string featureDescription, string additionalInfo)
        {
            FeatureSupportResult a = this;
            this.status = status;
            this.featureDescription = featureDescription;
            this.additionalInfo = additionalInfo;
        }

        /// <summary>
        /// Status-only form for results that carry no text; both getFeatureDescription and
        /// getAdditionalInfo then return null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 170, 104, 103, 103, 103 })]
        public FeatureSupportResult(FeatureSupportResult.SupportStatus status)
        {
            FeatureSupportResult a = this;
            this.status = status;
            featureDescription = null;
            additionalInfo = null;
        }

        public virtual FeatureSupportResult.SupportStatus getStatus()
        {
            return status;
        }

        public virtual string getFeatureDescription()
        {
            return featureDescription;
        }

        public virtual string getAdditionalInfo()
        {
            return additionalInfo;
        }

        /// <summary>
        /// Marked final and assigned only in the constructors, so a result keeps its values after
        /// creation.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private FeatureSupportResult.SupportStatus status;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string featureDescription;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string additionalInfo;
    }
}
