/*
 * Offers the NTRU+ cipher service through NTRUPlusCipherSpi, building the base from the name
 * "NTRU+" rather than from a parameter set object. Each CipherSpi engine method appears twice. A
 * NameSig access stub casts this to the base type and repeats the call, while a baseEngine helper
 * calls through base. Neither kind keeps state or changes arguments or results, so mode, key and
 * buffer handling, and any resulting exceptions, belong to the base class. Java sees the type as
 * the public static nested class NTRUPlusCipherSpi$Base.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable 1591

namespace org.bouncycastle.pqc.jcajce.provider.ntruplus
{
	#region NTRUPlusCipherSpi
	/// <summary>
	/// This class is exposed to Java as a public static class nested in NTRUPlusCipherSpi, with no
	/// source file recorded.
	/// </summary>
	[NonNestedOuterClass("org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi")]
	[InnerClass("org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi$Base", Modifiers.Public | Modifiers.Static)]
	[SourceFile(null)]
	public class NTRUPlusCipherSpiBase : global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi
	{
		/// <summary>
		/// "NTRU+" is passed to the base constructor where the sibling classes pass a parameter
		/// set. The Throws attribute tells Java callers that construction may raise
		/// NoSuchAlgorithmException, so they must handle or declare it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.security.NoSuchAlgorithmException" })]
		public NTRUPlusCipherSpiBase() : base("NTRU+")
		{
		}

		/// <summary>
		/// This stub is hidden from Java reflection, stack walks and stack traces, and NameSig maps
		/// it to the Java name shown. The cast is what lets it reach NTRUPlusCipherSpi; without it
		/// the call resolves to this same method and recurses until the stack overflows.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>0|engineSetMode", "(Ljava.lang.String;)V")]
		protected internal void engineSetMode(string arg1)
		{
			((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineSetMode(arg1);
		}

		/// <summary>
		/// base binds statically to the base class's engineSetMode, bypassing any override below
		/// this class.
		/// </summary>
		[HideFromJava]
		protected internal void baseEngineSetMode(string arg1)
		{
			base.engineSetMode(arg1);
		}


		/// <summary>
		/// The padding name is forwarded unchanged, and the base decides whether it is valid.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>1|engineSetPadding", "(Ljava.lang.String;)V")]
		protected internal void engineSetPadding(string arg1)
		{
			((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineSetPadding(arg1);
		}

		/// <summary>
		/// This Java-hidden helper binds directly to the base padding method.
		/// </summary>
		[HideFromJava]
		protected internal void baseEngineSetPadding(string arg1)
		{
			base.engineSetPadding(arg1);
		}


		/// <summary>
		/// The base's key size, in bits per the CipherSpi contract, is returned as is.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>2|engineGetKeySize", "(Ljava.security.Key;)I")]
		protected internal int engineGetKeySize(global::java.security.Key arg1)
		{
			return ((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineGetKeySize(arg1);
		}

		[HideFromJava]
		protected internal int baseEngineGetKeySize(global::java.security.Key arg1)
		{
			return base.engineGetKeySize(arg1);
		}


		/// <summary>
		/// The block size comes straight from the base.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>3|engineGetBlockSize", "()I")]
		protected internal int engineGetBlockSize()
		{
			return ((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineGetBlockSize();
		}

		[HideFromJava]
		protected internal int baseEngineGetBlockSize()
		{
			return base.engineGetBlockSize();
		}


		/// <summary>
		/// arg1 is an input byte count, and the base computes the output size for it.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>4|engineGetOutputSize", "(I)I")]
		protected internal int engineGetOutputSize(int arg1)
		{
			return ((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineGetOutputSize(arg1);
		}

		[HideFromJava]
		protected internal int baseEngineGetOutputSize(int arg1)
		{
			return base.engineGetOutputSize(arg1);
		}


		/// <summary>
		/// Whatever IV result the base returns is passed back without copying.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>5|engineGetIV", "()[B")]
		protected internal byte[] engineGetIV()
		{
			return ((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineGetIV();
		}

		[HideFromJava]
		protected internal byte[] baseEngineGetIV()
		{
			return base.engineGetIV();
		}


		/// <summary>
		/// The base's AlgorithmParameters are returned unchanged.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>6|engineGetParameters", "()Ljava.security.AlgorithmParameters;")]
		protected internal global::java.security.AlgorithmParameters engineGetParameters()
		{
			return ((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineGetParameters();
		}

		[HideFromJava]
		protected internal global::java.security.AlgorithmParameters baseEngineGetParameters()
		{
			return base.engineGetParameters();
		}


		/// <summary>
		/// arg1 selects the operation mode, arg2 is the key and arg3 the random source. The
		/// engineInit overloads are told apart only by their third argument, so each NameSig
		/// descriptor must match its own signature.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>7|engineInit", "(ILjava.security.Key;Ljava.security.SecureRandom;)V")]
		protected internal void engineInit(int arg1,  global::java.security.Key arg2, global::java.security.SecureRandom arg3)
		{
			((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineInit(arg1, arg2, arg3);
		}

		[HideFromJava]
		protected internal void baseEngineInit(int arg1,  global::java.security.Key arg2, global::java.security.SecureRandom arg3)
		{
			base.engineInit(arg1, arg2, arg3);
		}


		/// <summary>
		/// The AlgorithmParameterSpec overload is forwarded unchanged, with the cast keeping the
		/// four-argument form.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>8|engineInit", "(ILjava.security.Key;Ljava.security.spec.AlgorithmParameterSpec;Ljava.security.SecureRandom;)V")]
		protected internal void engineInit(int arg1,  global::java.security.Key arg2, global::java.security.spec.AlgorithmParameterSpec arg3, global::java.security.SecureRandom arg4)
		{
			((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineInit(arg1, arg2, arg3, arg4);
		}

		[HideFromJava]
		protected internal void baseEngineInit(int arg1,  global::java.security.Key arg2, global::java.security.spec.AlgorithmParameterSpec arg3, global::java.security.SecureRandom arg4)
		{
			base.engineInit(arg1, arg2, arg3, arg4);
		}


		/// <summary>
		/// The AlgorithmParameters overload is forwarded the same way.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>9|engineInit", "(ILjava.security.Key;Ljava.security.AlgorithmParameters;Ljava.security.SecureRandom;)V")]
		protected internal void engineInit(int arg1,  global::java.security.Key arg2, global::java.security.AlgorithmParameters arg3, global::java.security.SecureRandom arg4)
		{
			((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineInit(arg1, arg2, arg3, arg4);
		}

		[HideFromJava]
		protected internal void baseEngineInit(int arg1,  global::java.security.Key arg2, global::java.security.AlgorithmParameters arg3, global::java.security.SecureRandom arg4)
		{
			base.engineInit(arg1, arg2, arg3, arg4);
		}


		/// <summary>
		/// The base processes arg3 bytes of arg1 starting at offset arg2 and returns a new array.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>10|engineUpdate", "([BII)[B")]
		protected internal byte[] engineUpdate(byte[] arg1, int arg2, int arg3)
		{
			return ((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineUpdate(arg1, arg2, arg3);
		}

		[HideFromJava]
		protected internal byte[] baseEngineUpdate(byte[] arg1, int arg2, int arg3)
		{
			return base.engineUpdate(arg1, arg2, arg3);
		}


		/// <summary>
		/// Output lands in arg4 starting at arg5, and the number of bytes written is returned.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>11|engineUpdate", "([BII[BI)I")]
		protected internal int engineUpdate(byte[] arg1, int arg2, int arg3, byte[] arg4, int arg5)
		{
			return ((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineUpdate(arg1, arg2, arg3, arg4, arg5);
		}

		[HideFromJava]
		protected internal int baseEngineUpdate(byte[] arg1, int arg2, int arg3, byte[] arg4, int arg5)
		{
			return base.engineUpdate(arg1, arg2, arg3, arg4, arg5);
		}


		/// <summary>
		/// This finishes the operation over arg3 bytes of arg1 from arg2 and returns the result
		/// array.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>12|engineDoFinal", "([BII)[B")]
		protected internal byte[] engineDoFinal(byte[] arg1, int arg2, int arg3)
		{
			return ((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineDoFinal(arg1, arg2, arg3);
		}

		[HideFromJava]
		protected internal byte[] baseEngineDoFinal(byte[] arg1, int arg2, int arg3)
		{
			return base.engineDoFinal(arg1, arg2, arg3);
		}


		/// <summary>
		/// The final output is written to arg4 at arg5, and its length is returned.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>13|engineDoFinal", "([BII[BI)I")]
		protected internal int engineDoFinal(byte[] arg1, int arg2, int arg3, byte[] arg4, int arg5)
		{
			return ((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineDoFinal(arg1, arg2, arg3, arg4, arg5);
		}

		[HideFromJava]
		protected internal int baseEngineDoFinal(byte[] arg1, int arg2, int arg3, byte[] arg4, int arg5)
		{
			return base.engineDoFinal(arg1, arg2, arg3, arg4, arg5);
		}


		/// <summary>
		/// The base turns the key into wrapped bytes.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>14|engineWrap", "(Ljava.security.Key;)[B")]
		protected internal byte[] engineWrap(global::java.security.Key arg1)
		{
			return ((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineWrap(arg1);
		}

		[HideFromJava]
		protected internal byte[] baseEngineWrap(global::java.security.Key arg1)
		{
			return base.engineWrap(arg1);
		}


		/// <summary>
		/// The base recovers a key from the wrapped bytes in arg1, given algorithm name arg2 and
		/// key type arg3.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>15|engineUnwrap", "([BLjava.lang.String;I)Ljava.security.Key;")]
		protected internal global::java.security.Key engineUnwrap(byte[] arg1, string arg2, int arg3)
		{
			return ((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineUnwrap(arg1, arg2, arg3);
		}

		[HideFromJava]
		protected internal global::java.security.Key baseEngineUnwrap(byte[] arg1, string arg2, int arg3)
		{
			return base.engineUnwrap(arg1, arg2, arg3);
		}

	}
	#endregion
}
