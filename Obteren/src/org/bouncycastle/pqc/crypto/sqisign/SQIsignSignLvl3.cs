/*
 * Binds the level-independent signing routine SQIsignSign.protocolsSign to level-3 arithmetic. The
 * static constructor fills PARAMS once with the level-3 field, precomputed constants, the maximal
 * order, the endomorphism actions of table entry 0 and four stateless adapters. protocolsSign
 * hands that shared Params and the caller's signature object, curve, secret key data, message and
 * random source to the shared routine and returns its status unchanged. Each nested adapter
 * implements one SQIsignSign interface by forwarding to a level-3 class: Dim2Id2IsoLvl3,
 * EcBasisLvl3, ThetaChainLvl3 or SQIsignHashLvl3.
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
	internal sealed class SQIsignSignLvl3 : global::java.lang.Object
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
		/// Private, so the class is used only through its static members.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private SQIsignSignLvl3()
		{
		}
		
		/// <summary>
		/// Parameter a is an output that SQIsignSigner encodes afterwards. The returned int is the
		/// shared routine's status, and SQIsignSigner throws on anything but 1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int protocolsSign(global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSignatureLvl3 a, 
			global::org.bouncycastle.pqc.crypto.sqisign.EcCurve b, global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSecretKeyData c, byte[] d, global::java.security.SecureRandom e)
		{
			return global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSign.protocolsSign(SQIsignSignLvl3.PARAMS, a, b, c, d, e);
		}
		
		static SQIsignSignLvl3()
		{
			// Arguments bind by position and must follow the Params constructor's order. Among the
			// integer literals only 192 and 376 differ from the other levels. longValueExact
			// throws if P_COFACTOR_FOR_2F exceeds a long, which makes later use of this class
			// throw TypeInitializationException.
			SQIsignSignLvl3.PARAMS = new global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSign.Params(global::org.bouncycastle.pqc.crypto.sqisign.GfFieldLvl3.INSTANCE, global::org.bouncycastle.pqc.crypto.sqisign.PrecompLvl3.COM_DEGREE, 
			global::org.bouncycastle.pqc.crypto.sqisign.QuatRepresentIntegerParamsLvl3.QUATALG_PINFTY, 
			32, 
			64, 
			org.bouncycastle.pqc.crypto.sqisign.QuatRepresentIntegerParamsLvl3.INSTANCE, org.bouncycastle.pqc.crypto.sqisign.ExtremalOrdersLvl3.MAXORD_O0, org.bouncycastle.pqc.crypto.sqisign.ExtremalOrdersLvl3.QUAT_PRIME_COFACTOR, 192, 376, 2, org.bouncycastle.util.BigIntegers.longValueExact(org.bouncycastle.pqc.crypto.sqisign.PrecompLvl3.P_COFACTOR_FOR_2F), org.bouncycastle.pqc.crypto.sqisign.PrecompLvl3.IBZ_TORSION_PLUS_2POWER, global::org.bouncycastle.pqc.crypto.sqisign.CurvesWithEndomorphismsLvl3.CURVES_WITH_ENDOMORPHISMS[0].actionI, global::org.bouncycastle.pqc.crypto.sqisign.CurvesWithEndomorphismsLvl3.CURVES_WITH_ENDOMORPHISMS[0].actionJ, global::org.bouncycastle.pqc.crypto.sqisign.CurvesWithEndomorphismsLvl3.CURVES_WITH_ENDOMORPHISMS[0].actionGen2, global::org.bouncycastle.pqc.crypto.sqisign.CurvesWithEndomorphismsLvl3.CURVES_WITH_ENDOMORPHISMS[0].actionGen3, global::org.bouncycastle.pqc.crypto.sqisign.CurvesWithEndomorphismsLvl3.CURVES_WITH_ENDOMORPHISMS[0].actionGen4, new global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSignLvl3.IdealToIsogenyImpl(), new global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSignLvl3.ToHintImpl(), new global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSignLvl3.ChainComputeImpl(), new global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSignLvl3.HashToChallengeImpl());
		}
		
		/// <summary>
		/// Stateless adapter held in PARAMS. It passes its four arguments unchanged to
		/// Dim2Id2IsoLvl3 and returns that int status.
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
				return Dim2Id2IsoLvl3.arbitraryIsogenyEvaluation(a, b, c, d);
			}
		}
		
		/// <summary>
		/// Stateless adapter for SQIsignSign.ToHint that returns EcBasisLvl3.toHint's result for
		/// the basis, curve and integer given.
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
				return EcBasisLvl3.toHint(a, b, c);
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
				// Converting d to an int and back leaves it unchanged, so ThetaChainLvl3 gets the
				// same eight arguments.
				int flag = d ? 1 : 0;
				return ThetaChainLvl3.chainComputeAndEvalRandomized(a, b, c, flag != 0, e, f, g, h);
			}
		}
		
		/// <summary>
		/// Stateless adapter for SQIsignSign.HashToChallenge; the BigInteger comes from
		/// SQIsignHashLvl3 applied to both curves and the bytes.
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
				return SQIsignHashLvl3.hashToChallenge(a, b, c);
			}
		}
	}
}
