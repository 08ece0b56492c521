/*
 * Defines three cipher classes that Java code sees as public static nested classes of
 * BIKECipherSpi. BIKE192Cipher and BIKE256Cipher pass a fixed BIKEParameters set to the base
 * constructor, while BIKEBaseCipher passes only the name "BIKE". None adds fields or logic. Every
 * engine method appears twice: a Java-visible member, bound by NameSig to its Java name and
 * descriptor, that calls through a cast to BIKECipherSpi, and a member hidden from Java that calls
 * the inherited implementation through base. All cipher state, and any rule on the order of calls,
 * lives in BIKECipherSpi.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using global::IKVM.Attributes;

namespace org.bouncycastle.pqc.jcajce.provider.bike
{
    /// <summary>
    /// IKVM reads NonNestedOuterClass and InnerClass to present this top-level C# class to Java as
    /// the public static class BIKECipherSpi$BIKE192. SourceFile(null) records no source file name
    /// for it.
    /// </summary>
    [global::IKVM.Attributes.NonNestedOuterClassAttribute("org.bouncycastle.pqc.jcajce.provider.bike.BIKECipherSpi")]
    [global::IKVM.Attributes.InnerClassAttribute("org.bouncycastle.pqc.jcajce.provider.bike.BIKECipherSpi$BIKE192", global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
    [global::IKVM.Attributes.SourceFileAttribute(null)]
    public class BIKE192Cipher : BIKECipherSpi
    {
        /// <summary>
        /// Hands BIKEParameters.bike192 to the BIKECipherSpi constructor, so every inherited engine
        /// method below works with that parameter set; this class holds no state of its own.
        /// NoInlining stops the JIT from inlining the constructor, so it keeps its own stack frame.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BIKE192Cipher() : base(org.bouncycastle.pqc.legacy.bike.BIKEParameters.bike192) { }
        /// <summary>
        /// NameSig binds this member to the Java method engineSetMode with descriptor
        /// (Ljava.lang.String;)V, meaning one String argument and a void return. The number before
        /// the bar runs from 0 to 15 across the class, so overloads that share a Java name still
        /// get distinct entries. The HideFromJava flags keep the member out of reflection, stack
        /// walks and stack traces. The member carries no override keyword, so it hides
        /// BIKECipherSpi's member rather than overriding it. The cast call therefore binds to
        /// BIKECipherSpi's member and cannot recurse back here.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>0|engineSetMode", "(Ljava.lang.String;)V")]
        protected internal void engineSetMode(global::System.String mode) { ((BIKECipherSpi)this).engineSetMode(mode); }
        /// <summary>
        /// Plain HideFromJava hides this member from Java entirely. It calls the inherited
        /// implementation with base., which is a non-virtual call. If the base member is virtual,
        /// the cast call above would reach an override added in a further subclass, but this call
        /// would not.
        /// </summary>
        [HideFromJava]
        protected internal void baseEngineSetMode(global::System.String mode)
        {
            // The mode string is passed on unchanged; BIKECipherSpi decides which values it
            // accepts and what happens on null or an unknown mode.
            base.engineSetMode(mode);
        }
        /// <summary>
        /// Same pattern as engineSetMode, under Java index 1 and descriptor (Ljava.lang.String;)V.
        /// Padding names are checked, if at all, only in BIKECipherSpi.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>1|engineSetPadding", "(Ljava.lang.String;)V")]
        protected internal void engineSetPadding(global::System.String padding) { ((BIKECipherSpi)this).engineSetPadding(padding); }
        /// <summary>
        /// This is the hidden twin of engineSetPadding, and it goes straight to the inherited
        /// implementation.
        /// </summary>
        [HideFromJava]
        protected internal void baseEngineSetPadding(global::System.String padding)
        {
            base.engineSetPadding(padding);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>2|engineGetKeySize", "(Ljava.security.Key;)I")]
        protected internal global::System.Int32 engineGetKeySize(global::java.security.Key key) { return ((BIKECipherSpi)this).engineGetKeySize(key); }
        /// <summary>
        /// The key is forwarded as given. Any rejection of a null or foreign key type has to come
        /// from the base class.
        /// </summary>
        [HideFromJava]
        protected internal int baseEngineGetKeySize(java.security.Key key)
        {
            return base.engineGetKeySize(key);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>3|engineGetBlockSize", "()I")]
        protected internal global::System.Int32 engineGetBlockSize() { return ((BIKECipherSpi)this).engineGetBlockSize(); }
        [HideFromJava]
        protected internal int baseEngineGetBlockSize()
        {
            return base.engineGetBlockSize();
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>4|engineGetOutputSize", "(I)I")]
        protected internal global::System.Int32 engineGetOutputSize(global::System.Int32 inputLen) { return ((BIKECipherSpi)this).engineGetOutputSize(inputLen); }
        /// <summary>
        /// This hidden twin passes inputLen through unchanged, so any overflow check on large
        /// lengths is done, if at all, in the base.
        /// </summary>
        [HideFromJava]
        protected internal int baseEngineGetOutputSize(int inputLen)
        {
            return base.engineGetOutputSize(inputLen);
        }
        /// <summary>
        /// The descriptor ()[B means no arguments and a Java byte[] result. The returned array
        /// comes straight from BIKECipherSpi, so whether it can be null or is shared with internal
        /// state is decided there.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>5|engineGetIV", "()[B")]
        protected internal byte[] engineGetIV() { return ((BIKECipherSpi)this).engineGetIV(); }
        [HideFromJava]
        protected internal byte[] baseEngineGetIV()
        {
            return base.engineGetIV();
        }
        /// <summary>
        /// This returns the AlgorithmParameters object built by BIKECipherSpi, with no wrapping or
        /// copying here.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>6|engineGetParameters", "()Ljava.security.AlgorithmParameters;")]
        protected internal global::java.security.AlgorithmParameters engineGetParameters() { return ((BIKECipherSpi)this).engineGetParameters(); }
        [HideFromJava]
        protected internal java.security.AlgorithmParameters baseEngineGetParameters()
        {
            return base.engineGetParameters();
        }
        /// <summary>
        /// This is the first of three engineInit overloads, at index 7. The descriptor
        /// (ILjava.security.Key;Ljava.security.SecureRandom;)V reads as int opmode, Key and
        /// SecureRandom, with a void return. Index and descriptor together let Java tell this
        /// overload apart from indexes 8 and 9.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>7|engineInit", "(ILjava.security.Key;Ljava.security.SecureRandom;)V")]
        protected internal void engineInit(global::System.Int32 opmode, global::java.security.Key key, global::java.security.SecureRandom random) { ((BIKECipherSpi)this).engineInit(opmode, key, random); }
        /// <summary>
        /// The opmode value, the key and the random source all go to the base as given. Any
        /// validation of opmode belongs to BIKECipherSpi.
        /// </summary>
        [HideFromJava]
        protected internal void baseEngineInit(int opmode, java.security.Key key, java.security.SecureRandom random)
        {
            base.engineInit(opmode, key, random);
        }
        /// <summary>
        /// This is the second engineInit overload, at index 8. It adds an AlgorithmParameterSpec
        /// between the key and the random source, and its descriptor lists
        /// Ljava.security.spec.AlgorithmParameterSpec; in that position.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>8|engineInit", "(ILjava.security.Key;Ljava.security.spec.AlgorithmParameterSpec;Ljava.security.SecureRandom;)V")]
        protected internal void engineInit(global::System.Int32 opmode, global::java.security.Key key, global::java.security.spec.AlgorithmParameterSpec paramSpec, global::java.security.SecureRandom random) { ((BIKECipherSpi)this).engineInit(opmode, key, paramSpec, random); }
        /// <summary>
        /// The paramSpec argument is forwarded even when it is null; its handling is inherited.
        /// </summary>
        [HideFromJava]
        protected internal void baseEngineInit(int opmode, java.security.Key key, java.security.spec.AlgorithmParameterSpec paramSpec, java.security.SecureRandom random)
        {
            base.engineInit(opmode, key, paramSpec, random);
        }
        /// <summary>
        /// This is the third engineInit overload, at index 9. It takes an AlgorithmParameters
        /// object instead of a spec, so its descriptor differs only in the third argument type.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>9|engineInit", "(ILjava.security.Key;Ljava.security.AlgorithmParameters;Ljava.security.SecureRandom;)V")]
        protected internal void engineInit(global::System.Int32 opmode, global::java.security.Key key, global::java.security.AlgorithmParameters algParams, global::java.security.SecureRandom random) { ((BIKECipherSpi)this).engineInit(opmode, key, algParams, random); }
        /// <summary>
        /// This hidden twin passes algParams straight to the matching base overload.
        /// </summary>
        [HideFromJava]
        protected internal void baseEngineInit(int opmode, java.security.Key key, java.security.AlgorithmParameters algParams, java.security.SecureRandom random)
        {
            base.engineInit(opmode, key, algParams, random);
        }
        /// <summary>
        /// The descriptor ([BII)[B reads as byte[] input, int offset and int length, returning a
        /// byte[]. The returned array is produced entirely by BIKECipherSpi.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>10|engineUpdate", "([BII)[B")]
        protected internal byte[] engineUpdate(byte[] input, global::System.Int32 inputOffset, global::System.Int32 inputLen) { return ((BIKECipherSpi)this).engineUpdate(input, inputOffset, inputLen); }
        /// <summary>
        /// The offset and length are not range-checked here, so a slice past the end of input
        /// fails, if it fails, inside the base.
        /// </summary>
        [HideFromJava]
        protected internal byte[] baseEngineUpdate(byte[] input, int inputOffset, int inputLen)
        {
            return base.engineUpdate(input, inputOffset, inputLen);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>11|engineUpdate", "([BII[BI)I")]
        protected internal global::System.Int32 engineUpdate(byte[] input, global::System.Int32 inputOffset, global::System.Int32 inputLen, byte[] output, global::System.Int32 outputOffset) { return ((BIKECipherSpi)this).engineUpdate(input, inputOffset, inputLen, output, outputOffset); }
        /// <summary>
        /// Both buffers are passed by reference to the base, so the base writes into the same
        /// output array the caller supplied.
        /// </summary>
        [HideFromJava]
        protected internal int baseEngineUpdate(byte[] input, int inputOffset, int inputLen, byte[] output, int outputOffset)
        {
            return base.engineUpdate(input, inputOffset, inputLen, output, outputOffset);
        }
        /// <summary>
        /// Index 12 is engineDoFinal in its array-returning form, with the same descriptor shape as
        /// the first engineUpdate.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>12|engineDoFinal", "([BII)[B")]
        protected internal byte[] engineDoFinal(byte[] input, global::System.Int32 inputOffset, global::System.Int32 inputLen) { return ((BIKECipherSpi)this).engineDoFinal(input, inputOffset, inputLen); }
        /// <summary>
        /// This forwards the final input slice. Whether any state is reset after the call is
        /// decided in BIKECipherSpi.
        /// </summary>
        [HideFromJava]
        protected internal byte[] baseEngineDoFinal(byte[] input, int inputOffset, int inputLen)
        {
            return base.engineDoFinal(input, inputOffset, inputLen);
        }
        /// <summary>
        /// Index 13 is the five-argument engineDoFinal, which writes into output at outputOffset
        /// and returns the int from the base.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>13|engineDoFinal", "([BII[BI)I")]
        protected internal global::System.Int32 engineDoFinal(byte[] input, global::System.Int32 inputOffset, global::System.Int32 inputLen, byte[] output, global::System.Int32 outputOffset) { return ((BIKECipherSpi)this).engineDoFinal(input, inputOffset, inputLen, output, outputOffset); }
        /// <summary>
        /// This hidden twin makes the same non-virtual base call as the other base-prefixed
        /// members.
        /// </summary>
        [HideFromJava]
        protected internal int baseEngineDoFinal(byte[] input, int inputOffset, int inputLen, byte[] output, int outputOffset)
        {
            return base.engineDoFinal(input, inputOffset, inputLen, output, outputOffset);
        }
        /// <summary>
        /// The descriptor (Ljava.security.Key;)[B means it takes the Key to wrap and returns the
        /// wrapped bytes produced by BIKECipherSpi.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>14|engineWrap", "(Ljava.security.Key;)[B")]
        protected internal byte[] engineWrap(global::java.security.Key key) { return ((BIKECipherSpi)this).engineWrap(key); }
        /// <summary>
        /// The key goes to the base unchanged. Whether this cipher must first be initialised for
        /// wrapping is enforced, if at all, there.
        /// </summary>
        [HideFromJava]
        protected internal byte[] baseEngineWrap(java.security.Key key)
        {
            return base.engineWrap(key);
        }
        /// <summary>
        /// The descriptor ([BLjava.lang.String;I)Ljava.security.Key; reads as wrapped bytes, an
        /// algorithm name and an int key type, returning a Key. This is the last entry, index 15.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>15|engineUnwrap", "([BLjava.lang.String;I)Ljava.security.Key;")]
        protected internal global::java.security.Key engineUnwrap(byte[] wrappedKey, global::System.String wrappedKeyAlgorithm, global::System.Int32 wrappedKeyType) { return ((BIKECipherSpi)this).engineUnwrap(wrappedKey, wrappedKeyAlgorithm, wrappedKeyType); }
        /// <summary>
        /// All three arguments are forwarded as given. The Key returned, and any failure on
        /// malformed bytes, come from the base.
        /// </summary>
        [HideFromJava]
        protected internal java.security.Key baseEngineUnwrap(byte[] wrappedKey, string wrappedKeyAlgorithm, int wrappedKeyType)
        {
            return base.engineUnwrap(wrappedKey, wrappedKeyAlgorithm, wrappedKeyType);
        }
    }
}
namespace org.bouncycastle.pqc.jcajce.provider.bike
{
    /// <summary>
    /// These IKVM attributes present this class to Java as the public static class
    /// BIKECipherSpi$BIKE256, in the same way as the bike192 class.
    /// </summary>
    [global::IKVM.Attributes.NonNestedOuterClassAttribute("org.bouncycastle.pqc.jcajce.provider.bike.BIKECipherSpi")]
    [global::IKVM.Attributes.InnerClassAttribute("org.bouncycastle.pqc.jcajce.provider.bike.BIKECipherSpi$BIKE256", global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
    [global::IKVM.Attributes.SourceFileAttribute(null)]
    public class BIKE256Cipher : BIKECipherSpi
    {
        /// <summary>
        /// This differs from BIKE192Cipher only in handing BIKEParameters.bike256 to the base, so
        /// the inherited methods work with that parameter set. NoInlining again keeps the
        /// constructor in its own frame.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BIKE256Cipher() : base(org.bouncycastle.pqc.legacy.bike.BIKEParameters.bike256) { }
        /// <summary>
        /// Same index, descriptor and cast call as in BIKE192Cipher. Because this member hides
        /// rather than overrides, the cast call binds to BIKECipherSpi's member and cannot recurse.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>0|engineSetMode", "(Ljava.lang.String;)V")]
        protected internal void engineSetMode(global::System.String mode) { ((BIKECipherSpi)this).engineSetMode(mode); }
        /// <summary>
        /// This is the hidden twin, a non-virtual base call that is invisible to Java.
        /// </summary>
        [HideFromJava]
        protected internal void baseEngineSetMode(string mode)
        {
            base.engineSetMode(mode);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>1|engineSetPadding", "(Ljava.lang.String;)V")]
        protected internal void engineSetPadding(global::System.String padding) { ((BIKECipherSpi)this).engineSetPadding(padding); }
        [HideFromJava]
        protected internal void baseEngineSetPadding(string padding)
        {
            base.engineSetPadding(padding);
        }
        /// <summary>
        /// The key size is computed by BIKECipherSpi, which holds the bike256 parameters given to
        /// the constructor.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>2|engineGetKeySize", "(Ljava.security.Key;)I")]
        protected internal global::System.Int32 engineGetKeySize(global::java.security.Key key) { return ((BIKECipherSpi)this).engineGetKeySize(key); }
        [HideFromJava]
        protected internal int baseEngineGetKeySize(java.security.Key key)
        {
            return base.engineGetKeySize(key);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>3|engineGetBlockSize", "()I")]
        protected internal global::System.Int32 engineGetBlockSize() { return ((BIKECipherSpi)this).engineGetBlockSize(); }
        [HideFromJava]
        protected internal int baseEngineGetBlockSize()
        {
            return base.engineGetBlockSize();
        }
        /// <summary>
        /// The output size for inputLen comes from the base, which holds the bike256 parameter set.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>4|engineGetOutputSize", "(I)I")]
        protected internal global::System.Int32 engineGetOutputSize(global::System.Int32 inputLen) { return ((BIKECipherSpi)this).engineGetOutputSize(inputLen); }
        [HideFromJava]
        protected internal int baseEngineGetOutputSize(int inputLen)
        {
            return base.engineGetOutputSize(inputLen);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>5|engineGetIV", "()[B")]
        protected internal byte[] engineGetIV() { return ((BIKECipherSpi)this).engineGetIV(); }
        [HideFromJava]
        protected internal byte[] baseEngineGetIV()
        {
            return base.engineGetIV();
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>6|engineGetParameters", "()Ljava.security.AlgorithmParameters;")]
        protected internal global::java.security.AlgorithmParameters engineGetParameters() { return ((BIKECipherSpi)this).engineGetParameters(); }
        [HideFromJava]
        protected internal java.security.AlgorithmParameters baseEngineGetParameters()
        {
            return base.engineGetParameters();
        }
        /// <summary>
        /// The three engineInit overloads at indexes 7 to 9 forward opmode, key, optional spec or
        /// parameters, and random unchanged.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>7|engineInit", "(ILjava.security.Key;Ljava.security.SecureRandom;)V")]
        protected internal void engineInit(global::System.Int32 opmode, global::java.security.Key key, global::java.security.SecureRandom random) { ((BIKECipherSpi)this).engineInit(opmode, key, random); }
        [HideFromJava]
        protected internal void baseEngineInit(int opmode, java.security.Key key, java.security.SecureRandom random)
        {
            base.engineInit(opmode, key, random);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>8|engineInit", "(ILjava.security.Key;Ljava.security.spec.AlgorithmParameterSpec;Ljava.security.SecureRandom;)V")]
        protected internal void engineInit(global::System.Int32 opmode, global::java.security.Key key, global::java.security.spec.AlgorithmParameterSpec paramSpec, global::java.security.SecureRandom random) { ((BIKECipherSpi)this).engineInit(opmode, key, paramSpec, random); }
        [HideFromJava]
        protected internal void baseEngineInit(int opmode, java.security.Key key, java.security.spec.AlgorithmParameterSpec paramSpec, java.security.SecureRandom random)
        {
            base.engineInit(opmode, key, paramSpec, random);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>9|engineInit", "(ILjava.security.Key;Ljava.security.AlgorithmParameters;Ljava.security.SecureRandom;)V")]
        protected internal void engineInit(global::System.Int32 opmode, global::java.security.Key key, global::java.security.AlgorithmParameters algParams, global::java.security.SecureRandom random) { ((BIKECipherSpi)this).engineInit(opmode, key, algParams, random); }
        [HideFromJava]
        protected internal void baseEngineInit(int opmode, java.security.Key key, java.security.AlgorithmParameters algParams, java.security.SecureRandom random)
        {
            base.engineInit(opmode, key, algParams, random);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>10|engineUpdate", "([BII)[B")]
        protected internal byte[] engineUpdate(byte[] input, global::System.Int32 inputOffset, global::System.Int32 inputLen) { return ((BIKECipherSpi)this).engineUpdate(input, inputOffset, inputLen); }
        [HideFromJava]
        protected internal byte[] baseEngineUpdate(byte[] input, int inputOffset, int inputLen)
        {
            return base.engineUpdate(input, inputOffset, inputLen);
        }
        /// <summary>
        /// This writes into the caller's output array at outputOffset and returns the base's int
        /// result without changing it.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>11|engineUpdate", "([BII[BI)I")]
        protected internal global::System.Int32 engineUpdate(byte[] input, global::System.Int32 inputOffset, global::System.Int32 inputLen, byte[] output, global::System.Int32 outputOffset) { return ((BIKECipherSpi)this).engineUpdate(input, inputOffset, inputLen, output, outputOffset); }
        [HideFromJava]
        protected internal int baseEngineUpdate(byte[] input, int inputOffset, int inputLen, byte[] output, int outputOffset)
        {
            return base.engineUpdate(input, inputOffset, inputLen, output, outputOffset);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>12|engineDoFinal", "([BII)[B")]
        protected internal byte[] engineDoFinal(byte[] input, global::System.Int32 inputOffset, global::System.Int32 inputLen) { return ((BIKECipherSpi)this).engineDoFinal(input, inputOffset, inputLen); }
        [HideFromJava]
        protected internal byte[] baseEngineDoFinal(byte[] input, int inputOffset, int inputLen)
        {
            return base.engineDoFinal(input, inputOffset, inputLen);
        }
        /// <summary>
        /// As in the other classes, engineDoFinal's buffer form at index 13 only forwards its five
        /// arguments.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>13|engineDoFinal", "([BII[BI)I")]
        protected internal global::System.Int32 engineDoFinal(byte[] input, global::System.Int32 inputOffset, global::System.Int32 inputLen, byte[] output, global::System.Int32 outputOffset) { return ((BIKECipherSpi)this).engineDoFinal(input, inputOffset, inputLen, output, outputOffset); }
        [HideFromJava]
        protected internal int baseEngineDoFinal(byte[] input, int inputOffset, int inputLen, byte[] output, int outputOffset)
        {
            return base.engineDoFinal(input, inputOffset, inputLen, output, outputOffset);
        }
        /// <summary>
        /// Wrapping uses the base implementation with whatever state engineInit left in
        /// BIKECipherSpi.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>14|engineWrap", "(Ljava.security.Key;)[B")]
        protected internal byte[] engineWrap(global::java.security.Key key) { return ((BIKECipherSpi)this).engineWrap(key); }
        [HideFromJava]
        protected internal byte[] baseEngineWrap(java.security.Key key)
        {
            return base.engineWrap(key);
        }
        /// <summary>
        /// Unwrapping hands the wrapped bytes, algorithm name and key type to the base and returns
        /// its Key.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>15|engineUnwrap", "([BLjava.lang.String;I)Ljava.security.Key;")]
        protected internal global::java.security.Key engineUnwrap(byte[] wrappedKey, global::System.String wrappedKeyAlgorithm, global::System.Int32 wrappedKeyType) { return ((BIKECipherSpi)this).engineUnwrap(wrappedKey, wrappedKeyAlgorithm, wrappedKeyType); }
        /// <summary>
        /// This hidden twin of engineUnwrap makes the last base call in the bike256 class.
        /// </summary>
        [HideFromJava]
        protected internal java.security.Key baseEngineUnwrap(byte[] wrappedKey, string wrappedKeyAlgorithm, int wrappedKeyType)
        {
            return base.engineUnwrap(wrappedKey, wrappedKeyAlgorithm, wrappedKeyType);
        }
    }
}
namespace org.bouncycastle.pqc.jcajce.provider.bike
{
    /// <summary>
    /// These IKVM attributes present this class to Java as the public static class
    /// BIKECipherSpi$Base.
    /// </summary>
    [global::IKVM.Attributes.NonNestedOuterClassAttribute("org.bouncycastle.pqc.jcajce.provider.bike.BIKECipherSpi")]
    [global::IKVM.Attributes.InnerClassAttribute("org.bouncycastle.pqc.jcajce.provider.bike.BIKECipherSpi$Base", global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
    [global::IKVM.Attributes.SourceFileAttribute(null)]
    public class BIKEBaseCipher : BIKECipherSpi
    {
        /// <summary>
        /// This constructor passes the string "BIKE" instead of a BIKEParameters object, so it uses
        /// BIKECipherSpi's name-based constructor. ThrowsAttribute declares the checked
        /// java.security.NoSuchAlgorithmException, which Java callers of this constructor must
        /// catch or declare.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.security.NoSuchAlgorithmException" })]
        public BIKEBaseCipher() : base("BIKE") { }
        /// <summary>
        /// The NameSig and cast pattern is the same as in the two parameter-specific classes. Only
        /// the state set up by the base constructor differs.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>0|engineSetMode", "(Ljava.lang.String;)V")]
        protected internal void engineSetMode(global::System.String mode) { ((BIKECipherSpi)this).engineSetMode(mode); }
        [HideFromJava]
        protected internal void baseEngineSetMode(string mode)
        {
            base.engineSetMode(mode);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>1|engineSetPadding", "(Ljava.lang.String;)V")]
        protected internal void engineSetPadding(global::System.String padding) { ((BIKECipherSpi)this).engineSetPadding(padding); }
        [HideFromJava]
        protected internal void baseEngineSetPadding(string padding)
        {
            base.engineSetPadding(padding);
        }
        /// <summary>
        /// The key size comes from BIKECipherSpi, set up by the string constructor rather than a
        /// fixed parameter set.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>2|engineGetKeySize", "(Ljava.security.Key;)I")]
        protected internal global::System.Int32 engineGetKeySize(global::java.security.Key key) { return ((BIKECipherSpi)this).engineGetKeySize(key); }
        [HideFromJava]
        protected internal int baseEngineGetKeySize(java.security.Key key)
        {
            return base.engineGetKeySize(key);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>3|engineGetBlockSize", "()I")]
        protected internal global::System.Int32 engineGetBlockSize() { return ((BIKECipherSpi)this).engineGetBlockSize(); }
        [HideFromJava]
        protected internal int baseEngineGetBlockSize()
        {
            return base.engineGetBlockSize();
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>4|engineGetOutputSize", "(I)I")]
        protected internal global::System.Int32 engineGetOutputSize(global::System.Int32 inputLen) { return ((BIKECipherSpi)this).engineGetOutputSize(inputLen); }
        [HideFromJava]
        protected internal int baseEngineGetOutputSize(int inputLen)
        {
            return base.engineGetOutputSize(inputLen);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>5|engineGetIV", "()[B")]
        protected internal byte[] engineGetIV() { return ((BIKECipherSpi)this).engineGetIV(); }
        [HideFromJava]
        protected internal byte[] baseEngineGetIV()
        {
            return base.engineGetIV();
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>6|engineGetParameters", "()Ljava.security.AlgorithmParameters;")]
        protected internal global::java.security.AlgorithmParameters engineGetParameters() { return ((BIKECipherSpi)this).engineGetParameters(); }
        [HideFromJava]
        protected internal java.security.AlgorithmParameters baseEngineGetParameters()
        {
            return base.engineGetParameters();
        }
        /// <summary>
        /// The engineInit overloads at indexes 7 to 9 forward all their arguments unchanged.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>7|engineInit", "(ILjava.security.Key;Ljava.security.SecureRandom;)V")]
        protected internal void engineInit(global::System.Int32 opmode, global::java.security.Key key, global::java.security.SecureRandom random) { ((BIKECipherSpi)this).engineInit(opmode, key, random); }
        [HideFromJava]
        protected internal void baseEngineInit(int opmode, java.security.Key key, java.security.SecureRandom random)
        {
            base.engineInit(opmode, key, random);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>8|engineInit", "(ILjava.security.Key;Ljava.security.spec.AlgorithmParameterSpec;Ljava.security.SecureRandom;)V")]
        protected internal void engineInit(global::System.Int32 opmode, global::java.security.Key key, global::java.security.spec.AlgorithmParameterSpec paramSpec, global::java.security.SecureRandom random) { ((BIKECipherSpi)this).engineInit(opmode, key, paramSpec, random); }
        [HideFromJava]
        protected internal void baseEngineInit(int opmode, java.security.Key key, java.security.spec.AlgorithmParameterSpec paramSpec, java.security.SecureRandom random)
        {
            base.engineInit(opmode, key, paramSpec, random);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>9|engineInit", "(ILjava.security.Key;Ljava.security.AlgorithmParameters;Ljava.security.SecureRandom;)V")]
        protected internal void engineInit(global::System.Int32 opmode, global::java.security.Key key, global::java.security.AlgorithmParameters algParams, global::java.security.SecureRandom random) { ((BIKECipherSpi)this).engineInit(opmode, key, algParams, random); }
        [HideFromJava]
        protected internal void baseEngineInit(int opmode, java.security.Key key, java.security.AlgorithmParameters algParams, java.security.SecureRandom random)
        {
            base.engineInit(opmode, key, algParams, random);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>10|engineUpdate", "([BII)[B")]
        protected internal byte[] engineUpdate(byte[] input, global::System.Int32 inputOffset, global::System.Int32 inputLen) { return ((BIKECipherSpi)this).engineUpdate(input, inputOffset, inputLen); }
        [HideFromJava]
        protected internal byte[] baseEngineUpdate(byte[] input, int inputOffset, int inputLen)
        {
            return base.engineUpdate(input, inputOffset, inputLen);
        }
        /// <summary>
        /// This writes into output at outputOffset and returns the base's int unchanged.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>11|engineUpdate", "([BII[BI)I")]
        protected internal global::System.Int32 engineUpdate(byte[] input, global::System.Int32 inputOffset, global::System.Int32 inputLen, byte[] output, global::System.Int32 outputOffset) { return ((BIKECipherSpi)this).engineUpdate(input, inputOffset, inputLen, output, outputOffset); }
        [HideFromJava]
        protected internal int baseEngineUpdate(byte[] input, int inputOffset, int inputLen, byte[] output, int outputOffset)
        {
            return base.engineUpdate(input, inputOffset, inputLen, output, outputOffset);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>12|engineDoFinal", "([BII)[B")]
        protected internal byte[] engineDoFinal(byte[] input, global::System.Int32 inputOffset, global::System.Int32 inputLen) { return ((BIKECipherSpi)this).engineDoFinal(input, inputOffset, inputLen); }
        [HideFromJava]
        protected internal byte[] baseEngineDoFinal(byte[] input, int inputOffset, int inputLen)
        {
            return base.engineDoFinal(input, inputOffset, inputLen);
        }
        /// <summary>
        /// The five-argument engineDoFinal at index 13 is a pure pass-through.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>13|engineDoFinal", "([BII[BI)I")]
        protected internal global::System.Int32 engineDoFinal(byte[] input, global::System.Int32 inputOffset, global::System.Int32 inputLen, byte[] output, global::System.Int32 outputOffset) { return ((BIKECipherSpi)this).engineDoFinal(input, inputOffset, inputLen, output, outputOffset); }
        [HideFromJava]
        protected internal int baseEngineDoFinal(byte[] input, int inputOffset, int inputLen, byte[] output, int outputOffset)
        {
            return base.engineDoFinal(input, inputOffset, inputLen, output, outputOffset);
        }
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>14|engineWrap", "(Ljava.security.Key;)[B")]
        protected internal byte[] engineWrap(global::java.security.Key key) { return ((BIKECipherSpi)this).engineWrap(key); }
        [HideFromJava]
        protected internal byte[] baseEngineWrap(java.security.Key key)
        {
            return base.engineWrap(key);
        }
        /// <summary>
        /// Index 15, engineUnwrap, closes the series of sixteen Java-visible forwarding members in
        /// this class.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        [NameSig("<accessstub>15|engineUnwrap", "([BLjava.lang.String;I)Ljava.security.Key;")]
        protected internal global::java.security.Key engineUnwrap(byte[] wrappedKey, global::System.String wrappedKeyAlgorithm, global::System.Int32 wrappedKeyType) { return ((BIKECipherSpi)this).engineUnwrap(wrappedKey, wrappedKeyAlgorithm, wrappedKeyType); }
        /// <summary>
        /// This hidden twin makes the final non-virtual base call.
        /// </summary>
        [HideFromJava]
        protected internal java.security.Key baseEngineUnwrap(byte[] wrappedKey, string wrappedKeyAlgorithm, int wrappedKeyType)
        {
            return base.engineUnwrap(wrappedKey, wrappedKeyAlgorithm, wrappedKeyType);
        }
    }
}
