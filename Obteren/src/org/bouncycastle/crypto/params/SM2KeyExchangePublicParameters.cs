/*
 * Holds the pair of public keys one party gives to an SM2 key exchange: a long-lived static key
 * and a per-session ephemeral key. The constructor rejects a null key and any pair whose domain
 * parameters differ, so both getters return non-null keys on the same domain.
 */
using System;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.crypto.@params
{
	public class SM2KeyExchangePublicParameters
		: java.lang.Object, CipherParameters
	{
		private readonly ECPublicKeyParameters staticPublicKey;

		private readonly ECPublicKeyParameters ephemeralPublicKey;

		public virtual ECPublicKeyParameters getEphemeralPublicKey()
		{
			return ephemeralPublicKey;
		}

		public virtual ECPublicKeyParameters getStaticPublicKey()
		{
			return staticPublicKey;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SM2KeyExchangePublicParameters(ECPublicKeyParameters ecpkp1, ECPublicKeyParameters ecpkp2)
		{
			if ((object)ecpkp1 == null)
			{
				string text = "staticPublicKey cannot be null";
				throw new global::java.lang.NullPointerException(text);
			}
			if ((object)ecpkp2 == null)
			{
				string text2 = "ephemeralPublicKey cannot be null";
				throw new global::java.lang.NullPointerException(text2);
			}
			// The match uses equals on the domain parameter objects, so two keys pass only if
			// those objects compare equal.
			if (!ecpkp1.getParameters().equals(ecpkp2.getParameters()))
			{
				string text3 = "Static and ephemeral public keys have different domain parameters";
				throw new global::java.lang.IllegalArgumentException(text3);
			}
			staticPublicKey = ecpkp1;
			ephemeralPublicKey = ecpkp2;
		}
	}
}
