/*
 * Pairs a block cipher key with a tweak. The key is kept by reference, while the tweak is copied
 * once at construction.
 */
using System;
using System.Runtime.CompilerServices;

using @java.lang;
using java.nio;

using org.bouncycastle.crypto;
using org.bouncycastle.math.ec;
using org.bouncycastle.math.ec.rfc7748;
using org.bouncycastle.math.ec.rfc8032;
using org.bouncycastle.math.ec.sm9;
using org.bouncycastle.util;

namespace org.bouncycastle.crypto.@params
{
	[global::IKVM.Attributes.SourceFile("org/bouncycastle/crypto/params/TweakableBlockCipherParameters.java")]
	public class TweakableBlockCipherParameters : java.lang.Object, org.bouncycastle.crypto.CipherParameters
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private byte[] tweak;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private global::org.bouncycastle.crypto.@params.KeyParameter key;
		
		/// <summary>
		/// Returns the stored copy itself rather than a new clone, so writing to the returned array
		/// changes this object's tweak.
		/// </summary>
		public virtual byte[] getTweak()
		{
			return tweak;
		}

		public virtual global::org.bouncycastle.crypto.@params.KeyParameter getKey()
		{
			return key;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TweakableBlockCipherParameters(global::org.bouncycastle.crypto.@params.KeyParameter kp, byte[] barr)
		{
			TweakableBlockCipherParameters tweakableBlockCipherParameters = this;
			key = kp;
			// A null tweak stays null, since Arrays.clone passes null through; otherwise later
			// changes to the caller's array do not affect this object.
			tweak = Arrays.clone(barr);
		}
	}
}
