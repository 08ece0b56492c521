/*
 * Binds the level-independent signing routine SQIsignSign.protocolsSign to level-1 arithmetic. The
 * static constructor builds one Params object and stores it in PARAMS. That object holds the
 * level-1 field, precomputed constants, the maximal order, the endomorphism actions of table entry
 * 0 and four stateless adapters. protocolsSign passes that shared Params, plus the caller's
 * signature object, curve, secret key data, message and random source, straight through and
 * returns the callee's status. Each nested adapter implements one SQIsignSign interface by
 * forwarding to a level-1 class, so the shared code reaches Dim2Id2IsoLvl1, EcBasisLvl1,
 * ThetaChainLvl1 and SQIsignHashLvl1 only through Params.
 */
using System;
using System.Runtime;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Reflection.Emit;
using IKVM.Attributes;
namespace org.bouncycastle.pqc.crypto.sqisign
{
	[global::IKVM.Attributes.SourceFile(null)]
	internal sealed class SQIsignSignLvl1 : global::java.lang.Object
	{
		
		/// <summary>
		/// Written only by the static constructor, so every protocolsSign call receives the same
		/// Params instance.
		/// </summary>
		[Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSign.Params PARAMS;
		
		/// <summary>
		/// The body is empty. Calling it is still a static member access, which forces the static
		/// constructor to run and build PARAMS if it has not run yet.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ensureInitialized()
		{
		}
		
		/// <summary>
		/// Private, so no instance can exist and all use goes through the static members.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private SQIsignSignLvl1()
		{
		}
		
		/// <summary>
		/// Parameter a is an output that SQIsignSigner encodes after this returns. The int is the
		/// callee's status unchanged, and SQIsignSigner treats any value other than 1 as failure.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int protocolsSign(global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSignatureLvl1 a, global::org.bouncycastle.pqc.crypto.sqisign.EcCurve b, global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSecretKeyData c, byte[] d, global::java.security.SecureRandom e)
		{
			return global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSign.protocolsSign(SQIsignSignLvl1.PARAMS, a, b, c, d, e);
		}
		static SQIsignSignLvl1()
		{
			// Arguments bind by position, so their order must match the Params constructor. Among
			// the integer literals only 126 and 248 differ from the Lvl3 and Lvl5 classes.
			// longValueExact throws if P_COFACTOR_FOR_2F does not fit in a long, and any exception
			// here makes later accesses to the class throw TypeInitializationException.
			SQIsignSignLvl1.PARAMS = new global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSign.Params(global::org.bouncycastle.pqc.crypto.sqisign.GfFieldLvl1.INSTANCE, global::org.bouncycastle.pqc.crypto.sqisign.PrecompLvl1.COM_DEGREE, global::org.bouncycastle.pqc.crypto.sqisign.PrecompLvl1.QUATALG_PINFTY, 32, 64, org.bouncycastle.pqc.crypto.sqisign.QuatRepresentIntegerParamsLvl1.INSTANCE, org.bouncycastle.pqc.crypto.sqisign.ExtremalOrdersLvl1.MAXORD_O0, org.bouncycastle.pqc.crypto.sqisign.ExtremalOrdersLvl1.QUAT_PRIME_COFACTOR, 126, 248, 2, org.bouncycastle.util.BigIntegers.longValueExact(org.bouncycastle.pqc.crypto.sqisign.PrecompLvl1.P_COFACTOR_FOR_2F), org.bouncycastle.pqc.crypto.sqisign.PrecompLvl1.IBZ_TORSION_PLUS_2POWER, global::org.bouncycastle.pqc.crypto.sqisign.EndomorphismActionLvl1.CURVES_WITH_ENDOMORPHISMS[0].actionI, global::org.bouncycastle.pqc.crypto.sqisign.EndomorphismActionLvl1.CURVES_WITH_ENDOMORPHISMS[0].actionJ, global::org.bouncycastle.pqc.crypto.sqisign.EndomorphismActionLvl1.CURVES_WITH_ENDOMORPHISMS[0].actionGen2, global::org.bouncycastle.pqc.crypto.sqisign.EndomorphismActionLvl1.CURVES_WITH_ENDOMORPHISMS[0].actionGen3, global::org.bouncycastle.pqc.crypto.sqisign.EndomorphismActionLvl1.CURVES_WITH_ENDOMORPHISMS[0].actionGen4, new global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSignLvl1.IdealToIsogenyImpl(), new global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSignLvl1.ToHintImpl(), new global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSignLvl1.ChainComputeImpl(), new global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSignLvl1.HashToChallengeImpl());
		}
		
		/// <summary>
		/// Stateless adapter stored in PARAMS. It forwards arbitraryIsogenyEvaluation to
		/// Dim2Id2IsoLvl1 with the same four arguments and returns its int status.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		[InnerClass(null, 0)]
		[EnclosingMethod(null, null, null)]
		[global::IKVM.Attributes.SourceFile(null)]
		internal class IdealToIsogenyImpl : global::java.lang.Object, SQIsignSign.IdealToIsogeny
		{
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal IdealToIsogenyImpl()
			{
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int arbitraryIsogenyEvaluation(EcBasis a, EcCurve b, QuatLeftIdeal c, java.security.SecureRandom d)
			{
				return Dim2Id2IsoLvl1.arbitraryIsogenyEvaluation(a, b, c, d);
			}
		}
		
		/// <summary>
		/// Stateless adapter for SQIsignSign.ToHint that returns EcBasisLvl1.toHint's result for
		/// the given basis, curve and integer.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		[InnerClass(null, 0)]
		[EnclosingMethod(null, null, null)]
		[global::IKVM.Attributes.SourceFile(null)]
		internal class ToHintImpl : global::java.lang.Object, SQIsignSign.ToHint
		{
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ToHintImpl()
			{
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int toHint(EcBasis a, EcCurve b, int c)
			{
				return EcBasisLvl1.toHint(a, b, c);
			}
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		[InnerClass(null, 0)]
		[EnclosingMethod(null, null, null)]
		[global::IKVM.Attributes.SourceFile(null)]
		internal class ChainComputeImpl : global::java.lang.Object, SQIsignSign.ChainComputeAndEvalRandomized
		{
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ChainComputeImpl()
			{
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int chainComputeAndEvalRandomized(int a, ThetaCoupleCurve b, ThetaKernelCouplePoints c, bool d, 
				ThetaCoupleCurve e, ThetaCouplePoint[] f, int g, java.security.SecureRandom h)
			{
				// The round trip through an int leaves d unchanged, so ThetaChainLvl1 receives
				// exactly the eight arguments given here.
				int flag = d ? 1 : 0;
				return ThetaChainLvl1.chainComputeAndEvalRandomized(a, b, c, flag != 0, e, f, g, h);
			}
		}
		
		/// <summary>
		/// Stateless adapter for SQIsignSign.HashToChallenge; the BigInteger challenge comes from
		/// SQIsignHashLvl1 applied to the two curves and the byte array.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		[InnerClass(null, 0)]
		[EnclosingMethod(null, null, null)]
		[global::IKVM.Attributes.SourceFile(null)]
		internal class HashToChallengeImpl : global::java.lang.Object, SQIsignSign.HashToChallenge
		{
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal HashToChallengeImpl()
			{
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual java.math.BigInteger hashToChallenge(EcCurve a, EcCurve b, byte[] c)
			{
				return SQIsignHashLvl1.hashToChallenge(a, b, c);
			}
		}
	}
}
