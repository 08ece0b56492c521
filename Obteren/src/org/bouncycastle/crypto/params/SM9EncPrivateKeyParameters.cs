/*
 * Holds an SM9 encryption user private point together with the master public key, identity, hid
 * and declared usage it was made for. Keys come from the master private key or from fromEncoded
 * and fromEncodedExchangeKey, which verify the decoded point against the master public key with a
 * pairing check before building the object. recordUsage enforces the declared usage and, when
 * SM9KeyUsageGuard is on, asks the guard to claim the key for KEM or decryption. destroy drops the
 * point, zeroes the identity and forgets the usage record; later calls that need the point or
 * identity throw IllegalStateException.
 */
using System.Runtime.CompilerServices;
using System.Threading;

using javax.security.auth;
using org.bouncycastle.math.ec;
using org.bouncycastle.math.ec.sm9;
using org.bouncycastle.util;

namespace org.bouncycastle.crypto.@params
{
	public class SM9EncPrivateKeyParameters : AsymmetricKeyParameter, Destroyable
	{
		public const int USAGE_UNSPECIFIED = 0;

		public const int USAGE_KEM = 1;

		public const int USAGE_DECRYPTION = 2;

		public const int USAGE_KEY_EXCHANGE = 3;

		private SM9G2Point de;

		private volatile bool destroyed;

		private readonly SM9EncMasterPublicKeyParameters masterPublicKey;

		private readonly byte[] identity;

		private readonly byte hid;

		private readonly int usage;

		/// <summary>
		/// Built on first use by usageRecord and cleared by destroy; both touch it only while
		/// holding the instance lock.
		/// </summary>
		private SM9KeyUsageGuard.Record usageRecordCache;

		public virtual byte getHid()
		{
			return hid;
		}

