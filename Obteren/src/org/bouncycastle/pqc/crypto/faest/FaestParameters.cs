/*
 * Holds the twelve fixed FAEST parameter sets, six plain and six with the em flag, each at lambda
 * 128, 192 or 256 in an "s" and an "f" form. A static constructor builds them all from positional
 * number lists, and the private constructor derives tau0, tau1, k and L from lambda, tau and
 * wGrind. Instances are read-only; callers get them through the static properties or byName and
 * read sizes through the getters, as FaestKeyPairGenerator does for its key, input and output
 * lengths.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using org.bouncycastle.util;

namespace org.bouncycastle.pqc.crypto.faest {
    [SourceFileAttribute((string)null)]
    public sealed class FaestParameters : java.lang.Object {
        /// <summary>
        /// The twelve shared instances, filled by the static constructor before any static member
        /// of the class is first used.
        /// </summary>
        internal static FaestParameters faest128s;
        internal static FaestParameters faest128f;
        internal static FaestParameters faest192s;
        internal static FaestParameters faest192f;
        internal static FaestParameters faest256s;
        internal static FaestParameters faest256f;
        internal static FaestParameters faestEm128s;
        internal static FaestParameters faestEm128f;
        internal static FaestParameters faestEm192s;
        internal static FaestParameters faestEm192f;
        internal static FaestParameters faestEm256s;
        internal static FaestParameters faestEm256f;

        /// <summary>
        /// Matches the largest lambda in the table, 256.
        /// </summary>
        public const int MAX_LAMBDA = 256;
        /// <summary>
        /// Matches the largest tau in the table, the 32 of faest_256f and faest_em_256f.
        /// </summary>
        public const int MAX_TAU = 32;
        public const int UNIVERSAL_HASH_B = 2;
        /// <summary>
        /// Byte length of the IV; FaestPrg.prg copies exactly 16 IV bytes into its counter block.
        /// </summary>
        public const int IV_SIZE = 16;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string name;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private bool em;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int lambda;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int tau;

        /// <summary>
        /// Subtracted from lambda before the remaining bits are split across the tau parts; see the
        /// constructor.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int wGrind;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int tOpen;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int ell;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int k;

        /// <summary>
        /// tau0, tau1, k and L are not passed in; the constructor computes them.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int tau0;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int tau1;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int L;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int Nst;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int Ske;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int R;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int Senc;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int Lke;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int Lenc;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int C;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int beta;

        /// <summary>
        /// Number of random input bytes, which lead both the public and the private key.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int owfInputSize;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int owfOutputSize;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int pkSize;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int skSize;

        /// <summary>
        /// Signature byte length; unlike k or L it is taken straight from the table and not
        /// derived.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int sigSize;

        internal int getBeta() {
            return beta;
        }

        public int getEll() {
            return ell;
        }

        public int getLambda() {
            return lambda;
        }

        internal int getLke() {
            return Lke;
        }

        internal int getR() {
            return R;
        }

        public int getSke() {
            return Ske;
        }

        public bool isEm() {
            return em;
        }

        public int getK() {
            return k;
        }

        public int getL() {
            return L;
        }

        /// <summary>
        /// Byte length of the security level, e.g. 128 gives 16; FaestPrg.prg applies the same
        /// lambda / 8 to size its AES key.
        /// </summary>
        public int getLambdaBytes() {
            return lambda / 8;
        }

        internal int getTOpen() {
            return tOpen;
        }

        public int getTau() {
            return tau;
        }

        public int getTau1() {
            return tau1;
        }

        public int getSigSize() {
            return sigSize;
        }

        public int getWGrind() {
            return wGrind;
        }

        internal int getLenc() {
            return Lenc;
        }

        internal int getNst() {
            return Nst;
        }

        internal int getSenc() {
            return Senc;
        }

        public int getOwfInputSize() {
            return owfInputSize;
        }

        public int getOwfOutputSize() {
            return owfOutputSize;
        }

        public int getPkSize() {
            return pkSize;
        }

        public int getSkSize() {
            return skSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FaestParameters(string name, bool em, int lambda, int tau, int wGrind, int tOpen, int ell, int nst, int ske, int r, int senc, int lke, int lenc, int c, int beta, int owfInputSize, int owfOutputSize, int pkSize, int skSize, int sigSize) {
            this.name = name;
            this.em = em;
            this.lambda = lambda;
            this.tau = tau;
            this.wGrind = wGrind;
            this.tOpen = tOpen;
            this.ell = ell;

            // The bits left after wGrind are shared over tau parts, tau1 parts getting k bits and
            // tau0 parts k - 1 bits, which always adds back to grindBits. For faest_128f (lambda
            // 128, tau 16, wGrind 8): 120 bits, tau1 = 120 % 16 = 8, tau0 = 8, k = 120 / 16 + 1 =
            // 8, and 8 * 8 + 8 * 7 = 120.
            int grindBits = lambda - wGrind;
            tau1 = grindBits % tau;
            tau0 = tau - tau1;
            k = grindBits / tau + 1;
            // Subtraction binds tighter than the shift, so 1 << k - 1 is 1 << (k - 1). For
            // faest_128f L = 8 * 256 + 8 * 128 = 3072; for faest_128s (121 bits, tau 11) tau1 = 0,
            // k = 12 and L = 11 * 2048 = 22528.
            L = tau1 * (1 << k) + tau0 * (1 << k - 1);

            Nst = nst;
            Ske = ske;
            R = r;
            Senc = senc;
            Lke = lke;
            Lenc = lenc;
            C = c;
            this.beta = beta;
            this.owfInputSize = owfInputSize;
            this.owfOutputSize = owfOutputSize;
            this.pkSize = pkSize;
            this.skSize = skSize;
            this.sigSize = sigSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FaestParameters byName(string str) {
            FaestParameters[] all = new FaestParameters[12] {
                faest128s, faest128f, faest192s, faest192f, faest256s, faest256f,
                faestEm128s, faestEm128f, faestEm192s, faestEm192f, faestEm256s, faestEm256f
            };

            for (int i = 0; i != all.Length; ++i) {
                if (all[i].name.Equals(str)) {
                    return all[i];
                }
            }

            return null;
        }

        public string getName() {
            return name;
        }

        public int getTau0() {
            return tau0;
        }

        internal int getC() {
            return C;
        }

        /// <summary>
        /// Each row ends with owfInputSize, owfOutputSize, pkSize, skSize and sigSize; pkSize is
        /// always owfInputSize + owfOutputSize and skSize is owfInputSize + lambda / 8 (faest_192s:
        /// 16 + 32 = 48 and 16 + 24 = 40), which FaestKeyPairGenerator relies on when it copies
        /// into arrays of those sizes.
        /// </summary>
        static FaestParameters() {
            faest128s = new FaestParameters("faest_128s", false, 128, 11, 7, 102, 1280, 4, 40, 10, 160, 448, 832, 321, 1, 16, 16, 32, 32, 4506);
            faest128f = new FaestParameters("faest_128f", false, 128, 16, 8, 110, 1280, 4, 40, 10, 160, 448, 832, 321, 1, 16, 16, 32, 32, 5924);
            faest192s = new FaestParameters("faest_192s", false, 192, 16, 12, 162, 2496, 4, 32, 12, 192, 448, 1024, 641, 2, 16, 32, 48, 40, 11260);
            faest192f = new FaestParameters("faest_192f", false, 192, 24, 8, 163, 2496, 4, 32, 12, 192, 448, 1024, 641, 2, 16, 32, 48, 40, 14948);
            faest256s = new FaestParameters("faest_256s", false, 256, 22, 6, 245, 3104, 4, 52, 14, 224, 672, 1216, 777, 2, 16, 32, 48, 48, 20696);
            faest256f = new FaestParameters("faest_256f", false, 256, 32, 8, 246, 3104, 4, 52, 14, 224, 672, 1216, 777, 2, 16, 32, 48, 48, 26548);
            // The em sets use equal owfInputSize, owfOutputSize and lambda / 8, e.g. 24, 24 and 24
            // at lambda 192.
            faestEm128s = new FaestParameters("faest_em_128s", true, 128, 11, 7, 103, 960, 4, 0, 10, 160, 128, 832, 241, 1, 16, 16, 32, 32, 3906);
            faestEm128f = new FaestParameters("faest_em_128f", true, 128, 16, 8, 112, 960, 4, 0, 10, 160, 128, 832, 241, 1, 16, 16, 32, 32, 5060);
            faestEm192s = new FaestParameters("faest_em_192s", true, 192, 16, 8, 162, 1728, 6, 0, 12, 288, 192, 1536, 433, 1, 24, 24, 48, 48, 9340);
            faestEm192f = new FaestParameters("faest_em_192f", true, 192, 24, 8, 176, 1728, 6, 0, 12, 288, 192, 1536, 433, 1, 24, 24, 48, 48, 12380);
            faestEm256s = new FaestParameters("faest_em_256s", true, 256, 22, 6, 218, 2688, 8, 0, 14, 448, 256, 2432, 673, 1, 32, 32, 64, 64, 17984);
            faestEm256f = new FaestParameters("faest_em_256f", true, 256, 32, 8, 234, 2688, 8, 0, 14, 448, 256, 2432, 673, 1, 32, 32, 64, 64, 23476);
        }

        /// <summary>
        /// Returns the faest128s field; the eleven properties below follow the same pattern, each
        /// returning one static field.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static FaestParameters faest_128s {
            [HideFromJava]
            get {
                return faest128s;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static FaestParameters faest_128f {
            [HideFromJava]
            get {
                return faest128f;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static FaestParameters faest_192s {
            [HideFromJava]
            get {
                return faest192s;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static FaestParameters faest_192f {
            [HideFromJava]
            get {
                return faest192f;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static FaestParameters faest_256s {
            [HideFromJava]
            get {
                return faest256s;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static FaestParameters faest_256f {
            [HideFromJava]
            get {
                return faest256f;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static FaestParameters faest_em_128s {
            [HideFromJava]
            get {
                return faestEm128s;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static FaestParameters faest_em_128f {
            [HideFromJava]
            get {
                return faestEm128f;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static FaestParameters faest_em_192s {
            [HideFromJava]
            get {
                return faestEm192s;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static FaestParameters faest_em_192f {
            [HideFromJava]
            get {
                return faestEm192f;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static FaestParameters faest_em_256s {
            [HideFromJava]
            get {
                return faestEm256s;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static FaestParameters faest_em_256f {
            [HideFromJava]
            get {
                return faestEm256f;
            }
        }
    }
}
