/*
 * Computes a SHA-256 digest over an offline usage record and returns it as lowercase hex text.
 * createHashInputForUsage joins the record's fields into one string, generateHash digests its
 * UTF-8 bytes and hex-encodes each byte.
 */
namespace net
{
	namespace obteren
	{
		namespace util
		{
			public class OfflineUsageHashUtil
			{
				private const string HASH_ALGORITHM = "SHA-256";

				public static string generateHash(global::net.obteren.util.offlinelicense.OfflineUsageRequest usage)
				{
					try
					{
						string hashInput = createHashInputForUsage(usage);
						global::java.security.MessageDigest digest = global::java.security.MessageDigest.getInstance(HASH_ALGORITHM);
						byte[] hashBytes = digest.digest(global::System.Text.Encoding.UTF8.GetBytes(hashInput));
						global::java.lang.StringBuilder hashBuilder = new global::java.lang.StringBuilder();
						byte[] tangibleTempVar0 = hashBytes;
						int tempVar0 = hashBytes.Length;
						for (int tempVar1 = 0; tempVar1 < tempVar0; tempVar1++)
						{
							sbyte b = (sbyte)tangibleTempVar0[tempVar1];
							// Masking with 0xff stops a negative byte from sign-extending, so -1
							// becomes "ff" rather than a long run of f's.
							var hex = global::java.lang.Integer.toHexString(0xff & b);
							// Values below 0x10 give a single digit, such as 0x0a giving "a", so a
							// '0' is prepended to keep two characters per byte and 64 in total.
							if (hex.Length == 1)
							{
								hashBuilder.append('0');
							}
							hashBuilder.append(hex);
						}
						return hashBuilder.toString();
					}
					catch (global::java.security.NoSuchAlgorithmException e)
					{
						// The checked algorithm-lookup exception is rewrapped as an unchecked one,
						// so callers need no handler.
						throw new global::java.lang.RuntimeException("Error generating hash", e);
					}
				}

				/// <summary>
				/// Fields are appended in a fixed order with no separator between them, so
				/// reordering or adding a field changes every hash already stored.
				/// </summary>
				private static string createHashInputForUsage(global::net.obteren.util.offlinelicense.OfflineUsageRequest usage)
				{
					return new global::java.lang.StringBuilder()
						.append(usage.getUsername())
						.append((object)usage.getLicenseID())
						.append(usage.getMacAddress())
						.append(usage.getLocalIP())
						.append((object)usage.getNumPages())
						.append(usage.getDateTime())
						.append(usage.getVersion())
						.toString();
				}

				public OfflineUsageHashUtil()
				{
				}


			}

		}
	}
}
