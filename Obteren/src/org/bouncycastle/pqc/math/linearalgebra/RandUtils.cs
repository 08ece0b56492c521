/*
 * Draws an integer in [0, bound) from a SecureRandom, using multiply-and-shift for powers of two
 * and rejection sampling otherwise.
 */
using System.Runtime;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using java.security;

namespace org.bouncycastle.pqc.math.linearalgebra
{
	[SourceFile(null)]
	public class RandUtils : object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int nextInt(SecureRandom random, int bound)
		{
			// For bound 8, the 31 random bits are multiplied by 8 and shifted right by 31, which
			// keeps the top three bits and gives 0 to 7.
			if ((bound & (-bound)) == bound)
			{
				return (int)((long)bound * (long)(int)((uint)random.nextInt() >> 1) >> 31);
			}
			int bits;
			int val;
			// A draw in the top partial range makes bits - val + bound - 1 overflow negative and
			// is redrawn, so each remainder is equally likely.
			do
			{
				bits = (int)((uint)random.nextInt() >> 1);
				if (bound == -1)
					val = 0;
				else
					val = bits % bound;
			}
			while (bits - val + (bound - 1) < 0);
			return val;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RandUtils()
		{
		}
		
	}
}
