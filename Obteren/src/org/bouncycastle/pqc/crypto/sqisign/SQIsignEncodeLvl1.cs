/*
 * Fixes the SQIsign level 1 encoding sizes and objects and forwards every operation to
 * SQIsignEncode with them, at offset 0 for all except secretKeyFromBytesFull. The static
 * constructor builds the shared Params before any method runs, pairing the level 1 field, the
 * level 1 O0 order and quaternion algebra, and a FromHint adapter that routes secret-key basis
 * reconstruction to EcBasisLvl1. The sizes depend on one another: 65 = 2*32 + 1, 353 = 65 + 32 +
 * 4*32 + 4*32 and 148 = 64 + 2 + 4*16 + 16 + 2, and SQIsignEncode checks the last two when
 * encoding.
 */
using System;
using System.Runtime.CompilerServices;
using org.bouncycastle.pqc.crypto.sqisign;

namespace org.bouncycastle.pqc.crypto.sqisign
{
	internal sealed class SQIsignEncodeLvl1 : java.lang.Object
	{
		public const int FP_ENCODED_BYTES = 32;
        public const int TORSION_2POWER_BYTES = 32;
        public const int PUBLICKEY_BYTES = 65;
        public const int SECRETKEY_BYTES = 353;
        public const int SIGNATURE_BYTES = 148;
        public const int RESPONSE_MAT_ENTRY_BYTES = 16;
        public const int CHALL_COEFF_BYTES = 16;

		private static SQIsignEncode.Params PARAMS;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SQIsignEncodeLvl1()
		{
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] publicKeyToBytes(SQIsignPublicKeyData pk)
		{
			return SQIsignEncode.publicKeyToBytes(PARAMS, pk);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SQIsignPublicKeyData publicKeyFromBytes(byte[] src)
		{
			return SQIsignEncode.publicKeyFromBytes(PARAMS, src, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] secretKeyToBytes(SQIsignSecretKeyData sk, SQIsignPublicKeyData pk, QuatAlg quatalg)
		{
			return SQIsignEncode.secretKeyToBytes(PARAMS, sk, pk, quatalg);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SQIsignSecretKeyData secretKeyFromBytesFull(byte[] src, int offset, SQIsignPublicKeyData pk)
		{
			return SQIsignEncode.secretKeyFromBytesFull(PARAMS, src, offset, pk);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] signatureToBytes(SQIsignSignatureLvl1 sig)
		{
			return SQIsignEncode.signatureToBytes(PARAMS, sig);
		}

		/// <summary>
		/// Allocates a fresh level 1 signature and lets the shared decoder fill it; src must hold
		/// at least 148 bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SQIsignSignatureLvl1 signatureFromBytes(byte[] src)
		{
            SQIsignSignatureLvl1 sig = new SQIsignSignatureLvl1();
			SQIsignEncode.signatureFromBytes(PARAMS, sig, src, 0);
			return sig;
		}

        static SQIsignEncodeLvl1()
        {
            // 248 is passed as torsionEvenPower, the value handed to EcBasisLvl1.fromHint when a
            // secret key is decoded.
            PARAMS = new SQIsignEncode.Params(GfFieldLvl1.INSTANCE, FP_ENCODED_BYTES, TORSION_2POWER_BYTES, PUBLICKEY_BYTES, SECRETKEY_BYTES, SIGNATURE_BYTES, RESPONSE_MAT_ENTRY_BYTES, CHALL_COEFF_BYTES, 248, ExtremalOrdersLvl1.MAXORD_O0, PrecompLvl1.QUATALG_PINFTY, new FromHintLvl1());
        }

        /// <summary>
        /// Adapter that lets the shared code call the static level 1 fromHint through the FromHint
        /// interface, passing all four arguments through and returning its result.
        /// </summary>
        internal sealed class FromHintLvl1 : java.lang.Object, SQIsignEncode.FromHint
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal FromHintLvl1()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int fromHint(EcBasis p0, EcCurve p1, int p2, int p3)
			{
				return EcBasisLvl1.fromHint(p0, p1, p2, p3);
			}
		}
	}
}