		public virtual bool isExchangeKey()
		{
			return usage == 3;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual byte[] getIdentity()
		{
			// Synchronized with destroy, so the copy cannot be taken while the array is being
			// zeroed.
			if (destroyed)
			{
				string text = "key destroyed";
				throw new global::java.lang.IllegalStateException(text);
			}
			return Arrays.clone(identity);
		}

		public virtual SM9EncMasterPublicKeyParameters getMasterPublicKey()
		{
			return masterPublicKey;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SM9G2Point getPrivatePoint()
		{
			return checkedDe();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void recordUsage(int i)
		{
			if (i != 1 && i != 2)
			{
				string text = "usage must be USAGE_KEM or USAGE_DECRYPTION";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			// A key-exchange key (usage 3) refuses both KEM and decryption.
			if (usage == 3)
			{
				string text2 = new global::java.lang.StringBuilder().append("SM9 key-exchange user key cannot be used for ").append(usageName(i))
					.toString();
				throw new global::java.lang.IllegalArgumentException(text2);
			}
			// Declared usage 0 accepts either request; any other value accepts only itself, so a
			// usage-2 key asked for usage 1 throws.
			if (usage != 0 && usage != i)
			{
				string text3 = new global::java.lang.StringBuilder().append("SM9 encryption user key is declared for ").append(usageName(usage))
					.append(" and cannot be used for ")
					.append(usageName(i))
					.toString();
				throw new global::java.lang.IllegalArgumentException(text3);
			}
			if (!SM9KeyUsageGuard.isOn())
			{
				return;
			}
			int num;
			// Taking the lock shared with destroy keeps the record from being built from a point
			// that is being cleared; an already destroyed key returns without claiming anything.
			lock (this)
			{
				if (destroyed)
				{
					return;
				}
				num = SM9KeyUsageGuard.claim(usageRecord(), i);
			}
			// A claim result other than the requested usage means the guard refuses this use.
			if (num != i)
			{
				string text4 = new global::java.lang.StringBuilder().append("SM9 encryption user key has been used for ").append(usageName(num))
					.append(" in this JVM: key-usage separation refuses it for ")
					.append(usageName(i))
					.append(" (set ")
					.append("org.bouncycastle.sm9.allow_multi_use")
					.append(" to true to turn the check off)")
					.toString();
				throw new global::java.lang.IllegalArgumentException(text4);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void checkDeclaredUsage(int usageValue)
		{
			if (usageValue != 0 && usageValue != 1 && usageValue != 2)
			{
				string text = "usage must be USAGE_UNSPECIFIED, USAGE_KEM or USAGE_DECRYPTION - a key-exchange key comes from generateExchangeKey or fromEncodedExchangeKey";
				throw new global::java.lang.IllegalArgumentException(text);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SM9EncPrivateKeyParameters(SM9G2Point privatePoint, SM9EncMasterPublicKeyParameters masterKey, byte[] userIdentity, byte hidValue, int usageValue)
			: base(true)
		{
			de = privatePoint;
			masterPublicKey = masterKey;
			identity = Arrays.clone(userIdentity);
			hid = hidValue;
			usage = usageValue;
		}

		private static string usageName(int usageValue)
		{
			// Any value other than 1 is named decryption; the callers pass only 1 or 2 here.
			return (usageValue == 1) ? "KEM decapsulation" : "decryption";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SM9KeyUsageGuard.Record usageRecord()
		{
			if ((object)usageRecordCache == null)
			{
				// The temporary encoding is zeroed in finally, even when recordFor throws.
				byte[] encoded = de.getEncoded();
				try
				{
					usageRecordCache = SM9KeyUsageGuard.recordFor(encoded, identity);
				}
				finally
				{
					Arrays.clear(encoded);
				}
			}
			return usageRecordCache;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SM9G2Point checkedDe()
		{
			SM9G2Point sM9G2Point = de;
			if (destroyed || (object)sM9G2Point == null)
			{
				string text = "key destroyed";
				throw new global::java.lang.IllegalStateException(text);
			}
			return sM9G2Point;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SM9EncPrivateKeyParameters fromEncodedExchangeKey(byte[] barr1, SM9EncMasterPublicKeyParameters smempkp, byte[] barr2, byte b)
		{
			SM9SigPrivateKeyParameters.checkContext(smempkp, barr2);
			// No hid or usage check is made here: any hid is accepted and the usage is fixed at 3.
			return @checked(SM9G2Point.decode(barr1), smempkp, barr2, b, 3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SM9EncPrivateKeyParameters fromEncoded(byte[] barr1, SM9EncMasterPublicKeyParameters smempkp, byte[] barr2, byte b, int i)
		{
			checkDeclaredUsage(i);
			SM9SigPrivateKeyParameters.checkContext(smempkp, barr2);
			// Order of steps: usage, context and hid are checked before the point is decoded and
			// paired.
			SM9EncMasterPrivateKeyParameters.checkEncryptionHid(b);
			return @checked(SM9G2Point.decode(barr1), smempkp, barr2, b, i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static SM9EncPrivateKeyParameters @checked(SM9G2Point privatePoint, SM9EncMasterPublicKeyParameters masterKey, byte[] userIdentity, byte hidValue, int usageValue)
		{
			ECPoint eCPoint;
			try
			{
				// recipientPoint throws for an infinity point; mapping that to null makes both
				// failures report the same mismatch message.
				eCPoint = masterKey.recipientPoint(userIdentity, hidValue);
			}
			catch (global::java.lang.IllegalArgumentException)
			{
				eCPoint = null;
			}
			// The key is valid only when e(recipient point, private point) equals the cached
			// pairing of the master point with SM9Curve.rzg.
			if ((object)eCPoint == null || !SM9Pairing.pairing(eCPoint, privatePoint).equals(masterKey.pairingWithP2()))
			{
				string text = "SM9 encryption private key does not match its master public key, identity and hid";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			return new SM9EncPrivateKeyParameters(privatePoint, masterKey, userIdentity, hidValue, usageValue);
		}

		public virtual int getUsage()
		{
			return usage;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getEncoded()
		{
			return checkedDe().getEncoded();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SM9EncPrivateKeyParameters fromEncoded(byte[] barr1, SM9EncMasterPublicKeyParameters smempkp, byte[] barr2, byte b)
		{
			// Usage 0 means unspecified.
			return fromEncoded(barr1, smempkp, barr2, b, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SM9EncPrivateKeyParameters fromEncodedExchangeKey(byte[] barr1, SM9EncMasterPublicKeyParameters smempkp, byte[] barr2)
		{
			// Hid 2 is the default for key exchange.
			return fromEncodedExchangeKey(barr1, smempkp, barr2, 2);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void destroy()
		{
			if (!destroyed)
			{
				destroyed = true;
				// The flag is set before the fields are cleared, so checkedDe throws whether it
				// sees the flag or the null point.
				Thread.MemoryBarrier();
				de = null;
				Arrays.clear(identity);
				usageRecordCache = null;
			}
		}

		public virtual bool isDestroyed()
		{
			return destroyed;
		}
	}
}
