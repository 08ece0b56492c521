/*
 * Fixes the SQIsign level 3 encoding sizes and objects and forwards every operation to
 * SQIsignEncode with them, at offset 0 for all except secretKeyFromBytesFull. The static
 * constructor builds the shared Params before any method runs, pairing the level 3 field, the
 * level 3 O0 order, the quaternion algebra from QuatRepresentIntegerParamsLvl3, and a FromHint
 * adapter that routes secret-key basis reconstruction to EcBasisLvl3. The sizes depend on one
 * another: 97 = 2*48 + 1, 529 = 97 + 48 + 4*48 + 4*48 and 224 = 96 + 2 + 4*25 + 24 + 2, and
 * SQIsignEncode checks the last two when encoding.
 */
using System;
using System.Runtime.CompilerServices;
using org.bouncycastle.pqc.crypto.sqisign;

namespace org.bouncycastle.pqc.crypto.sqisign
{
	internal sealed class SQIsignEncodeLvl3 : java.lang.Object
	{
		public const int FP_ENCODED_BYTES = 48;
        public const int TORSION_2POWER_BYTES = 48;
        public const int PUBLICKEY_BYTES = 97;
        public const int SECRETKEY_BYTES = 529;
        public const int SIGNATURE_BYTES = 224;
        public const int RESPONSE_MAT_ENTRY_BYTES = 25;
        public const int CHALL_COEFF_BYTES = 24;

		private static SQIsignEncode.Params PARAMS;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SQIsignEncodeLvl3()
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
		public static byte[] signatureToBytes(SQIsignSignatureLvl3 sig)
		{
			return SQIsignEncode.signatureToBytes(PARAMS, sig);
		}

		/// <summary>
		/// Allocates a fresh level 3 signature and lets the shared decoder fill it; src must hold
		/// at least 224 bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SQIsignSignatureLvl3 signatureFromBytes(byte[] src)
		{
            SQIsignSignatureLvl3 sig = new SQIsignSignatureLvl3();
			SQIsignEncode.signatureFromBytes(PARAMS, sig, src, 0);
			return sig;
		}

        static SQIsignEncodeLvl3()
        {
            // 376 is passed as torsionEvenPower, the value handed to EcBasisLvl3.fromHint when a
            // secret key is decoded.
            PARAMS = new SQIsignEncode.Params(GfFieldLvl3.INSTANCE, FP_ENCODED_BYTES, TORSION_2POWER_BYTES, PUBLICKEY_BYTES, SECRETKEY_BYTES, SIGNATURE_BYTES, RESPONSE_MAT_ENTRY_BYTES, CHALL_COEFF_BYTES, 376, ExtremalOrdersLvl3.MAXORD_O0, QuatRepresentIntegerParamsLvl3.QUATALG_PINFTY, new FromHintLvl3());
        }

        /// <summary>
        /// Adapter that lets the shared code call the static level 3 fromHint through the FromHint
        /// interface, passing all four arguments through and returning its result.
        /// </summary>
        internal sealed class FromHintLvl3 : java.lang.Object, SQIsignEncode.FromHint
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal FromHintLvl3()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int fromHint(EcBasis p0, EcCurve p1, int p2, int p3)
			{
				return EcBasisLvl3.fromHint(p0, p1, p2, p3);
			}
		}
	}
}
