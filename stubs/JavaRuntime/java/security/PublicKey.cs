// Replacement for the Java runtime (JDK): java.security.PublicKey, with the .NET public key it stands for.

namespace java.security
{
	public interface PublicKey : java.io.Serializable.__Interface
	{
	}

	// A public key from a certificate, held as the .NET algorithm that verifies with it.
	internal sealed class DotNetPublicKey : java.lang.Object, PublicKey
	{
		internal readonly global::System.Security.Cryptography.AsymmetricAlgorithm key;

		internal DotNetPublicKey(global::System.Security.Cryptography.AsymmetricAlgorithm key)
		{
			this.key = key;
		}
	}
}
