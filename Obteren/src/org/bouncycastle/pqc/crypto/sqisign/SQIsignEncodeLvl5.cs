/*
 * Fixes the SQIsign level 5 encoding sizes and objects and forwards every operation to
 * SQIsignEncode with them, at offset 0 for all except secretKeyFromBytesFull. The static
 * constructor builds the shared Params before any method runs, pairing the level 5 field, the
 * level 5 O0 order, the quaternion algebra from QuatRepresentIntegerParamsLvl5, and a FromHint
 * adapter that routes secret-key basis reconstruction to EcBasisLvl5. The sizes depend on one
 * another: 129 = 2*64 + 1, 701 = 129 + 64 + 4*64 + 4*63 and 292 = 128 + 2 + 4*32 + 32 + 2, and
 * SQIsignEncode checks the last two when encoding.
 */
using System;
using System.Runtime.CompilerServices;
using org.bouncycastle.pqc.crypto.sqisign;

namespace org.bouncycastle.pqc.crypto.sqisign
{
	internal sealed class SQIsignEncodeLvl5 : java.lang.Object
	{
		public const int FP_ENCODED_BYTES = 64;
        /// <summary>
        /// Torsion matrix entries take 63 bytes, one fewer than an Fp value, which the 701-byte
        /// secret key total depends on.
        /// </summary>
        public const int TORSION_2POWER_BYTES = 63;
        public const int PUBLICKEY_BYTES = 129;
        public const int SECRETKEY_BYTES = 701;
        public const int SIGNATURE_BYTES = 292;
        public const int RESPONSE_MAT_ENTRY_BYTES = 32;
        public const int CHALL_COEFF_BYTES = 32;

		private static SQIsignEncode.Params PARAMS;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SQIsignEncodeLvl5()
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
		public static byte[] signatureToBytes(SQIsignSignatureLvl5 sig)
		{
			return SQIsignEncode.signatureToBytes(PARAMS, sig);
		}

		/// <summary>
		/// Allocates a fresh level 5 signature and lets the shared decoder fill it; src must hold
		/// at least 292 bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SQIsignSignatureLvl5 signatureFromBytes(byte[] src)
		{
            SQIsignSignatureLvl5 sig = new SQIsignSignatureLvl5();
			SQIsignEncode.signatureFromBytes(PARAMS, sig, src, 0);
			return sig;
		}

        static SQIsignEncodeLvl5()
        {
            // 500 is passed as torsionEvenPower, the value handed to EcBasisLvl5.fromHint when a
            // secret key is decoded.
            PARAMS = new SQIsignEncode.Params(GfFieldLvl5.INSTANCE, FP_ENCODED_BYTES, TORSION_2POWER_BYTES, PUBLICKEY_BYTES, SECRETKEY_BYTES, SIGNATURE_BYTES, RESPONSE_MAT_ENTRY_BYTES, CHALL_COEFF_BYTES, 500, ExtremalOrdersLvl5.MAXORD_O0, QuatRepresentIntegerParamsLvl5.QUATALG_PINFTY, new FromHintLvl5());
        }

        /// <summary>
        /// Adapter that lets the shared code call the static level 5 fromHint through the FromHint
        /// interface, passing all four arguments through and returning its result.
        /// </summary>
        internal sealed class FromHintLvl5 : java.lang.Object, SQIsignEncode.FromHint
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal FromHintLvl5()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int fromHint(EcBasis p0, EcCurve p1, int p2, int p3)
			{
				return EcBasisLvl5.fromHint(p0, p1, p2, p3);
			}
		}
	}
}
