/*
 * Offers the NTRU+ cipher service with the parameter set NTRUPlusParameters.seh fixed at
 * construction, and otherwise defers wholly to NTRUPlusCipherSpi. Each CipherSpi engine method is
 * paired. An access stub, given its Java name by NameSig, casts this to the base type and repeats
 * the call. A baseEngine helper reaches the base implementation through base. No member here keeps
 * state or changes what passes through, so modes, keys, buffer checks and failures are all handled
 * by the base class. Java sees the type as the public static nested class
 * NTRUPlusCipherSpi$NTRUPlus768.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable 1591

namespace org.bouncycastle.pqc.jcajce.provider.ntruplus
{
	#region NTRUPlusCipherSpi
	/// <summary>
	/// The attributes give this top-level C# class its Java identity as a public static member
	/// class of NTRUPlusCipherSpi, with a null source file.
	/// </summary>
	[NonNestedOuterClass("org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi")]
	[InnerClass("org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi$NTRUPlus768", Modifiers.Public | Modifiers.Static)]
	[SourceFile(null)]
	public class NTRUPlus768CipherSpi : global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi
	{
		/// <summary>
		/// The seh parameter set is handed to the base constructor and applies to every instance;
		/// NoInlining stops the constructor being folded into its callers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NTRUPlus768CipherSpi() : base(global::org.bouncycastle.pqc.crypto.ntruplus.NTRUPlusParameters.seh)
		{
		}

		/// <summary>
		/// Hidden from Java reflection, stack walks and stack traces, this stub answers to the Java
		/// name in NameSig. The cast is what reaches NTRUPlusCipherSpi; calling engineSetMode
		/// without it would select this same method again and recurse without end.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>0|engineSetMode", "(Ljava.lang.String;)V")]
		protected internal void engineSetMode(string arg1)
		{
			((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineSetMode(arg1);
		}

		/// <summary>
		/// base binds non-virtually to NTRUPlusCipherSpi's engineSetMode, so no override declared
		/// below this class can intercept the call.
		/// </summary>
		[HideFromJava]
		protected internal void baseEngineSetMode(string arg1)
		{
			base.engineSetMode(arg1);
		}


		/// <summary>
		/// The padding string reaches the base untouched; acceptance or rejection happens there.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>1|engineSetPadding", "(Ljava.lang.String;)V")]
		protected internal void engineSetPadding(string arg1)
		{
			((global::org.bouncycastle.pqc.jcajce.provider.ntruplus.NTRUPlusCipherSpi)this).engineSetPadding(arg1);
		}

		/// <summary>
		/// This helper is invisible to Java and calls the base padding method directly.
		/// </summary>
		[HideFromJava]
		protected internal void baseEngineSetPadding(string arg1)
		{
			base.engineSetPadding(arg1);
		}


		/// <summary>
		/// The base measures the key, in bits by the CipherSpi contract, and its answer is returned
		/// unchanged.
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
		/// The block size is taken as reported by the base.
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
		/// arg1 is the input length; the base alone derives the output size for it.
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
		/// The base's IV result, array or null, comes back untouched.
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
		/// The AlgorithmParameters object is whatever the base returns.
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
		/// Here arg1 is the cipher mode, arg2 the key and arg3 the random source. Because the
		/// engineInit overloads differ only in their third argument, each NameSig descriptor has to
		/// match its own signature.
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
		/// The parameter-spec overload of engineInit is forwarded unchanged, with the cast keeping
		/// the four-argument form.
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
		/// This overload takes AlgorithmParameters rather than a spec and is forwarded the same
		/// way.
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
		/// The base processes arg3 bytes of arg1 from offset arg2 and returns them as a new array.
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
		/// The result is written to arg4 starting at arg5, and the count of bytes written comes
		/// back.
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
		/// The last arg3 bytes from arg1 at arg2 complete the operation, and a result array is
		/// returned.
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
		/// The final bytes go into arg4 from arg5, and their count is returned.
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
		/// The base produces the wrapped form of the key.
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
		/// The base rebuilds a key from the wrapped bytes in arg1, using algorithm name arg2 and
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
