/*
 * Names an SM9 encryption recipient by master public key, identity and hid, and holds no point
 * itself. The context is checked on creation, and the identity is copied both in and out, so
 * callers cannot change the stored bytes.
 */
using System.Runtime.CompilerServices;

using org.bouncycastle.util;

namespace org.bouncycastle.crypto.@params
{
	public class SM9EncPublicKeyParameters : AsymmetricKeyParameter
	{
		private readonly SM9EncMasterPublicKeyParameters masterPublicKey;

		private readonly byte[] identity;

		private readonly byte hid;

		public virtual byte getHid()
		{
			return hid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getIdentity()
		{
			return Arrays.clone(identity);
		}

		public virtual SM9EncMasterPublicKeyParameters getMasterPublicKey()
		{
			return masterPublicKey;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SM9EncPublicKeyParameters(SM9EncMasterPublicKeyParameters masterKey, byte[] userIdentity)
			: this(masterKey, userIdentity, 3)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SM9EncPublicKeyParameters(SM9EncMasterPublicKeyParameters masterKey, byte[] userIdentity, byte hidValue)
			: base(false)
		{
			SM9SigPrivateKeyParameters.checkContext(masterKey, userIdentity);
			masterPublicKey = masterKey;
			identity = Arrays.clone(userIdentity);
			hid = hidValue;
		}
	}
}
