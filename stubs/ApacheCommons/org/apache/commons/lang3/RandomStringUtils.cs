// Replacement for Apache Commons Lang 3: org.apache.commons.lang3.RandomStringUtils, the member the engine calls, over
// System.Random.

namespace org.apache.commons.lang3
{
	public class RandomStringUtils : java.lang.Object
	{
		private const string ALPHANUMERIC = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

		private static readonly global::System.Random RANDOM = new global::System.Random();

		// count characters drawn at random from A-Z, a-z and 0-9.
		public static string randomAlphanumeric(int count)
		{
			if (count < 0)
			{
				throw new java.lang.IllegalArgumentException("Requested random string length " + count + " is less than 0.");
			}
			char[] chars = new char[count];
			lock (RANDOM)
			{
				for (int i = 0; i < count; i++)
				{
					chars[i] = ALPHANUMERIC[RANDOM.Next(ALPHANUMERIC.Length)];
				}
			}
			return new string(chars);
		}
	}
}
