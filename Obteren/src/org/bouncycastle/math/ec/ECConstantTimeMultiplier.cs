/*
 * Multiplies an elliptic-curve point by a non-negative scalar using a fixed-window signed-digit
 * method whose step count depends only on the group order. The scalar is forced odd, recoded into
 * odd signed digits, and the odd multiples of the point and their negations are fetched through
 * the curve's cache-safe lookup table. The group order comes from the constructor or, if that is
 * null, from the curve, and it must be known and odd.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using Array = System.Array;

#pragma warning disable 1591
#pragma warning disable 0164
#pragma warning disable 0219
#pragma warning disable 0626
#pragma warning disable 0169
#pragma warning disable CS3008,CS3014
#pragma warning disable SYSLIB0004

namespace org.bouncycastle.math.ec
{
	
	#region ECConstantTimeMultiplier
	
	[SourceFile("ECConstantTimeMultiplier.java")]
	public class ECConstantTimeMultiplier : AbstractECMultiplier
	{
		/// <summary>
		/// Group order given to the constructor; null means multiplyPositive asks the curve for its
		/// order.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private java.math.BigInteger order;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ECConstantTimeMultiplier() : this(null)
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ECConstantTimeMultiplier(java.math.BigInteger bi)
		{
			this.order = bi;
		}
		
		/// <summary>
		/// Window width grows with the order's bit length, so a 256-bit order gets width 5.
		/// </summary>
		protected internal virtual int getWidth(int i)
		{
			return i >= 384?6:i >= 192?5:4;
		}
		
		/// <summary>
		/// Maps an odd signed digit to a table slot: magnitude m selects (m-1)/2, and a negative
		/// sign adds tableHalf to reach the negated entry. With width 4, digit -5 gives 2 | 8 = 10.
		/// </summary>
		private static int lookupIndex(int digit, int width)
		{
			int sign = digit >> 31;
			int magnitude = (digit ^ sign) - sign;
			return (int) ((uint) magnitude >> 1) | ((sign & 1) << (width - 1));
		}
		
		/// <summary>
		/// Adds a signed 32-bit value to a little-endian word array, carrying and sign-extending
		/// through all len words; any carry out of the top word is dropped.
		/// </summary>
		private static void addSigned(int len, int[] words, int value)
		{
			long signWord = value >> 31 & (System.Int64) 0xFFFFFFFFL;
			long carry = (words[0] & (System.Int64) 0xFFFFFFFFL) + (value & (System.Int64) 0xFFFFFFFFL);
			words[0] = (int) carry;
			carry = (long) ((ulong) carry >> 32);
			
			for (int i = 1; i < len; ++i)
			{
				carry += (words[i] & (System.Int64) 0xFFFFFFFFL) + signWord;
				words[i] = (int) carry;
				carry = (long) ((ulong) carry >> 32);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override ECPoint multiplyPositive(ECPoint ecp, java.math.BigInteger bi)
		{
			ECCurve curve = ecp.getCurve();
			java.math.BigInteger groupOrder = this.order == null?curve.getOrder():this.order;
			if (groupOrder == null)
			{
				System.String message = @"constant-time multiplier requires a known group order";
				java.lang.Throwable.__n350b49d78442d68bfb57f494();
				throw new java.lang.IllegalStateException(message);
			}
			else if (!groupOrder.testBit(0))
			{
				System.String message = @"constant-time multiplier requires an odd group order";
				java.lang.Throwable.__n350b49d78442d68bfb57f494();
				throw new java.lang.IllegalStateException(message);
			}
			else if (bi.bitLength() > groupOrder.bitLength())
			{
				System.String message = @"constant-time multiplier doesn't support scalars larger than the curve order";
				java.lang.Throwable.__n350b49d78442d68bfb57f494();
				throw new java.lang.IllegalStateException(message);
			}
			else
			{
				int width = this.getWidth(groupOrder.bitLength());
				// One extra bit leaves room for adding the order; a 256-bit order gives 257 bits,
				// 9 words and 288 bits.
				int bits = groupOrder.bitLength() + 1;
				int bitLength = bits + 31 >> 5;
				int fullBits = bitLength << 5;
				int[] scalar = org.bouncycastle.math.raw.Nat.fromBigInteger(fullBits, bi);
				int[] orderWords = org.bouncycastle.math.raw.Nat.fromBigInteger(fullBits, groupOrder);
				int[] sum = new int[bitLength];
				org.bouncycastle.math.raw.Nat.add(bitLength, scalar, orderWords, sum);
				// Mask is all ones for an odd scalar; otherwise the scalar becomes scalar + order,
				// which is odd and gives the same point when the point's order divides the group
				// order, chosen without branching.
				int oddMask = -(scalar[0] & 1);

                for (int i = 0; i < bitLength; ++i)
				{
					scalar[i] = scalar[i] & oddMask | sum[i] & ~oddMask;
				}

                // Count of width-bit digits covering the bits, rounded up: (257 + 4) / 5 = 52.
                int digitBits = bits + width - 1;
				int divisor = width;
				int quotient;
				{
					quotient = digitBits / divisor;
				}
				int digitCount = quotient;
				int[] digits = new int[digitCount];
				int digitMask = (1 << width + 1) - 1;
				int digitBias = 1 << width;
				
				for (int i = 0; i < digitCount - 1; ++i)
				{
					// The low width+1 bits minus 2^width give an odd digit in (-2^width, 2^width);
					// subtracting it and shifting by width leaves the scalar odd again.
					int digit = (scalar[0] & digitMask) - digitBias;
					digits[i] = digit;
					addSigned(bitLength, scalar, - digit);
					org.bouncycastle.math.raw.Nat.shiftDownBits(bitLength, scalar, width, 0);
				}
				
				// Whatever remains after the loop becomes the most significant digit.
				digits[digitCount - 1] = scalar[0];
				int tableHalf = 1 << width - 1;
				ECPoint[] table = new ECPoint[tableHalf << 1];
				// Entry i becomes (2i+1)·P, the odd multiples the digits can select.
				table[0] = ecp;
				if (tableHalf > 1)
				{
					ECPoint twicePoint = ecp.twice();
					for (int i = 1; i < tableHalf; ++i)
					{
						table[i] = table[i - 1].add(twicePoint);
					}
				}
				
				// Normalizing before negating means the negated second half is built from
				// normalized points.
				curve.normalizeAll(table, 0, tableHalf, null);
				for (int i = 0; i < tableHalf; ++i)
				{
					table[tableHalf + i] = table[i].negate();
				}
				
				ECLookupTable lookupTable = curve.createCacheSafeLookupTable(table, 0, table.Length);
				// Horner evaluation: each step multiplies the result by 2^width and then adds the
				// point for the next lower digit.
				ECPoint result = lookupTable.lookup(lookupIndex(digits[(digitCount - 1)], width));
				for (int i = digitCount - 2; i >= 0; --i)
				{
					result = result.timesPow2(width);
					result = result.add(lookupTable.lookup(lookupIndex(digits[i], width)));
				}
				
				return result;
			}
		}
	}
	#endregion
}

#pragma warning restore 1591
#pragma warning restore 0164
#pragma warning restore 0219
#pragma warning restore 0626
#pragma warning restore 0169
#pragma warning restore CS3008,CS3014
#pragma warning restore SYSLIB0004
