/*
 * Holds one cosigner's identifier and signature bytes. Their lengths are checked on construction,
 * and both arrays are copied in and out, so an instance can't be altered through arrays passed to
 * it or returned from it.
 */
using System;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.cert.plants
{
	public class MTCCosignature
		: global::java.lang.Object
	{
		private readonly byte[] cosignerId;

		private readonly byte[] signature;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getCosignerId()
		{
			return global::org.bouncycastle.util.Arrays.clone(cosignerId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getSignature()
		{
			return global::org.bouncycastle.util.Arrays.clone(signature);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MTCCosignature(byte[] cosignerId, byte[] signature)
		{
			// The identifier must be 1 to 255 bytes.
			if (cosignerId == null || cosignerId.Length < 1 || cosignerId.Length > 255)
			{
				throw new global::java.lang.IllegalArgumentException("cosigner_id length must be 1..255 bytes");
			}
			// An empty signature is accepted; only null and lengths above 65535 are rejected.
			if (signature == null || signature.Length > 65535)
			{
				throw new global::java.lang.IllegalArgumentException("signature length must be 0..65535 bytes");
			}
			this.cosignerId = global::org.bouncycastle.util.Arrays.clone(cosignerId);
			this.signature = global::org.bouncycastle.util.Arrays.clone(signature);
		}
	}
}
