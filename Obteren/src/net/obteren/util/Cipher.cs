using System;

namespace net.obteren.util
{

    using IllegalArgumentException = java.lang.IllegalArgumentException;
	using Arrays = java.util.Arrays;

    /// <summary>
    /// Provides a class for simple encryption/decryption
    /// </summary>
    public class Cipher
	{

		/// <summary>
		/// Always hold encrypted 8-bit groups as a multiple of 8-bits</summary>
		private const int BITS_PER_GROUP = 8;

		/// <summary>
		/// Specifies the bit positions to shift and the order to apply them for encryption/decryption</summary>
		private int[] shiftMap;

		/// <summary>
		/// Specifies the bytes to use in the order to use for xoring after encryption</summary>
		private byte[] xorMask;

		/// <summary>
		/// Number of bytes per block</summary>
		private int blkLength;

		/// <param name="map">
		///            Specifies the ordered bit shifts to perform for encryption. (length MUST be 8 times the length of <code>xor</code>)</param>
		/// <param name="xor">
		///            Specifies the ordered bytes to xor the encrypted data. (length MUST be the length of <code>map</code> / 8)</param>
		/// <exception cref="IllegalArgumentException">If map has an invalid int value or the length of map is not 8 times the length of xor</exception>
		public Cipher(int[] map, byte[] xor)
		{
			//Quick check to see if we need to spend time on the whole message
			if(map.Length != (xor.Length * BITS_PER_GROUP))
			{
				throw new IllegalArgumentException("map.length does not match xor.length");
			}
			//verify data
			var checkArray = new bool[map.Length];
            { int i = 0
            ; for(; i < checkArray.Length; ++i)
            {
                checkArray[i] = false;
            } }
            { int i = 0
            ; for(; i < map.Length; i++)
            {
                if((map[i] < 0) || (map.Length <= map[i]))
                {
                    throw new IllegalArgumentException("map has a value out of range");
                }
                if (checkArray[map[i]])
                {
                    throw new IllegalArgumentException("map has a duplicateBackPattern value " + map[i]);
                }
                checkArray[map[i]] = true;
            } }

			//ready to encrypt
			this.shiftMap = new int[map.Length];
			System.Array.Copy(map, 0, this.shiftMap, 0, map.Length);
			this.xorMask = new byte[xor.Length];
			System.Array.Copy(xor, 0, this.xorMask, 0, xor.Length);
			blkLength = this.shiftMap.Length / BITS_PER_GROUP;
		}

		/// <summary>
		/// Decrypt bytes
		/// </summary>
		/// <param name="data">
		///            - bytes to decrypt </param>
		/// <returns> unencrypted bytes </returns>
		public virtual byte[] decrypt(byte[] data)
		{
			return decryptBits(decryptBits(data));
		}

		private byte[] encryptBits(byte[] a)
		{
			//ceilMOD result by blkLength
			int numBlocks = (a.Length + blkLength - 1) / blkLength;

			byte[] b = new byte[numBlocks * blkLength];
			java.util.Arrays.fill(b, 0, b.Length, 0);
			int j = -blkLength;

			for (int i = 0; i < a.Length; i++)
			{
				if (i % blkLength == 0)
				{
					j += blkLength;
				}

				int bitPos = (i * BITS_PER_GROUP) % shiftMap.Length;

				for (int mask = (1 << 0), count = BITS_PER_GROUP; count > 0; --count, mask <<= 1, ++bitPos)
				{
					if ((a[i] & mask) != 0)
					{
                        b[j + (shiftMap[bitPos] / BITS_PER_GROUP)] |= (byte)(1 << (shiftMap[bitPos] % BITS_PER_GROUP));
					}
				}
			}
			j = 0;
			for (int i = 0; i < b.Length; i++)
			{
				b[i] ^= xorMask[j];
				++j;
				if (j >= xorMask.Length)
				{
					j = 0;
				}
			}
			return b;
		}

		private byte[] decryptBits(byte[] a)
		{
			int len = (a.Length + blkLength - 1) & (blkLength - 1 ^ -1);
			byte[] b = new byte[len];
			for (int i = 0, k = 0; i < a.Length; i++)
			{
				b[i]= (byte)(a[i] ^ xorMask[k]);
				++k;
				if (k >= xorMask.Length)
				{
					k = 0;
				}
			}
			var c = new byte[len];
			java.util.Arrays.fill(c, 0, c.Length, 0);
			int j = -blkLength;

			for (int i = 0; i < c.Length; i++)
			{
				if (i % blkLength == 0)
				{
					j += blkLength;
				}

				int bitPos = (i * BITS_PER_GROUP) % shiftMap.Length;

				for (int mask = (1 << 0), count = BITS_PER_GROUP; 0 < count; --count, mask <<= 1, ++bitPos)
				{
					byte xor = b[j + (shiftMap[bitPos] / BITS_PER_GROUP)];
                    if ((xor & (1 << (shiftMap[bitPos] % BITS_PER_GROUP))) != 0)
                    {
                        c[i] |= (byte)mask;
                    }
				}
			}
			return c;
		}

		/// <summary>
		/// Encrypt bytes
		/// </summary>
		/// <param name="data">
		///            - bytes to encrypt </param>
		/// <returns> encrypted bytes </returns>
		public virtual byte[] encrypt(byte[] data)
		{
			return encryptBits(encryptBits(data));
		}

		/// <summary>
		/// Get a string from a byte array </summary>
		/// <param name="data"> </param>
		/// <returns> string </returns>
		public virtual string decryptString(byte[] data)
		{
			data = decrypt(data);
			int end = data.Length;
			for (; end > 0 && data[end - 1] == 0; end--)
			{
			}
			return System.Text.Encoding.Default.GetString(data, 0, end);
		}


	}

}
