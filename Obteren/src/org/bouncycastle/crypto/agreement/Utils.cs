/*
 * Builds the CryptoServiceProperties that key-agreement code reports, always with the KEYAGREEMENT
 * purpose. For DH keys the security strength comes from the modulus p, and for EC keys it comes
 * from the curve. X448 and X25519 keys use fixed strengths of 224 and 128 bits. The constructor
 * takes no action, because every helper is static.
 */
using java.lang;
using org.bouncycastle.crypto;
using org.bouncycastle.crypto.constraints;
using org.bouncycastle.crypto.@params;


namespace org.bouncycastle.crypto.agreement {
	internal class Utils : Object {
		internal static CryptoServiceProperties getDefaultProperties(string s, DHKeyParameters dhkeyparameters) {
			return new DefaultServiceProperties(s, ConstraintUtils.bitsOfSecurityFor(dhkeyparameters.getParameters()
						.getP()), dhkeyparameters, CryptoServicePurpose.KEYAGREEMENT);
		}

		internal static CryptoServiceProperties getDefaultProperties(string s, ECKeyParameters eckeyparameters) {
			return new DefaultServiceProperties(s, ConstraintUtils.bitsOfSecurityFor(eckeyparameters.getParameters()
						.getCurve()), eckeyparameters, CryptoServicePurpose.KEYAGREEMENT);
		}

		internal Utils() {
		}

		internal static CryptoServiceProperties getDefaultProperties(string s, X448PrivateKeyParameters x448privatekeyparameters) {
			return new DefaultServiceProperties(s, 224, x448privatekeyparameters,
						CryptoServicePurpose.KEYAGREEMENT);
		}

		internal static CryptoServiceProperties getDefaultProperties(string s,
				   X25519PrivateKeyParameters x25519privatekeyparameters) {
			return new DefaultServiceProperties(s, 128, x25519privatekeyparameters,
						CryptoServicePurpose.KEYAGREEMENT);
		}
	}
}
