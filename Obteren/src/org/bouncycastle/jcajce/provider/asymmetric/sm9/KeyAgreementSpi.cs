/*
 * Runs a two-party SM9 key agreement behind the provider's key-agreement interface. Initialisation
 * checks and stores this party's SM9 key-exchange private key, a spec giving the role and key
 * length, and a random source. A non-final doPhase with the peer's SM9 public key starts an
 * exchange and returns this party's ephemeral key to send to the peer. The final doPhase with the
 * peer's ephemeral key derives the shared secret, which doCalcSecret hands out as copies.
 */
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using java.lang;

using Arrays = org.bouncycastle.util.Arrays;
using SM9KeyExchange = org.bouncycastle.crypto.agreement.SM9KeyExchange;
using BaseAgreementSpi = org.bouncycastle.jcajce.provider.asymmetric.util.BaseAgreementSpi;
using SecurityExceptions = org.bouncycastle.jcajce.provider.util.SecurityExceptions;
using CryptoServicesRegistrar = org.bouncycastle.crypto.CryptoServicesRegistrar;
using ECPoint = org.bouncycastle.math.ec.ECPoint;
using SM9EncPrivateKeyParameters = org.bouncycastle.crypto.@params.SM9EncPrivateKeyParameters;
using SM9EncPublicKeyParameters = org.bouncycastle.crypto.@params.SM9EncPublicKeyParameters;
using SM9KeyExchangeSpec = org.bouncycastle.jcajce.spec.SM9KeyExchangeSpec;

namespace org.bouncycastle.jcajce.provider.asymmetric.sm9
{
	[global::IKVM.Attributes.SourceFile(null)]
	public class KeyAgreementSpi : BaseAgreementSpi
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void qax()
		{
		}

		/// <summary>
		/// Set only after every check in doInitFromKey passes; null means not initialised, which
		/// engineDoPhase checks first.
		/// </summary>
		private SM9EncPrivateKeyParameters key;

		private SM9KeyExchangeSpec spec;

		private java.security.SecureRandom random;

		/// <summary>
		/// Non-null only between a first-phase doPhase and the last phase.
		/// </summary>
		private SM9KeyExchange exchange;

		/// <summary>
		/// Holds the agreed key once the last phase succeeds; clearResult zeroes it before dropping
		/// it.
		/// </summary>
		private byte[] result;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void clearResult()
		{
			if (result != null)
			{
				Arrays.clear(result);
				result = null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.security.InvalidKeyException" })]
		private java.security.Key startExchange(java.security.Key key)
		{
			clearResult();
			exchange = null;
			resetAgreement();
			// Earlier state is cleared before this check, so a rejected key leaves no exchange
			// pending.
			if (!(key is BCSM9EncPublicKey))
			{
				throw new java.security.InvalidKeyException("SM9 key agreement requires the peer's public key from SM9EncMasterPublicKey.getUserPublicKey for the first phase");
			}
			SM9EncPublicKeyParameters keyParameters = ((BCSM9EncPublicKey)key).getKeyParameters();
			// The peer key must match this party's hid, and its master public key must match by
			// encoded bytes, or it is rejected before any exchange starts.
			if (keyParameters.getHid() != this.key.getHid())
			{
				throw new java.security.InvalidKeyException("SM9 key agreement peer key hid does not match this party's key");
			}
			if (!Arrays.areEqual(keyParameters.getMasterPublicKey().getEncoded(), this.key.getMasterPublicKey().getEncoded()))
			{
				throw new java.security.InvalidKeyException("SM9 key agreement peer key is not under this party's master public key");
			}
			// Only the peer's identity is taken from its key, paired with this party's private key
			// and the role from the spec; the new ephemeral is what the caller sends to the peer.
			exchange = new SM9KeyExchange(this.key, keyParameters.getIdentity(), spec.isInitiator());
			ECPoint ephemeralPublicKey = exchange.generateEphemeral(random);
			return new BCSM9ExchangeEphemeralPublicKey(ephemeralPublicKey);
		}

		[HideFromJava]
		static KeyAgreementSpi()
		{
			BaseAgreementSpi.qbd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public KeyAgreementSpi()
			: base("SM9", null)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.security.InvalidKeyException", "java.security.InvalidAlgorithmParameterException" })]
		protected internal override void doInitFromKey(java.security.Key key, java.security.spec.AlgorithmParameterSpec spec, java.security.SecureRandom random)
		{
			// All state is cleared first, so a failed check leaves the object uninitialised and a
			// later doPhase throws instead of reusing an older key.
			this.key = null;
			this.spec = null;
			this.random = null;
			exchange = null;
			clearResult();
			if (!(key is BCSM9EncPrivateKey))
			{
				throw new java.security.InvalidKeyException("SM9 key agreement requires a key-exchange user key from SM9EncMasterPrivateKey.generateExchangeKeyPair(identity)");
			}
			if (((BCSM9EncPrivateKey)key).isDestroyed())
			{
				throw new java.security.InvalidKeyException("key destroyed");
			}
			SM9EncPrivateKeyParameters keyParameters = ((BCSM9EncPrivateKey)key).getKeyParameters();
			if (!keyParameters.isExchangeKey())
			{
				throw new java.security.InvalidKeyException("SM9 key agreement requires a key-exchange user key from SM9EncMasterPrivateKey.generateExchangeKeyPair(identity)");
			}
			if (!(spec is SM9KeyExchangeSpec))
			{
				throw new java.security.InvalidAlgorithmParameterException("SM9 key agreement requires an SM9KeyExchangeSpec giving the role and the agreed key length");
			}
			this.key = keyParameters;
			this.spec = (SM9KeyExchangeSpec)spec;
			this.random = CryptoServicesRegistrar.getSecureRandom(random);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.security.InvalidKeyException", "java.lang.IllegalStateException" })]
		protected internal override java.security.Key engineDoPhase(java.security.Key key, bool lastPhase)
		{
			if (this.key == null)
			{
				throw new IllegalStateException("SM9 key agreement not initialised");
			}
			if (this.key.isDestroyed())
			{
				throw new IllegalStateException("key destroyed");
			}
			// Non-final phases take the peer's public key and start a new exchange; the final
			// phase takes the peer's ephemeral key.
			if (!lastPhase)
			{
				return startExchange(key);
			}
			if (exchange == null)
			{
				throw new IllegalStateException("SM9 key agreement requires doPhase with the peer's public key before the peer's ephemeral");
			}
			if (!(key is BCSM9ExchangeEphemeralPublicKey))
			{
				throw new java.security.InvalidKeyException("SM9 key agreement requires the peer's ephemeral value for the last phase");
			}
			try
			{
				// The secret's length in bits comes from the spec; an IllegalArgumentException
				// from the calculation is rethrown as an InvalidKeyException.
				result = exchange.calculateKey(spec.getKeyLengthBits(), ((BCSM9ExchangeEphemeralPublicKey)key).getPoint());
			}
			catch (java.lang.IllegalArgumentException ex)
			{
				throw SecurityExceptions.invalidKeyException(ex.getMessage(), ex);
			}
			finally
			{
				// Clearing the exchange even on failure means every last-phase attempt, successful
				// or not, needs a new first phase before another.
				exchange = null;
			}
			agreementCompleted();
			// The final phase returns no key; the secret is read through doCalcSecret.
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override byte[] doCalcSecret()
		{
			if (result == null)
			{
				throw new IllegalStateException("SM9 key agreement not completed");
			}
			// A copy is returned, so callers cannot change or zero the stored secret.
			return Arrays.clone(result);
		}
	}
}
