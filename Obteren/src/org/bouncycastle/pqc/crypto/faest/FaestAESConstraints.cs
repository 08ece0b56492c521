/*
 * Builds the coefficients of the degree-two checks that tie a committed witness to an AES-style
 * encryption, in a prover form and a verifier form for each of three field widths of two, three
 * and four longs per element. Each top-level constraints method puts one witness-product check in
 * slot 0. In the non-em case the key-expansion checks follow it. Then, for each block, come the
 * checks produced by the matching encConstraints method. The prover forms take witness bits with
 * their tags and fill three coefficient arrays A, B and C, while the verifier forms take only keys
 * and delta and fill one array. No fields exist and every buffer is allocated per call, so calls
 * share no state beyond the arrays passed in.
 */
using System;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.pqc.crypto.faest
{
	/// <summary>
	/// Holds only static methods, and its private constructor keeps it from being instantiated.
	/// </summary>
	internal sealed class FaestAESConstraints : global::java.lang.Object
	{
		/// <summary>
		/// Returns a fresh array holding length entries starting at offset, so a callee gets data
		/// that starts at index 0 and its writes never reach the source. Array.Copy throws if
		/// offset plus length runs past the end of source.
		/// </summary>
		private static byte[] sliceBits(byte[] source, int offset, int length)
		{
			byte[] result = new byte[length];
			Array.Copy(source, offset, result, 0, length);
			return result;
		}

		/// <summary>
		/// Same copy as sliceBits for element arrays. Callers pass offsets and lengths already
		/// multiplied by the number of longs per field element (2, 3 or 4).
		/// </summary>
		private static long[] sliceLongs(long[] source, int offset, int length)
		{
			long[] result = new long[length];
			Array.Copy(source, offset, result, 0, length);
			return result;
		}

		/// <summary>
		/// Fills coeffA, coeffB and coeffC, two longs per constraint, for one block. Each loop pass
		/// writes stateBytes inverse-norm constraints followed by 2*stateBytes S-box constraints,
		/// so a pass writes 3*stateBytes constraints and there are rounds/2 passes. keyBits and
		/// keyTags hold rounds+1 round keys of stateBits bits each. For each pass, witnessBits
		/// holds stateBits/2 inverse-norm bits followed by stateBits bits of the next state. A tag
		/// is one element per bit, so a tag's long offset is the bit index times 2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void encConstraintsProver128(long[] coeffA, long[] coeffB, long[] coeffC, byte[] inBits, long[] inTags, byte[] outBits, long[] outTags, byte[] witnessBits, long[] witnessTags, byte[] keyBits, long[] keyTags, FaestParameters parameters)
		{
			int nst = parameters.getNst();
			// The state is nst words of 32 bits. For example, nst = 4 gives stateBits = 128 and
			// stateBytes = 16.
			int stateBits = 32 * nst;
			int rounds = parameters.getR();
			int stateBytes = stateBits / 8;
			byte[] curBits = new byte[stateBits];
			long[] curTags = new long[stateBits * 2];
			// The whole keyBits and keyTags arrays are passed, so the input is combined with their
			// first stateBits bits, which are round key 0.
			FaestProofPrimitives.addRoundKeyProver128(curBits, curTags, inBits, inTags, keyBits, keyTags, nst);
			// Each state byte has eight conjugates of one element each, hence 8*stateBytes*2
			// longs. prodA, prodB and prodC keep one product per conjugate slot in the same
			// layout.
			long[] conjBits = new long[8 * stateBytes * 2];
			long[] conjTags = new long[8 * stateBytes * 2];
			long[] prodC = new long[8 * stateBytes * 2];
			long[] prodB = new long[8 * stateBytes * 2];
			long[] prodA = new long[8 * stateBytes * 2];
			// The four norm conjugates of a single byte, two longs each. They are overwritten for
			// every byte.
			long[] normBits = new long[8];
			long[] normTags = new long[8];
			long[] keyBytesB = new long[stateBytes * 2];
			long[] keyBytesC = new long[stateBytes * 2];
			long[] keySqA = new long[stateBytes * 2];
			long[] keySqB = new long[stateBytes * 2];
			long[] keySqC = new long[stateBytes * 2];
			// Two parallel tracks of the state. Track 0 goes through the steps with the flag false
			// and adds the plain round key; track 1 goes through them with the flag true and adds
			// the squared round key.
			long[][] stateA = { new long[stateBytes * 2], new long[stateBytes * 2] };
			long[][] stateB = { new long[stateBytes * 2], new long[stateBytes * 2] };
			long[][] stateC = { new long[stateBytes * 2], new long[stateBytes * 2] };
			long[][] shiftedA = { new long[stateBytes * 2], new long[stateBytes * 2] };
			long[][] shiftedB = { new long[stateBytes * 2], new long[stateBytes * 2] };
			long[][] shiftedC = { new long[stateBytes * 2], new long[stateBytes * 2] };
			long[] keyBytesA = new long[stateBytes * 2];
			// The state at the end of the pass. It is read from the witness, or on the last pass
			// derived from the block output.
			byte[] nextBits = new byte[stateBits];
			long[] nextTags = new long[stateBits * 2];
			byte[] invShiftBits = new byte[stateBits];
			long[] invShiftTags = new long[stateBits * 2];
			byte[] invAffBits = new byte[stateBits];
			long[] invAffTags = new long[stateBits * 2];
			// Single-element buffers. comb* hold the byte-combined next-state byte and its square.
			// tmp1 and tmp2 hold the two partial products that are summed into B or C. scratch1
			// and scratch2 are working space for invNormConstraintsProver128.
			long[] combTags = new long[2];
			long[] combBits = new long[2];
			long[] combTagsSq = new long[2];
			long[] combBitsSq = new long[2];
			long[] tmp1 = new long[2];
			long[] tmp2 = new long[2];
			long[] scratch1 = new long[2];
			long[] scratch2 = new long[2];
			byte[] mixBits = new byte[stateBits];
			long[] mixTags = new long[stateBits * 2];
			// Each pass uses round key 2*round+1 and, except on the last pass, 2*round+2. With
			// rounds = 10 the five passes use keys 1 to 9 in order, and the last pass applies key
			// 10 (that is, rounds) to the output instead.
			for (int round = 0; round < rounds / 2; round++)
			{
				// Conjugates of every current state byte are computed twice, values from curBits
				// and tags from curTags, in matching slot layout.
				FaestProofPrimitives.f256F2Conjugates1_128(conjBits, curBits, nst);
				FaestProofPrimitives.f256F2ConjugatesLambda_128(conjTags, curTags, nst);
				// Each pass owns 3*stateBits/2 witness bits. With stateBits = 128, pass 1 starts
				// at bit 192 and at tag long 384.
				int witnessBitOffset = 3 * stateBits * round / 2;
				int witnessTagOffset = 3 * stateBits * round / 2 * 2;
				for (int idx = 0; idx < stateBytes; idx++)
				{
					// Byte idx has four inverse-norm bits at witnessBitOffset + 4*idx, which are
					// expanded into four norm conjugates. For example, byte 3 reads bits 12 to 15
					// of the pass's share of the witness.
					FaestProofPrimitives.invNormToConjugatesProver128(normBits, normTags, sliceBits(witnessBits, witnessBitOffset + 4 * idx, 4), sliceLongs(witnessTags, witnessTagOffset + 4 * idx * 2, 8));
					// The inverse-norm constraint of byte idx sits at index 3*round*stateBytes +
					// idx, in the first stateBytes slots of the pass. With stateBytes = 16, round
					// 1 and idx 2, this gives index 50, long 100.
					int offset = (3 * round * stateBytes + idx) * 2;
					FaestProofPrimitives.invNormConstraintsProver128(coeffA, offset, coeffB, offset, coeffC, offset, sliceLongs(conjBits, 8 * idx * 2, 16), sliceLongs(conjTags, 8 * idx * 2, 16), normBits, normTags, scratch1, scratch2);
					// For each of the byte's eight slots, conjugate (bit+4) mod 8 is multiplied by
					// norm conjugate bit mod 4. Bit 0 pairs conjugate 4 with norm 0, and bit 5
					// pairs conjugate 1 with norm 1. The result goes to slot bit of prodA/B/C,
					// which sboxAffineProver128 reads later.
					for (int bit = 0; bit < 8; bit++)
					{
						int conjOffset = (idx * 8 + (bit + 4) % 8) * 2;
						int normOffset = bit % 4 * 2;
						int prodOffset = (idx * 8 + bit) * 2;
						// The product of two committed values is split by degree. prodC gets value
						// times value, prodB the sum of both value-times-tag cross terms, and
						// prodA tag times tag.
						BF128.mul(prodC, prodOffset, conjBits, conjOffset, normBits, normOffset);
						BF128.mul(tmp1, 0, conjBits, conjOffset, normTags, normOffset);
						BF128.mul(tmp2, 0, conjTags, conjOffset, normBits, normOffset);
						BF128.add(prodB, prodOffset, tmp1, 0, tmp2, 0);
						BF128.mul(prodA, prodOffset, conjTags, conjOffset, normTags, normOffset);
					}
				}
				// Round key 2*round+1 becomes one element per byte. Its bits go to keyBytesC and
				// its tags to keyBytesB, while keyBytesA stays zero, so the key is a degree-one
				// term.
				FaestProofPrimitives.stateToBytesProver128(keyBytesC, keyBytesB, sliceBits(keyBits, (2 * round + 1) * stateBits, stateBits), sliceLongs(keyTags, (2 * round + 1) * stateBits * 2, stateBits * 2), nst);
				// Squares each key byte. In characteristic two the cross term 2bc vanishes, so (c
				// + bx)² = c² + b²x². A therefore takes B squared, C takes C squared, and B is set
				// to zero.
				for (int idx = 0; idx < stateBytes; idx++)
				{
					int offset = idx * 2;
					BF128.mul(keySqA, offset, keyBytesB, offset, keyBytesB, offset);
					java.util.Arrays.fill(keySqB, offset, offset + 2, 0L);
					BF128.mul(keySqC, offset, keyBytesC, offset, keyBytesC, offset);
				}
				// Zeroes both tracks before sboxAffineProver128 fills them for this pass.
				for (int half = 0; half < 2; half++)
				{
					java.util.Arrays.fill(stateA[half], 0, stateBytes * 2, 0L);
					java.util.Arrays.fill(stateB[half], 0, stateBytes * 2, 0L);
					java.util.Arrays.fill(stateC[half], 0, stateBytes * 2, 0L);
				}
				// keyBytesA is the x² coefficient of the plain round key and must stay zero when
				// track 0 adds the key.
				java.util.Arrays.fill(keyBytesA, 0L);
				// Each track in turn goes through the S-box affine layer, ShiftRows, MixColumns
				// and AddRoundKey. half == 1 is passed as the flag to sboxAffine and mixColumns.
				for (int half = 0; half < 2; half++)
				{
					FaestProofPrimitives.sboxAffineProver128(stateA[half], stateB[half], stateC[half], prodA, prodB, prodC, half == 1, nst);
					FaestProofPrimitives.shiftRowsProver128(shiftedA[half], shiftedB[half], shiftedC[half], stateA[half], stateB[half], stateC[half], nst);
					// shiftRows writes to separate buffers. Copying back leaves state and shifted
					// holding the same row-shifted values, which mixColumns reads while it writes
					// the state arrays.
					Array.Copy(shiftedA[half], 0, stateA[half], 0, stateBytes * 2);
					Array.Copy(shiftedB[half], 0, stateB[half], 0, stateBytes * 2);
					Array.Copy(shiftedC[half], 0, stateC[half], 0, stateBytes * 2);
					FaestProofPrimitives.mixColumnsProver128(stateA[half], stateB[half], stateC[half], shiftedA[half], shiftedB[half], shiftedC[half], half == 1, nst);
					if (half == 0)
					{
						// AddRoundKey runs in place, with the same arrays as input and output,
						// using the degree-one key (A zero, B tags, C bits).
						FaestProofPrimitives.addRoundKeyBytesProver128(stateA[half], stateB[half], stateC[half], stateA[half], stateB[half], stateC[half], keyBytesA, keyBytesB, keyBytesC, nst);
					}
					else
					{
						// Track 1 adds the squared key computed above, whose B part is zero.
						FaestProofPrimitives.addRoundKeyBytesProver128(stateA[half], stateB[half], stateC[half], stateA[half], stateB[half], stateC[half], keySqA, keySqB, keySqC, nst);
					}
				}
				// On the last pass the next state is the block output combined with the final
				// round key, which starts at bit rounds*stateBits of keyBits.
				if (round == rounds / 2 - 1)
				{
					FaestProofPrimitives.addRoundKeyProver128(nextBits, nextTags, outBits, outTags, sliceBits(keyBits, rounds * stateBits, stateBits), sliceLongs(keyTags, rounds * stateBits * 2, stateBits * 2), nst);
				}
				else
				{
					// Otherwise the next state follows this pass's inverse-norm bits in the
					// witness. Its offset is stateBits/2 + 3*stateBits/2*round, for example 64 +
					// 192 = 256 for stateBits = 128 and round 1.
					int witnessOffset = stateBits / 2 + 3 * stateBits / 2 * round;
					Array.Copy(witnessBits, witnessOffset, nextBits, 0, stateBits);
					Array.Copy(witnessTags, witnessOffset * 2, nextTags, 0, stateBits * 2);
				}
				// Inverse ShiftRows and then the inverse affine layer are applied to the next
				// state bitwise, so its bytes can be set against the forward tracks below.
				FaestProofPrimitives.inverseShiftRowsProver128(invShiftBits, invShiftTags, nextBits, nextTags, nst);
				FaestProofPrimitives.inverseAffineProver128(invAffBits, invAffTags, invShiftBits, invShiftTags, nst);
				for (int idx = 0; idx < stateBytes; idx++)
				{
					// Packs the eight bits starting at 8*idx into one element, for values and for
					// tags, and also into the squared form of that element.
					BF128.byteCombineBits(combBits, 0, invAffBits, 8 * idx);
					BF128.byteCombine(combTags, 0, invAffTags, 8 * idx * 2);
					BF128.byteCombineBitsSq(combBitsSq, 0, invAffBits, 8 * idx);
					BF128.byteCombineSq(combTagsSq, 0, invAffTags, 8 * idx * 2);
					// Two constraints per byte follow the pass's inverse-norm block, at
					// (3*round+1)*stateBytes + 2*idx and the index after it. With stateBytes = 16
					// and round 0, byte 0 uses 16 and 17 and byte 15 uses 46 and 47, which fills
					// the pass's 48 slots.
					int first = ((3 * round + 1) * stateBytes + 2 * idx) * 2;
					int second = ((3 * round + 1) * stateBytes + 2 * idx + 1) * 2;
					int byteOffset = idx * 2;
					// The first constraint multiplies the squared byte (value combBitsSq, tag
					// combTagsSq) by track 0. A gets tag×A. B gets tag×B plus value×A. C gets
					// tag×C plus value×B, with the unsquared tag combTags added. No value×C
					// product is formed.
					BF128.mul(coeffA, first, combTagsSq, 0, stateA[0], byteOffset);
					BF128.mul(tmp1, 0, combTagsSq, 0, stateB[0], byteOffset);
					BF128.mul(tmp2, 0, combBitsSq, 0, stateA[0], byteOffset);
					BF128.add(coeffB, first, tmp1, 0, tmp2, 0);
					BF128.mul(tmp1, 0, combTagsSq, 0, stateC[0], byteOffset);
					BF128.mul(tmp2, 0, combBitsSq, 0, stateB[0], byteOffset);
					BF128.add(coeffC, first, tmp1, 0, tmp2, 0);
					BF128.addInPlace(coeffC, first, combTags, 0);
					// The second constraint multiplies the unsquared byte by track 1 in the same
					// way, then adds track 0's A into B and track 0's B into C.
					BF128.mul(coeffA, second, combTags, 0, stateA[1], byteOffset);
					BF128.mul(tmp1, 0, combTags, 0, stateB[1], byteOffset);
					BF128.mul(tmp2, 0, combBits, 0, stateA[1], byteOffset);
					BF128.add(coeffB, second, tmp1, 0, tmp2, 0);
					BF128.addInPlace(coeffB, second, stateA[0], byteOffset);
					BF128.mul(tmp1, 0, combTags, 0, stateC[1], byteOffset);
					BF128.mul(tmp2, 0, combBits, 0, stateB[1], byteOffset);
					BF128.add(coeffC, second, tmp1, 0, tmp2, 0);
					BF128.addInPlace(coeffC, second, stateB[0], byteOffset);
				}
				// Except on the last pass, the next state is carried forward through bitwise
				// MixColumns and round key 2*round+2 to become curBits for the following pass.
				if (round != rounds / 2 - 1)
				{
					FaestProofPrimitives.bitwiseMixColumnProver128(mixBits, mixTags, nextBits, nextTags, nst);
					FaestProofPrimitives.addRoundKeyProver128(curBits, curTags, mixBits, mixTags, sliceBits(keyBits, (2 * round + 2) * stateBits, stateBits), sliceLongs(keyTags, (2 * round + 2) * stateBits * 2, stateBits * 2), nst);
				}
			}
		}

		/// <summary>
		/// Same pass structure, witness layout and constraint indices as encConstraintsProver128,
		/// but with BF192 elements of three longs. Every long offset is the element index times 3,
		/// and the norm buffers hold four elements in 12 longs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void encConstraintsProver192(long[] coeffA, long[] coeffB, long[] coeffC, byte[] inBits, long[] inTags, byte[] outBits, long[] outTags, byte[] witnessBits, long[] witnessTags, byte[] keyBits, long[] keyTags, FaestParameters parameters)
		{
			int nst = parameters.getNst();
			int stateBits = 32 * nst;
			int rounds = parameters.getR();
			int stateBytes = stateBits / 8;
			byte[] curBits = new byte[stateBits];
			// Three longs of tag per state bit.
			long[] curTags = new long[stateBits * 3];
			FaestProofPrimitives.addRoundKeyProver192(curBits, curTags, inBits, inTags, keyBits, keyTags, nst);
			long[] conjBits = new long[8 * stateBytes * 3];
			long[] conjTags = new long[8 * stateBytes * 3];
			long[] prodC = new long[8 * stateBytes * 3];
			long[] prodB = new long[8 * stateBytes * 3];
			long[] prodA = new long[8 * stateBytes * 3];
			long[] normBits = new long[12];
			long[] normTags = new long[12];
			long[] keyBytesB = new long[stateBytes * 3];
			long[] keyBytesC = new long[stateBytes * 3];
			long[] keySqA = new long[stateBytes * 3];
			long[] keySqB = new long[stateBytes * 3];
			long[] keySqC = new long[stateBytes * 3];
			long[][] stateA = { new long[stateBytes * 3], new long[stateBytes * 3] };
			long[][] stateB = { new long[stateBytes * 3], new long[stateBytes * 3] };
			long[][] stateC = { new long[stateBytes * 3], new long[stateBytes * 3] };
			long[][] shiftedA = { new long[stateBytes * 3], new long[stateBytes * 3] };
			long[][] shiftedB = { new long[stateBytes * 3], new long[stateBytes * 3] };
			long[][] shiftedC = { new long[stateBytes * 3], new long[stateBytes * 3] };
			long[] keyBytesA = new long[stateBytes * 3];
			byte[] nextBits = new byte[stateBits];
			long[] nextTags = new long[stateBits * 3];
			byte[] invShiftBits = new byte[stateBits];
			long[] invShiftTags = new long[stateBits * 3];
			byte[] invAffBits = new byte[stateBits];
			long[] invAffTags = new long[stateBits * 3];
			long[] combTags = new long[3];
			long[] combBits = new long[3];
			long[] combTagsSq = new long[3];
			long[] combBitsSq = new long[3];
			long[] tmp1 = new long[3];
			long[] tmp2 = new long[3];
			long[] scratch1 = new long[3];
			long[] scratch2 = new long[3];
			byte[] mixBits = new byte[stateBits];
			long[] mixTags = new long[stateBits * 3];
			// As in the 128-bit form, pass round consumes round keys 2*round+1 and, except on the
			// last pass, 2*round+2.
			for (int round = 0; round < rounds / 2; round++)
			{
				FaestProofPrimitives.f256F2Conjugates1_192(conjBits, curBits, nst);
				FaestProofPrimitives.f256F2ConjugatesLambda_192(conjTags, curTags, nst);
				int witnessBitOffset = 3 * stateBits * round / 2;
				// Witness bit offset and tag offset differ only by the factor 3, for example bit
				// 192 and tag long 576 for stateBits = 128 and round 1.
				int witnessTagOffset = 3 * stateBits * round / 2 * 3;
				for (int idx = 0; idx < stateBytes; idx++)
				{
					FaestProofPrimitives.invNormToConjugatesProver192(normBits, normTags, sliceBits(witnessBits, witnessBitOffset + 4 * idx, 4), sliceLongs(witnessTags, witnessTagOffset + 4 * idx * 3, 12));
					// With stateBytes = 16, round 1 and idx 2, this is constraint 50 at long 150.
					int offset = (3 * round * stateBytes + idx) * 3;
					FaestProofPrimitives.invNormConstraintsProver192(coeffA, offset, coeffB, offset, coeffC, offset, sliceLongs(conjBits, 8 * idx * 3, 24), sliceLongs(conjTags, 8 * idx * 3, 24), normBits, normTags, scratch1, scratch2);
					for (int bit = 0; bit < 8; bit++)
					{
						// For example, idx 1 and bit 2 multiply conjugate 14 (long 42) by norm 2
						// (long 6) into product slot 10 (long 30).
						int conjOffset = (idx * 8 + (bit + 4) % 8) * 3;
						int normOffset = bit % 4 * 3;
						int prodOffset = (idx * 8 + bit) * 3;
						BF192.mul(prodC, prodOffset, conjBits, conjOffset, normBits, normOffset);
						BF192.mul(tmp1, 0, conjBits, conjOffset, normTags, normOffset);
						BF192.mul(tmp2, 0, conjTags, conjOffset, normBits, normOffset);
						BF192.add(prodB, prodOffset, tmp1, 0, tmp2, 0);
						BF192.mul(prodA, prodOffset, conjTags, conjOffset, normTags, normOffset);
					}
				}
				FaestProofPrimitives.stateToBytesProver192(keyBytesC, keyBytesB, sliceBits(keyBits, (2 * round + 1) * stateBits, stateBits), sliceLongs(keyTags, (2 * round + 1) * stateBits * 3, stateBits * 3), nst);
				for (int idx = 0; idx < stateBytes; idx++)
				{
					int offset = idx * 3;
					// Squaring a degree-one key byte leaves no middle term in characteristic two,
					// so keySqB is zeroed.
					BF192.mul(keySqA, offset, keyBytesB, offset, keyBytesB, offset);
					java.util.Arrays.fill(keySqB, offset, offset + 3, 0L);
					BF192.mul(keySqC, offset, keyBytesC, offset, keyBytesC, offset);
				}
				for (int half = 0; half < 2; half++)
				{
					java.util.Arrays.fill(stateA[half], 0, stateBytes * 3, 0L);
					java.util.Arrays.fill(stateB[half], 0, stateBytes * 3, 0L);
					java.util.Arrays.fill(stateC[half], 0, stateBytes * 3, 0L);
				}
				java.util.Arrays.fill(keyBytesA, 0L);
				// Track 0 ends with the plain key and track 1 with the squared key, as in the
				// 128-bit form.
				for (int half = 0; half < 2; half++)
				{
					FaestProofPrimitives.sboxAffineProver192(stateA[half], stateB[half], stateC[half], prodA, prodB, prodC, half == 1, nst);
					FaestProofPrimitives.shiftRowsProver192(shiftedA[half], shiftedB[half], shiftedC[half], stateA[half], stateB[half], stateC[half], nst);
					Array.Copy(shiftedA[half], 0, stateA[half], 0, stateBytes * 3);
					Array.Copy(shiftedB[half], 0, stateB[half], 0, stateBytes * 3);
					Array.Copy(shiftedC[half], 0, stateC[half], 0, stateBytes * 3);
					FaestProofPrimitives.mixColumnsProver192(stateA[half], stateB[half], stateC[half], shiftedA[half], shiftedB[half], shiftedC[half], half == 1, nst);
					if (half == 0)
					{
						FaestProofPrimitives.addRoundKeyBytesProver192(stateA[half], stateB[half], stateC[half], stateA[half], stateB[half], stateC[half], keyBytesA, keyBytesB, keyBytesC, nst);
					}
					else
					{
						FaestProofPrimitives.addRoundKeyBytesProver192(stateA[half], stateB[half], stateC[half], stateA[half], stateB[half], stateC[half], keySqA, keySqB, keySqC, nst);
					}
				}
				if (round == rounds / 2 - 1)
				{
					FaestProofPrimitives.addRoundKeyProver192(nextBits, nextTags, outBits, outTags, sliceBits(keyBits, rounds * stateBits, stateBits), sliceLongs(keyTags, rounds * stateBits * 3, stateBits * 3), nst);
				}
				else
				{
					// This matches the witness split used for the norms: stateBits/2 norm bits,
					// then stateBits state bits per pass.
					int witnessOffset = stateBits / 2 + 3 * stateBits / 2 * round;
					Array.Copy(witnessBits, witnessOffset, nextBits, 0, stateBits);
					Array.Copy(witnessTags, witnessOffset * 3, nextTags, 0, stateBits * 3);
				}
				FaestProofPrimitives.inverseShiftRowsProver192(invShiftBits, invShiftTags, nextBits, nextTags, nst);
				FaestProofPrimitives.inverseAffineProver192(invAffBits, invAffTags, invShiftBits, invShiftTags, nst);
				for (int idx = 0; idx < stateBytes; idx++)
				{
					BF192.byteCombineBits(combBits, 0, invAffBits, 8 * idx);
					BF192.byteCombine(combTags, 0, invAffTags, 8 * idx * 3);
					BF192.byteCombineBitsSq(combBitsSq, 0, invAffBits, 8 * idx);
					BF192.byteCombineSq(combTagsSq, 0, invAffTags, 8 * idx * 3);
					// Per byte, the two S-box constraints follow the pass's inverse-norm block,
					// each three longs wide.
					int first = ((3 * round + 1) * stateBytes + 2 * idx) * 3;
					int second = ((3 * round + 1) * stateBytes + 2 * idx + 1) * 3;
					int byteOffset = idx * 3;
					// First constraint: the squared next-state byte times track 0, with the
					// unsquared tag added to C.
					BF192.mul(coeffA, first, combTagsSq, 0, stateA[0], byteOffset);
					BF192.mul(tmp1, 0, combTagsSq, 0, stateB[0], byteOffset);
					BF192.mul(tmp2, 0, combBitsSq, 0, stateA[0], byteOffset);
					BF192.add(coeffB, first, tmp1, 0, tmp2, 0);
					BF192.mul(tmp1, 0, combTagsSq, 0, stateC[0], byteOffset);
					BF192.mul(tmp2, 0, combBitsSq, 0, stateB[0], byteOffset);
					BF192.add(coeffC, first, tmp1, 0, tmp2, 0);
					BF192.addInPlace(coeffC, first, combTags, 0);
					// Second constraint: the unsquared byte times track 1, plus track 0's A into B
					// and track 0's B into C.
					BF192.mul(coeffA, second, combTags, 0, stateA[1], byteOffset);
					BF192.mul(tmp1, 0, combTags, 0, stateB[1], byteOffset);
					BF192.mul(tmp2, 0, combBits, 0, stateA[1], byteOffset);
					BF192.add(coeffB, second, tmp1, 0, tmp2, 0);
					BF192.addInPlace(coeffB, second, stateA[0], byteOffset);
					BF192.mul(tmp1, 0, combTags, 0, stateC[1], byteOffset);
					BF192.mul(tmp2, 0, combBits, 0, stateB[1], byteOffset);
					BF192.add(coeffC, second, tmp1, 0, tmp2, 0);
					BF192.addInPlace(coeffC, second, stateB[0], byteOffset);
				}
				if (round != rounds / 2 - 1)
				{
					FaestProofPrimitives.bitwiseMixColumnProver192(mixBits, mixTags, nextBits, nextTags, nst);
					FaestProofPrimitives.addRoundKeyProver192(curBits, curTags, mixBits, mixTags, sliceBits(keyBits, (2 * round + 2) * stateBits, stateBits), sliceLongs(keyTags, (2 * round + 2) * stateBits * 3, stateBits * 3), nst);
				}
			}
		}

		/// <summary>
		/// BF256 form of encConstraintsProver128, with four longs per element. Norm buffers are 16
		/// longs, and each conjugate slot of a byte is four longs wide.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void encConstraintsProver256(long[] coeffA, long[] coeffB, long[] coeffC, byte[] inBits, long[] inTags, byte[] outBits, long[] outTags, byte[] witnessBits, long[] witnessTags, byte[] keyBits, long[] keyTags, FaestParameters parameters)
		{
			int nst = parameters.getNst();
			int stateBits = 32 * nst;
			int rounds = parameters.getR();
			int stateBytes = stateBits / 8;
			byte[] curBits = new byte[stateBits];
			long[] curTags = new long[stateBits * 4];
			FaestProofPrimitives.addRoundKeyProver256(curBits, curTags, inBits, inTags, keyBits, keyTags, nst);
			long[] conjBits = new long[8 * stateBytes * 4];
			long[] conjTags = new long[8 * stateBytes * 4];
			long[] prodC = new long[8 * stateBytes * 4];
			long[] prodB = new long[8 * stateBytes * 4];
			long[] prodA = new long[8 * stateBytes * 4];
			long[] normBits = new long[16];
			long[] normTags = new long[16];
			long[] keyBytesB = new long[stateBytes * 4];
			long[] keyBytesC = new long[stateBytes * 4];
			long[] keySqA = new long[stateBytes * 4];
			long[] keySqB = new long[stateBytes * 4];
			long[] keySqC = new long[stateBytes * 4];
			long[][] stateA = { new long[stateBytes * 4], new long[stateBytes * 4] };
			long[][] stateB = { new long[stateBytes * 4], new long[stateBytes * 4] };
			long[][] stateC = { new long[stateBytes * 4], new long[stateBytes * 4] };
			long[][] shiftedA = { new long[stateBytes * 4], new long[stateBytes * 4] };
			long[][] shiftedB = { new long[stateBytes * 4], new long[stateBytes * 4] };
			long[][] shiftedC = { new long[stateBytes * 4], new long[stateBytes * 4] };
			long[] keyBytesA = new long[stateBytes * 4];
			byte[] nextBits = new byte[stateBits];
			long[] nextTags = new long[stateBits * 4];
			byte[] invShiftBits = new byte[stateBits];
			long[] invShiftTags = new long[stateBits * 4];
			byte[] invAffBits = new byte[stateBits];
			long[] invAffTags = new long[stateBits * 4];
			long[] combTags = new long[4];
			long[] combBits = new long[4];
			long[] combTagsSq = new long[4];
			long[] combBitsSq = new long[4];
			long[] tmp1 = new long[4];
			long[] tmp2 = new long[4];
			long[] scratch1 = new long[4];
			long[] scratch2 = new long[4];
			byte[] mixBits = new byte[stateBits];
			long[] mixTags = new long[stateBits * 4];
			// There are rounds/2 passes, each writing 3*stateBytes constraints and reading
			// 3*stateBits/2 witness bits.
			for (int round = 0; round < rounds / 2; round++)
			{
				FaestProofPrimitives.f256F2Conjugates1_256(conjBits, curBits, nst);
				FaestProofPrimitives.f256F2ConjugatesLambda_256(conjTags, curTags, nst);
				int witnessBitOffset = 3 * stateBits * round / 2;
				// The tag offset is four times the bit offset of the same witness position.
				int witnessTagOffset = 3 * stateBits * round / 2 * 4;
				for (int idx = 0; idx < stateBytes; idx++)
				{
					FaestProofPrimitives.invNormToConjugatesProver256(normBits, normTags, sliceBits(witnessBits, witnessBitOffset + 4 * idx, 4), sliceLongs(witnessTags, witnessTagOffset + 4 * idx * 4, 16));
					int offset = (3 * round * stateBytes + idx) * 4;
					FaestProofPrimitives.invNormConstraintsProver256(coeffA, offset, coeffB, offset, coeffC, offset, sliceLongs(conjBits, 8 * idx * 4, 32), sliceLongs(conjTags, 8 * idx * 4, 32), normBits, normTags, scratch1, scratch2);
					for (int bit = 0; bit < 8; bit++)
					{
						// For example, idx 0 and bit 6 pair conjugate 2 (long 8) with norm 2 (long
						// 8) and write product slot 6 (long 24).
						int conjOffset = (idx * 8 + (bit + 4) % 8) * 4;
						int normOffset = bit % 4 * 4;
						int prodOffset = (idx * 8 + bit) * 4;
						BF256.mul(prodC, prodOffset, conjBits, conjOffset, normBits, normOffset);
						BF256.mul(tmp1, 0, conjBits, conjOffset, normTags, normOffset);
						BF256.mul(tmp2, 0, conjTags, conjOffset, normBits, normOffset);
						BF256.add(prodB, prodOffset, tmp1, 0, tmp2, 0);
						BF256.mul(prodA, prodOffset, conjTags, conjOffset, normTags, normOffset);
					}
				}
				// Key byte values go to keyBytesC and tags to keyBytesB. keyBytesA stays zero, so
				// the key has no x² term.
				FaestProofPrimitives.stateToBytesProver256(keyBytesC, keyBytesB, sliceBits(keyBits, (2 * round + 1) * stateBits, stateBits), sliceLongs(keyTags, (2 * round + 1) * stateBits * 4, stateBits * 4), nst);
				for (int idx = 0; idx < stateBytes; idx++)
				{
					int offset = idx * 4;
					BF256.mul(keySqA, offset, keyBytesB, offset, keyBytesB, offset);
					java.util.Arrays.fill(keySqB, offset, offset + 4, 0L);
					BF256.mul(keySqC, offset, keyBytesC, offset, keyBytesC, offset);
				}
				for (int half = 0; half < 2; half++)
				{
					java.util.Arrays.fill(stateA[half], 0, stateBytes * 4, 0L);
					java.util.Arrays.fill(stateB[half], 0, stateBytes * 4, 0L);
					java.util.Arrays.fill(stateC[half], 0, stateBytes * 4, 0L);
				}
				java.util.Arrays.fill(keyBytesA, 0L);
				// The flag half == 1 switches sboxAffine and mixColumns for track 1, and that
				// track adds the squared key.
				for (int half = 0; half < 2; half++)
				{
					FaestProofPrimitives.sboxAffineProver256(stateA[half], stateB[half], stateC[half], prodA, prodB, prodC, half == 1, nst);
					FaestProofPrimitives.shiftRowsProver256(shiftedA[half], shiftedB[half], shiftedC[half], stateA[half], stateB[half], stateC[half], nst);
					Array.Copy(shiftedA[half], 0, stateA[half], 0, stateBytes * 4);
					Array.Copy(shiftedB[half], 0, stateB[half], 0, stateBytes * 4);
					Array.Copy(shiftedC[half], 0, stateC[half], 0, stateBytes * 4);
					FaestProofPrimitives.mixColumnsProver256(stateA[half], stateB[half], stateC[half], shiftedA[half], shiftedB[half], shiftedC[half], half == 1, nst);
					if (half == 0)
					{
						FaestProofPrimitives.addRoundKeyBytesProver256(stateA[half], stateB[half], stateC[half], stateA[half], stateB[half], stateC[half], keyBytesA, keyBytesB, keyBytesC, nst);
					}
					else
					{
						FaestProofPrimitives.addRoundKeyBytesProver256(stateA[half], stateB[half], stateC[half], stateA[half], stateB[half], stateC[half], keySqA, keySqB, keySqC, nst);
					}
				}
				if (round == rounds / 2 - 1)
				{
					// On the final pass, the output combined with round key rounds stands in for a
					// witness state.
					FaestProofPrimitives.addRoundKeyProver256(nextBits, nextTags, outBits, outTags, sliceBits(keyBits, rounds * stateBits, stateBits), sliceLongs(keyTags, rounds * stateBits * 4, stateBits * 4), nst);
				}
				else
				{
					int witnessOffset = stateBits / 2 + 3 * stateBits / 2 * round;
					Array.Copy(witnessBits, witnessOffset, nextBits, 0, stateBits);
					Array.Copy(witnessTags, witnessOffset * 4, nextTags, 0, stateBits * 4);
				}
				FaestProofPrimitives.inverseShiftRowsProver256(invShiftBits, invShiftTags, nextBits, nextTags, nst);
				FaestProofPrimitives.inverseAffineProver256(invAffBits, invAffTags, invShiftBits, invShiftTags, nst);
				for (int idx = 0; idx < stateBytes; idx++)
				{
					BF256.byteCombineBits(combBits, 0, invAffBits, 8 * idx);
					BF256.byteCombine(combTags, 0, invAffTags, 8 * idx * 4);
					BF256.byteCombineBitsSq(combBitsSq, 0, invAffBits, 8 * idx);
					BF256.byteCombineSq(combTagsSq, 0, invAffTags, 8 * idx * 4);
					// With stateBytes = 16 and round 1, byte 0 uses constraints 64 and 65, at
					// longs 256 and 260.
					int first = ((3 * round + 1) * stateBytes + 2 * idx) * 4;
					int second = ((3 * round + 1) * stateBytes + 2 * idx + 1) * 4;
					int byteOffset = idx * 4;
					BF256.mul(coeffA, first, combTagsSq, 0, stateA[0], byteOffset);
					BF256.mul(tmp1, 0, combTagsSq, 0, stateB[0], byteOffset);
					BF256.mul(tmp2, 0, combBitsSq, 0, stateA[0], byteOffset);
					BF256.add(coeffB, first, tmp1, 0, tmp2, 0);
					BF256.mul(tmp1, 0, combTagsSq, 0, stateC[0], byteOffset);
					BF256.mul(tmp2, 0, combBitsSq, 0, stateB[0], byteOffset);
					BF256.add(coeffC, first, tmp1, 0, tmp2, 0);
					BF256.addInPlace(coeffC, first, combTags, 0);
					BF256.mul(coeffA, second, combTags, 0, stateA[1], byteOffset);
					BF256.mul(tmp1, 0, combTags, 0, stateB[1], byteOffset);
					BF256.mul(tmp2, 0, combBits, 0, stateA[1], byteOffset);
					BF256.add(coeffB, second, tmp1, 0, tmp2, 0);
					BF256.addInPlace(coeffB, second, stateA[0], byteOffset);
					BF256.mul(tmp1, 0, combTags, 0, stateC[1], byteOffset);
					BF256.mul(tmp2, 0, combBits, 0, stateB[1], byteOffset);
					BF256.add(coeffC, second, tmp1, 0, tmp2, 0);
					BF256.addInPlace(coeffC, second, stateB[0], byteOffset);
				}
				// curBits is advanced only between passes. After the last pass nothing further is
				// read.
				if (round != rounds / 2 - 1)
				{
					FaestProofPrimitives.bitwiseMixColumnProver256(mixBits, mixTags, nextBits, nextTags, nst);
					FaestProofPrimitives.addRoundKeyProver256(curBits, curTags, mixBits, mixTags, sliceBits(keyBits, (2 * round + 2) * stateBits, stateBits), sliceLongs(keyTags, (2 * round + 2) * stateBits * 4, stateBits * 4), nst);
				}
			}
		}

		/// <summary>
		/// Verifier counterpart of encConstraintsProver128. It carries one key element per bit
		/// instead of value and tag, so each product is a single multiplication and each constraint
		/// yields one element in coeffs, at the same indices the prover uses. Public terms enter
		/// through delta and its square instead of being split across A, B and C.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void encConstraintsVerifier128(long[] coeffs, long[] inKeys, long[] outKeys, long[] witnessKeys, long[] roundKeys, long[] delta, FaestParameters parameters)
		{
			int nst = parameters.getNst();
			int stateBits = 32 * nst;
			int rounds = parameters.getR();
			int stateBytes = stateBits / 8;
			long[] curKeys = new long[stateBits * 2];
			// Input keys are combined with round key 0, the first stateBits*2 longs of roundKeys.
			FaestProofPrimitives.addRoundKeyVerifier128(curKeys, inKeys, roundKeys, nst);
			long[] conjKeys = new long[8 * stateBytes * 2];
			long[] prodKeys = new long[8 * stateBytes * 2];
			long[] normKeys = new long[8];
			long[] keyBytes = new long[stateBytes * 2];
			long[] keyBytesSq = new long[stateBytes * 2];
			long[][] state = { new long[stateBytes * 2], new long[stateBytes * 2] };
			long[][] shifted = { new long[stateBytes * 2], new long[stateBytes * 2] };
			long[] nextKeys = new long[stateBits * 2];
			long[] invShiftKeys = new long[stateBits * 2];
			long[] invAffKeys = new long[stateBits * 2];
			long[] comb = new long[2];
			long[] combSq = new long[2];
			long[] tmp = new long[2];
			long[] deltaSq = new long[2];
			// delta squared is computed once. The inverse-norm constraints and the first S-box
			// constraint of every byte use it.
			BF128.mul(deltaSq, 0, delta, 0, delta, 0);
			long[] scratch = new long[2];
			long[] mixKeys = new long[stateBits * 2];
			for (int round = 0; round < rounds / 2; round++)
			{
				FaestProofPrimitives.f256F2ConjugatesLambda_128(conjKeys, curKeys, nst);
				// The pass stride matches the prover's, already expressed in longs:
				// 3*stateBits*round/2 bits times 2.
				int witnessOffset = 3 * stateBits * round / 2 * 2;
				for (int idx = 0; idx < stateBytes; idx++)
				{
					// Four norm keys per byte come from witness keys at 4*idx within the pass.
					FaestProofPrimitives.invNormToConjugatesVerifier128(normKeys, sliceLongs(witnessKeys, witnessOffset + 4 * idx * 2, 8));
					int offset = (3 * round * stateBytes + idx) * 2;
					FaestProofPrimitives.invNormConstraintsVerifier128(coeffs, offset, sliceLongs(conjKeys, 8 * idx * 2, 16), normKeys, deltaSq, scratch);
					for (int bit = 0; bit < 8; bit++)
					{
						int conjOffset = (idx * 8 + (bit + 4) % 8) * 2;
						int normOffset = bit % 4 * 2;
						int prodOffset = (idx * 8 + bit) * 2;
						// One key product per slot, using the prover's pairing of conjugate
						// (bit+4) mod 8 with norm bit mod 4.
						BF128.mul(prodKeys, prodOffset, conjKeys, conjOffset, normKeys, normOffset);
					}
				}
				// Round key 2*round+1 as byte keys, and its square in the loop below.
				FaestProofPrimitives.stateToBytesVerifier128(keyBytes, sliceLongs(roundKeys, (2 * round + 1) * stateBits * 2, stateBits * 2), nst);
				for (int idx = 0; idx < stateBytes; idx++)
				{
					int offset = idx * 2;
					BF128.mul(keyBytesSq, offset, keyBytes, offset, keyBytes, offset);
				}
				for (int half = 0; half < 2; half++)
				{
					// Both tracks and both shift buffers are cleared each pass.
					java.util.Arrays.fill(state[half], 0, stateBytes * 2, 0L);
					java.util.Arrays.fill(shifted[half], 0, stateBytes * 2, 0L);
				}
				for (int half = 0; half < 2; half++)
				{
					FaestProofPrimitives.sboxAffineVerifier128(state[half], prodKeys, delta, half == 1, nst);
					FaestProofPrimitives.shiftRowsVerifier128(shifted[half], state[half], nst);
					Array.Copy(shifted[half], 0, state[half], 0, stateBytes * 2);
					// Here mixColumns writes into shifted, so the second copy moves the result
					// back into state before AddRoundKey.
					FaestProofPrimitives.mixColumnsVerifier128(shifted[half], state[half], half == 1, nst);
					Array.Copy(shifted[half], 0, state[half], 0, stateBytes * 2);
					if (half == 0)
					{
						// Track 0 adds the plain key bytes with flag true, and track 1 adds the
						// squared bytes with flag false.
						FaestProofPrimitives.addRoundKeyBytesVerifier128(state[half], state[half], keyBytes, delta, true, nst);
					}
					else
					{
						FaestProofPrimitives.addRoundKeyBytesVerifier128(state[half], state[half], keyBytesSq, delta, false, nst);
					}
				}
				if (round == rounds / 2 - 1)
				{
					FaestProofPrimitives.addRoundKeyVerifier128(nextKeys, outKeys, sliceLongs(roundKeys, rounds * stateBits * 2, stateBits * 2), nst);
				}
				else
				{
					// Witness start in longs: (stateBits/2 + 3*stateBits/2*round)*2, for example
					// (64 + 192)*2 = 512 for stateBits = 128 and round 1.
					int witnessStart = (stateBits / 2 + 3 * stateBits / 2 * round) * 2;
					Array.Copy(witnessKeys, witnessStart, nextKeys, 0, stateBits * 2);
				}
				FaestProofPrimitives.inverseShiftRowsVerifier128(invShiftKeys, nextKeys, nst);
				FaestProofPrimitives.inverseAffineVerifier128(invAffKeys, invShiftKeys, delta, nst);
				for (int idx = 0; idx < stateBytes; idx++)
				{
					BF128.byteCombine(comb, 0, invAffKeys, 8 * idx * 2);
					BF128.byteCombineSq(combSq, 0, invAffKeys, 8 * idx * 2);
					int first = ((3 * round + 1) * stateBytes + 2 * idx) * 2;
					int second = ((3 * round + 1) * stateBytes + 2 * idx + 1) * 2;
					int byteOffset = idx * 2;
					// First constraint: combSq times track 0, plus delta squared times comb.
					BF128.mul(coeffs, first, combSq, 0, state[0], byteOffset);
					BF128.mul(tmp, 0, deltaSq, 0, comb, 0);
					BF128.addInPlace(coeffs, first, tmp, 0);
					// Second constraint: comb times track 1, plus delta times track 0.
					BF128.mul(coeffs, second, comb, 0, state[1], byteOffset);
					BF128.mul(tmp, 0, delta, 0, state[0], byteOffset);
					BF128.addInPlace(coeffs, second, tmp, 0);
				}
				if (round != rounds / 2 - 1)
				{
					// Except on the last pass, bitwise MixColumns and round key 2*round+2 produce
					// the next pass's input keys.
					FaestProofPrimitives.bitwiseMixColumnVerifier128(mixKeys, nextKeys, nst);
					FaestProofPrimitives.addRoundKeyVerifier128(curKeys, mixKeys, sliceLongs(roundKeys, (2 * round + 2) * stateBits * 2, stateBits * 2), nst);
				}
			}
		}

		/// <summary>
		/// BF192 form of encConstraintsVerifier128. Elements are three longs, so every offset is
		/// scaled by 3, and normKeys holds four elements in 12 longs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void encConstraintsVerifier192(long[] coeffs, long[] inKeys, long[] outKeys, long[] witnessKeys, long[] roundKeys, long[] delta, FaestParameters parameters)
		{
			int nst = parameters.getNst();
			int stateBits = 32 * nst;
			int rounds = parameters.getR();
			int stateBytes = stateBits / 8;
			long[] curKeys = new long[stateBits * 3];
			FaestProofPrimitives.addRoundKeyVerifier192(curKeys, inKeys, roundKeys, nst);
			long[] conjKeys = new long[8 * stateBytes * 3];
			long[] prodKeys = new long[8 * stateBytes * 3];
			long[] normKeys = new long[12];
			long[] keyBytes = new long[stateBytes * 3];
			long[] keyBytesSq = new long[stateBytes * 3];
			long[][] state = { new long[stateBytes * 3], new long[stateBytes * 3] };
			long[][] shifted = { new long[stateBytes * 3], new long[stateBytes * 3] };
			long[] nextKeys = new long[stateBits * 3];
			long[] invShiftKeys = new long[stateBits * 3];
			long[] invAffKeys = new long[stateBits * 3];
			long[] comb = new long[3];
			long[] combSq = new long[3];
			long[] tmp = new long[3];
			long[] deltaSq = new long[3];
			// delta squared, computed once for every pass.
			BF192.mul(deltaSq, 0, delta, 0, delta, 0);
			long[] scratch = new long[3];
			long[] mixKeys = new long[stateBits * 3];
			for (int round = 0; round < rounds / 2; round++)
			{
				FaestProofPrimitives.f256F2ConjugatesLambda_192(conjKeys, curKeys, nst);
				int witnessOffset = 3 * stateBits * round / 2 * 3;
				for (int idx = 0; idx < stateBytes; idx++)
				{
					FaestProofPrimitives.invNormToConjugatesVerifier192(normKeys, sliceLongs(witnessKeys, witnessOffset + 4 * idx * 3, 12));
					// Inverse-norm constraint slot of byte idx; with stateBytes = 16, round 0 and
					// idx 5 it is long 15.
					int offset = (3 * round * stateBytes + idx) * 3;
					FaestProofPrimitives.invNormConstraintsVerifier192(coeffs, offset, sliceLongs(conjKeys, 8 * idx * 3, 24), normKeys, deltaSq, scratch);
					for (int bit = 0; bit < 8; bit++)
					{
						int conjOffset = (idx * 8 + (bit + 4) % 8) * 3;
						int normOffset = bit % 4 * 3;
						int prodOffset = (idx * 8 + bit) * 3;
						BF192.mul(prodKeys, prodOffset, conjKeys, conjOffset, normKeys, normOffset);
					}
				}
				FaestProofPrimitives.stateToBytesVerifier192(keyBytes, sliceLongs(roundKeys, (2 * round + 1) * stateBits * 3, stateBits * 3), nst);
				for (int idx = 0; idx < stateBytes; idx++)
				{
					int offset = idx * 3;
					BF192.mul(keyBytesSq, offset, keyBytes, offset, keyBytes, offset);
				}
				for (int half = 0; half < 2; half++)
				{
					java.util.Arrays.fill(state[half], 0, stateBytes * 3, 0L);
					java.util.Arrays.fill(shifted[half], 0, stateBytes * 3, 0L);
				}
				for (int half = 0; half < 2; half++)
				{
					// Each track starts from the same prodKeys. Only the flag, and later the key
					// bytes chosen, differ.
					FaestProofPrimitives.sboxAffineVerifier192(state[half], prodKeys, delta, half == 1, nst);
					FaestProofPrimitives.shiftRowsVerifier192(shifted[half], state[half], nst);
					Array.Copy(shifted[half], 0, state[half], 0, stateBytes * 3);
					FaestProofPrimitives.mixColumnsVerifier192(shifted[half], state[half], half == 1, nst);
					Array.Copy(shifted[half], 0, state[half], 0, stateBytes * 3);
					if (half == 0)
					{
						FaestProofPrimitives.addRoundKeyBytesVerifier192(state[half], state[half], keyBytes, delta, true, nst);
					}
					else
					{
						FaestProofPrimitives.addRoundKeyBytesVerifier192(state[half], state[half], keyBytesSq, delta, false, nst);
					}
				}
				if (round == rounds / 2 - 1)
				{
					FaestProofPrimitives.addRoundKeyVerifier192(nextKeys, outKeys, sliceLongs(roundKeys, rounds * stateBits * 3, stateBits * 3), nst);
				}
				else
				{
					// Position of the next-state keys in the witness, scaled to three longs per
					// element.
					int witnessStart = (stateBits / 2 + 3 * stateBits / 2 * round) * 3;
					Array.Copy(witnessKeys, witnessStart, nextKeys, 0, stateBits * 3);
				}
				FaestProofPrimitives.inverseShiftRowsVerifier192(invShiftKeys, nextKeys, nst);
				FaestProofPrimitives.inverseAffineVerifier192(invAffKeys, invShiftKeys, delta, nst);
				for (int idx = 0; idx < stateBytes; idx++)
				{
					BF192.byteCombine(comb, 0, invAffKeys, 8 * idx * 3);
					BF192.byteCombineSq(combSq, 0, invAffKeys, 8 * idx * 3);
					int first = ((3 * round + 1) * stateBytes + 2 * idx) * 3;
					int second = ((3 * round + 1) * stateBytes + 2 * idx + 1) * 3;
					int byteOffset = idx * 3;
					// The two S-box constraints per byte, weighted by delta squared and delta as
					// in the 128-bit verifier.
					BF192.mul(coeffs, first, combSq, 0, state[0], byteOffset);
					BF192.mul(tmp, 0, deltaSq, 0, comb, 0);
					BF192.addInPlace(coeffs, first, tmp, 0);
					BF192.mul(coeffs, second, comb, 0, state[1], byteOffset);
					BF192.mul(tmp, 0, delta, 0, state[0], byteOffset);
					BF192.addInPlace(coeffs, second, tmp, 0);
				}
				if (round != rounds / 2 - 1)
				{
					FaestProofPrimitives.bitwiseMixColumnVerifier192(mixKeys, nextKeys, nst);
					FaestProofPrimitives.addRoundKeyVerifier192(curKeys, mixKeys, sliceLongs(roundKeys, (2 * round + 2) * stateBits * 3, stateBits * 3), nst);
				}
			}
		}

		/// <summary>
		/// BF256 form of encConstraintsVerifier128, with four longs per element throughout.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void encConstraintsVerifier256(long[] coeffs, long[] inKeys, long[] outKeys, long[] witnessKeys, long[] roundKeys, long[] delta, FaestParameters parameters)
		{
			int nst = parameters.getNst();
			int stateBits = 32 * nst;
			int rounds = parameters.getR();
			int stateBytes = stateBits / 8;
			long[] curKeys = new long[stateBits * 4];
			FaestProofPrimitives.addRoundKeyVerifier256(curKeys, inKeys, roundKeys, nst);
			long[] conjKeys = new long[8 * stateBytes * 4];
			long[] prodKeys = new long[8 * stateBytes * 4];
			long[] normKeys = new long[16];
			long[] keyBytes = new long[stateBytes * 4];
			long[] keyBytesSq = new long[stateBytes * 4];
			long[][] state = { new long[stateBytes * 4], new long[stateBytes * 4] };
			long[][] shifted = { new long[stateBytes * 4], new long[stateBytes * 4] };
			long[] nextKeys = new long[stateBits * 4];
			long[] invShiftKeys = new long[stateBits * 4];
			long[] invAffKeys = new long[stateBits * 4];
			long[] comb = new long[4];
			long[] combSq = new long[4];
			long[] tmp = new long[4];
			long[] deltaSq = new long[4];
			BF256.mul(deltaSq, 0, delta, 0, delta, 0);
			long[] scratch = new long[4];
			long[] mixKeys = new long[stateBits * 4];
			for (int round = 0; round < rounds / 2; round++)
			{
				FaestProofPrimitives.f256F2ConjugatesLambda_256(conjKeys, curKeys, nst);
				// Bit stride 3*stateBits*round/2, scaled by four longs per key element.
				int witnessOffset = 3 * stateBits * round / 2 * 4;
				for (int idx = 0; idx < stateBytes; idx++)
				{
					FaestProofPrimitives.invNormToConjugatesVerifier256(normKeys, sliceLongs(witnessKeys, witnessOffset + 4 * idx * 4, 16));
					int offset = (3 * round * stateBytes + idx) * 4;
					FaestProofPrimitives.invNormConstraintsVerifier256(coeffs, offset, sliceLongs(conjKeys, 8 * idx * 4, 32), normKeys, deltaSq, scratch);
					for (int bit = 0; bit < 8; bit++)
					{
						int conjOffset = (idx * 8 + (bit + 4) % 8) * 4;
						int normOffset = bit % 4 * 4;
						int prodOffset = (idx * 8 + bit) * 4;
						BF256.mul(prodKeys, prodOffset, conjKeys, conjOffset, normKeys, normOffset);
					}
				}
				FaestProofPrimitives.stateToBytesVerifier256(keyBytes, sliceLongs(roundKeys, (2 * round + 1) * stateBits * 4, stateBits * 4), nst);
				for (int idx = 0; idx < stateBytes; idx++)
				{
					int offset = idx * 4;
					BF256.mul(keyBytesSq, offset, keyBytes, offset, keyBytes, offset);
				}
				for (int half = 0; half < 2; half++)
				{
					java.util.Arrays.fill(state[half], 0, stateBytes * 4, 0L);
					java.util.Arrays.fill(shifted[half], 0, stateBytes * 4, 0L);
				}
				for (int half = 0; half < 2; half++)
				{
					// Tracks are filled one after the other, so state[0] is complete before the
					// constraint loop reads it with state[1].
					FaestProofPrimitives.sboxAffineVerifier256(state[half], prodKeys, delta, half == 1, nst);
					FaestProofPrimitives.shiftRowsVerifier256(shifted[half], state[half], nst);
					Array.Copy(shifted[half], 0, state[half], 0, stateBytes * 4);
					FaestProofPrimitives.mixColumnsVerifier256(shifted[half], state[half], half == 1, nst);
					Array.Copy(shifted[half], 0, state[half], 0, stateBytes * 4);
					if (half == 0)
					{
						FaestProofPrimitives.addRoundKeyBytesVerifier256(state[half], state[half], keyBytes, delta, true, nst);
					}
					else
					{
						FaestProofPrimitives.addRoundKeyBytesVerifier256(state[half], state[half], keyBytesSq, delta, false, nst);
					}
				}
				if (round == rounds / 2 - 1)
				{
					FaestProofPrimitives.addRoundKeyVerifier256(nextKeys, outKeys, sliceLongs(roundKeys, rounds * stateBits * 4, stateBits * 4), nst);
				}
				else
				{
					// For example, stateBits = 128 and round 2 give (64 + 384)*4 = 1792.
					int witnessStart = (stateBits / 2 + 3 * stateBits / 2 * round) * 4;
					Array.Copy(witnessKeys, witnessStart, nextKeys, 0, stateBits * 4);
				}
				FaestProofPrimitives.inverseShiftRowsVerifier256(invShiftKeys, nextKeys, nst);
				FaestProofPrimitives.inverseAffineVerifier256(invAffKeys, invShiftKeys, delta, nst);
				for (int idx = 0; idx < stateBytes; idx++)
				{
					BF256.byteCombine(comb, 0, invAffKeys, 8 * idx * 4);
					BF256.byteCombineSq(combSq, 0, invAffKeys, 8 * idx * 4);
					int first = ((3 * round + 1) * stateBytes + 2 * idx) * 4;
					int second = ((3 * round + 1) * stateBytes + 2 * idx + 1) * 4;
					int byteOffset = idx * 4;
					// First constraint: combSq times track 0 plus delta squared times comb. Second
					// constraint: comb times track 1 plus delta times track 0.
					BF256.mul(coeffs, first, combSq, 0, state[0], byteOffset);
					BF256.mul(tmp, 0, deltaSq, 0, comb, 0);
					BF256.addInPlace(coeffs, first, tmp, 0);
					BF256.mul(coeffs, second, comb, 0, state[1], byteOffset);
					BF256.mul(tmp, 0, delta, 0, state[0], byteOffset);
					BF256.addInPlace(coeffs, second, tmp, 0);
				}
				if (round != rounds / 2 - 1)
				{
					FaestProofPrimitives.bitwiseMixColumnVerifier256(mixKeys, nextKeys, nst);
					FaestProofPrimitives.addRoundKeyVerifier256(curKeys, mixKeys, sliceLongs(roundKeys, (2 * round + 2) * stateBits * 4, stateBits * 4), nst);
				}
			}
		}

		/// <summary>
		/// Private constructor. No instance of this class is created.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private FaestAESConstraints()
		{
		}

		/// <summary>
		/// Top-level prover over BF128. Slot 0 holds the product of witness bits 0 and 1. In the
		/// non-em case, slots 1 to 2*ske hold key-expansion constraints. Each block's encCount =
		/// 3*senc/2 encryption constraints go to slot 1 + 2*ske + block*encCount. The block's
		/// witness is lenc bits starting at lke + block*lenc. Every slot is two longs in each of
		/// coeffA, coeffB and coeffC.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void constraintsProver128(long[] coeffA, long[] coeffB, long[] coeffC, byte[] witness, long[] witnessTags, byte[] input, byte[] output, FaestParameters parameters)
		{
			int lambda = parameters.getLambda();
			int rounds = parameters.getR();
			int ske = parameters.getSke();
			int lke = parameters.getLke();
			int lenc = parameters.getLenc();
			int senc = parameters.getSenc();
			int keyWords = lambda / 32;
			int nst = parameters.getNst();
			int encCount = 3 * senc / 2;
			int blockBits = 32 * nst;
			// blocks is lambda over blockBits, rounded up. lambda 192 with 128-bit blocks gives 2,
			// and lambda 128 gives 1.
			int blocks = (lambda + blockBits - 1) / blockBits;
			bool em = parameters.isEm();
			// Slot 0 is the product of witness bits 0 and 1 as committed values. A is zero, B is
			// tag0·tag1, and C is tag0·bit1 + tag1·bit0.
			java.util.Arrays.fill(coeffA, 0, 2, 0L);
			BF128.mul(coeffB, 0, witnessTags, 0, witnessTags, 2);
			long[] term1 = new long[2];
			long[] term2 = new long[2];
			BF128.mulBit(term1, 0, witnessTags, 0, witness[1]);
			BF128.mulBit(term2, 0, witnessTags, 2, witness[0]);
			BF128.add(coeffC, 0, term1, 0, term2, 0);
			// Allocated zeroed. In em mode keyTags is never written, because the round keys are
			// public there.
			byte[] inBits = new byte[blockBits];
			long[] inTags = new long[blockBits * 2];
			byte[] outBits = new byte[blocks * blockBits];
			long[] outTags = new long[blocks * blockBits * 2];
			byte[] keyBits = new byte[(rounds + 1) * blockBits];
			long[] keyTags = new long[(rounds + 1) * blockBits * 2];
			// em mode: input is the key and is expanded in the clear, and the witness's first
			// blockBits bits serve as the block input.
			if (em)
			{
				// Holds rounds+1 round keys of 4*keyWords bytes each. Only the first 4*nst bytes
				// of each are unpacked, least significant bit first, so round key r starts at bit
				// r*blockBits of keyBits.
				byte[] expandedKey = new byte[(rounds + 1) * 4 * keyWords];
				FaestAES.expandKey(expandedKey, input, 0, keyWords, keyWords, rounds);
				int byteIndex = 0;
				for (int round = 0; round < rounds + 1; round++)
				{
					for (int word = 0; word < nst; word++)
					{
						for (int b = 0; b < 4; b++)
						{
							int value = expandedKey[round * 4 * keyWords + word * 4 + b];
							for (int bit = 0; bit < 8; bit++)
							{
								keyBits[8 * byteIndex + bit] = (byte)((value >> bit) & 1);
							}
							byteIndex++;
						}
					}
				}
				for (int idx = 0; idx < blockBits; idx++)
				{
					inBits[idx] = witness[idx];
					Array.Copy(witnessTags, idx * 2, inTags, idx * 2, 2);
				}
				for (int idx = 0; idx < blockBits; idx++)
				{
					// Output bit idx is witness bit idx XOR bit idx%8 of output byte idx/8. The
					// tags are copied unchanged, while the verifier instead adds delta times the
					// public bit to the key.
					outBits[idx] = (byte)((witness[idx] ^ (output[idx / 8] >> (idx % 8))) & 1);
					Array.Copy(witnessTags, idx * 2, outTags, idx * 2, 2);
				}
			}
			else
			{
				// Non-em: input and output are public bits unpacked least significant bit first,
				// with tags from constantToVoleProver128.
				for (int idx = 0; idx < blockBits; idx++)
				{
					inBits[idx] = (byte)((input[idx / 8] >> (idx % 8)) & 1);
				}
				FaestProofPrimitives.constantToVoleProver128(inTags, blockBits);
				for (int idx = 0; idx < blocks * blockBits; idx++)
				{
					outBits[idx] = (byte)((output[idx / 8] >> (idx % 8)) & 1);
				}
				FaestProofPrimitives.constantToVoleProver128(outTags, blockBits);
				// 2*ske key-expansion constraints come back in expA and expB. They fill B and C of
				// slots 1 to 2*ske, with A cleared.
				long[] expA = new long[2 * ske * 2];
				long[] expB = new long[2 * ske * 2];
				// keyBits and keyTags are passed here to be filled, since in this branch they feed
				// every encConstraintsProver128 call below.
				FaestKeyExpansion.expkeyConstraintsProver128(expA, expB, keyBits, keyTags, witness, witnessTags, parameters);
				for (int idx = 0; idx < 2 * ske; idx++)
				{
					int offset = (1 + idx) * 2;
					java.util.Arrays.fill(coeffA, offset, offset + 2, 0L);
					Array.Copy(expA, idx * 2, coeffB, offset, 2);
					Array.Copy(expB, idx * 2, coeffC, offset, 2);
				}
			}
			byte[] encWitness = new byte[lenc];
			long[] encWitnessTags = new long[lenc * 2];
			long[] encA = new long[encCount * 2];
			long[] encB = new long[encCount * 2];
			long[] encC = new long[encCount * 2];
			int outOffset = 0;
			for (int block = 0; block < blocks; block++)
			{
				// Copies this block's witness bits and their tags to index 0 of the block buffers.
				// For example, block 1 reads from lke + lenc.
				for (int idx = 0; idx < lenc; idx++)
				{
					encWitness[idx] = witness[lke + block * lenc + idx];
					Array.Copy(witnessTags, (lke + block * lenc + idx) * 2, encWitnessTags, idx * 2, 2);
				}
				// The per-block coefficient buffers are reused, so they are cleared before each
				// block.
				java.util.Arrays.fill(encA, 0L);
				java.util.Arrays.fill(encB, 0L);
				java.util.Arrays.fill(encC, 0L);
				// Block 1 works on the input with bit 0 flipped and the constant one added to that
				// bit's tag element. It also takes the second blockBits bits of the output. The
				// flip stays in inBits after this block.
				if (block == 1)
				{
					inBits[0] = (byte)((inBits[0] ^ 1) & 1);
					long[] oneElement = new long[2];
					BF128.one(oneElement, 0);
					BF128.addInPlace(inTags, 0, oneElement, 0);
					outOffset = blockBits;
				}
				encConstraintsProver128(encA, encB, encC, inBits, inTags, sliceBits(outBits, outOffset, blockBits), sliceLongs(outTags, outOffset * 2, blockBits * 2), encWitness, encWitnessTags, keyBits, keyTags, parameters);
				for (int idx = 0; idx < encCount; idx++)
				{
					// With 2*ske = 8 and encCount = 240, block 1's first constraint lands in slot
					// 249, long 498.
					int target = (1 + 2 * ske + block * encCount + idx) * 2;
					int source = idx * 2;
					Array.Copy(encA, source, coeffA, target, 2);
					Array.Copy(encB, source, coeffB, target, 2);
					Array.Copy(encC, source, coeffC, target, 2);
				}
			}
		}

		/// <summary>
		/// Verifier form of constraintsProver128. It writes one element per slot into coeffs using
		/// the same slot layout, built from witness keys and delta instead of bits and tags.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void constraintsVerifier128(long[] coeffs, long[] witnessKeys, byte[] input, byte[] output, long[] delta, FaestParameters parameters)
		{
			int lambda = parameters.getLambda();
			int rounds = parameters.getR();
			int lke = parameters.getLke();
			int lenc = parameters.getLenc();
			int senc = parameters.getSenc();
			int ske = parameters.getSke();
			int keyWords = lambda / 32;
			int nst = parameters.getNst();
			int encCount = 3 * senc / 2;
			int keyCount = 2 * ske;
			int blockBits = 32 * nst;
			int blocks = (lambda + blockBits - 1) / blockBits;
			bool em = parameters.isEm();
			long[] keyProduct = new long[2];
			// Slot 0 is delta times key0·key1.
			BF128.mul(keyProduct, 0, witnessKeys, 0, witnessKeys, 2);
			BF128.mul(coeffs, 0, delta, 0, keyProduct, 0);
			long[] roundKeyKeys = new long[(rounds + 1) * blockBits * 2];
			long[] inKeys = new long[blockBits * 2];
			long[] outKeys = new long[blocks * blockBits * 2];
			// em mode: each public key bit b gets the key b·delta, in the same bit order the
			// prover uses for keyBits.
			if (em)
			{
				byte[] expandedKey = new byte[(rounds + 1) * 4 * keyWords];
				FaestAES.expandKey(expandedKey, input, 0, keyWords, keyWords, rounds);
				int byteIndex = 0;
				for (int round = 0; round < rounds + 1; round++)
				{
					for (int word = 0; word < nst; word++)
					{
						for (int b = 0; b < 4; b++)
						{
							int value = expandedKey[round * 4 * keyWords + word * 4 + b];
							for (int bit = 0; bit < 8; bit++)
							{
								BF128.mulBit(roundKeyKeys, (8 * byteIndex + bit) * 2, delta, 0, (value >> bit) & 1);
							}
							byteIndex++;
						}
					}
				}
				for (int idx = 0; idx < blockBits; idx++)
				{
					Array.Copy(witnessKeys, idx * 2, inKeys, idx * 2, 2);
					// The output key is the witness key plus delta times the public output bit.
					int outBit = (output[idx / 8] >> (idx % 8)) & 1;
					long[] shift = new long[2];
					BF128.mulBit(shift, 0, delta, 0, outBit);
					BF128.add(outKeys, idx * 2, witnessKeys, idx * 2, shift, 0);
				}
			}
			else
			{
				// Non-em: public input and output become keys through constantToVoleVerifier128,
				// and key expansion supplies roundKeyKeys.
				FaestProofPrimitives.constantToVoleVerifier128(inKeys, input, delta, blockBits);
				FaestProofPrimitives.constantToVoleVerifier128(outKeys, output, delta, blocks * blockBits);
				long[] expKeys = new long[2 * ske * 2];
				FaestKeyExpansion.expkeyConstraintsVerifier128(expKeys, roundKeyKeys, witnessKeys, delta, parameters);
				for (int idx = 0; idx < keyCount; idx++)
				{
					// Each key-expansion value is multiplied by delta into slots 1 to keyCount.
					BF128.mul(coeffs, (1 + idx) * 2, delta, 0, expKeys, idx * 2);
				}
			}
			long[] encWitnessKeys = new long[lenc * 2];
			long[] encCoeffs = new long[encCount * 2];
			int outOffset = 0;
			for (int block = 0; block < blocks; block++)
			{
				for (int idx = 0; idx < lenc; idx++)
				{
					Array.Copy(witnessKeys, (lke + block * lenc + idx) * 2, encWitnessKeys, idx * 2, 2);
				}
				java.util.Arrays.fill(encCoeffs, 0L);
				if (block == 1)
				{
					// Adding delta to the key of input bit 0 is the key-side form of flipping that
					// bit for block 1. The change persists in inKeys.
					BF128.addInPlace(inKeys, 0, delta, 0);
					outOffset = blockBits;
				}
				encConstraintsVerifier128(encCoeffs, inKeys, sliceLongs(outKeys, outOffset * 2, blockBits * 2), encWitnessKeys, roundKeyKeys, delta, parameters);
				for (int idx = 0; idx < encCount; idx++)
				{
					// Same target layout as the prover: after slot 0 and keyCount key-expansion
					// slots, encCount slots per block.
					int target = (1 + keyCount + block * encCount + idx) * 2;
					int source = idx * 2;
					Array.Copy(encCoeffs, source, coeffs, target, 2);
				}
			}
		}

		/// <summary>
		/// BF192 form of constraintsProver128, with three longs per slot. The slot layout and
		/// witness offsets are the same.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void constraintsProver192(long[] coeffA, long[] coeffB, long[] coeffC, byte[] witness, long[] witnessTags, byte[] input, byte[] output, FaestParameters parameters)
		{
			int lambda = parameters.getLambda();
			int rounds = parameters.getR();
			int ske = parameters.getSke();
			int lke = parameters.getLke();
			int lenc = parameters.getLenc();
			int senc = parameters.getSenc();
			int keyWords = lambda / 32;
			int nst = parameters.getNst();
			int encCount = 3 * senc / 2;
			int blockBits = 32 * nst;
			int blocks = (lambda + blockBits - 1) / blockBits;
			bool em = parameters.isEm();
			// Slot 0: A cleared, B the product of the first two witness tags, and C the two
			// value-tag cross terms.
			java.util.Arrays.fill(coeffA, 0, 3, 0L);
			BF192.mul(coeffB, 0, witnessTags, 0, witnessTags, 3);
			long[] term1 = new long[3];
			long[] term2 = new long[3];
			BF192.mulBit(term1, 0, witnessTags, 0, witness[1]);
			BF192.mulBit(term2, 0, witnessTags, 3, witness[0]);
			BF192.add(coeffC, 0, term1, 0, term2, 0);
			byte[] inBits = new byte[blockBits];
			long[] inTags = new long[blockBits * 3];
			byte[] outBits = new byte[blocks * blockBits];
			long[] outTags = new long[blocks * blockBits * 3];
			byte[] keyBits = new byte[(rounds + 1) * blockBits];
			long[] keyTags = new long[(rounds + 1) * blockBits * 3];
			if (em)
			{
				byte[] expandedKey = new byte[(rounds + 1) * 4 * keyWords];
				// em mode: the key is expanded in the clear and unpacked into keyBits, round key r
				// at bit r*blockBits.
				FaestAES.expandKey(expandedKey, input, 0, keyWords, keyWords, rounds);
				int byteIndex = 0;
				for (int round = 0; round < rounds + 1; round++)
				{
					for (int word = 0; word < nst; word++)
					{
						for (int b = 0; b < 4; b++)
						{
							int value = expandedKey[round * 4 * keyWords + word * 4 + b];
							for (int bit = 0; bit < 8; bit++)
							{
								keyBits[8 * byteIndex + bit] = (byte)((value >> bit) & 1);
							}
							byteIndex++;
						}
					}
				}
				for (int idx = 0; idx < blockBits; idx++)
				{
					inBits[idx] = witness[idx];
					Array.Copy(witnessTags, idx * 3, inTags, idx * 3, 3);
				}
				for (int idx = 0; idx < blockBits; idx++)
				{
					// The output bit is the witness bit XOR the public output bit, and the tag is
					// copied as is.
					outBits[idx] = (byte)((witness[idx] ^ (output[idx / 8] >> (idx % 8))) & 1);
					Array.Copy(witnessTags, idx * 3, outTags, idx * 3, 3);
				}
			}
			else
			{
				for (int idx = 0; idx < blockBits; idx++)
				{
					inBits[idx] = (byte)((input[idx / 8] >> (idx % 8)) & 1);
				}
				FaestProofPrimitives.constantToVoleProver192(inTags, blockBits);
				for (int idx = 0; idx < blocks * blockBits; idx++)
				{
					outBits[idx] = (byte)((output[idx / 8] >> (idx % 8)) & 1);
				}
				FaestProofPrimitives.constantToVoleProver192(outTags, blockBits);
				long[] expA = new long[2 * ske * 3];
				long[] expB = new long[2 * ske * 3];
				// Fills keyBits and keyTags and returns the 2*ske key-expansion terms for slots 1
				// to 2*ske.
				FaestKeyExpansion.expkeyConstraintsProver192(expA, expB, keyBits, keyTags, witness, witnessTags, parameters);
				for (int idx = 0; idx < 2 * ske; idx++)
				{
					int offset = (1 + idx) * 3;
					java.util.Arrays.fill(coeffA, offset, offset + 3, 0L);
					Array.Copy(expA, idx * 3, coeffB, offset, 3);
					Array.Copy(expB, idx * 3, coeffC, offset, 3);
				}
			}
			byte[] encWitness = new byte[lenc];
			long[] encWitnessTags = new long[lenc * 3];
			long[] encA = new long[encCount * 3];
			long[] encB = new long[encCount * 3];
			long[] encC = new long[encCount * 3];
			int outOffset = 0;
			for (int block = 0; block < blocks; block++)
			{
				for (int idx = 0; idx < lenc; idx++)
				{
					encWitness[idx] = witness[lke + block * lenc + idx];
					Array.Copy(witnessTags, (lke + block * lenc + idx) * 3, encWitnessTags, idx * 3, 3);
				}
				java.util.Arrays.fill(encA, 0L);
				java.util.Arrays.fill(encB, 0L);
				java.util.Arrays.fill(encC, 0L);
				// Block 1 flips input bit 0 and moves to the second blockBits output bits.
				if (block == 1)
				{
					inBits[0] = (byte)((inBits[0] ^ 1) & 1);
					outOffset = blockBits;
				}
				encConstraintsProver192(encA, encB, encC, inBits, inTags, sliceBits(outBits, outOffset, blockBits), sliceLongs(outTags, outOffset * 3, blockBits * 3), encWitness, encWitnessTags, keyBits, keyTags, parameters);
				for (int idx = 0; idx < encCount; idx++)
				{
					// Destination slot of encryption constraint idx for this block, three longs
					// each.
					int target = (1 + 2 * ske + block * encCount + idx) * 3;
					int source = idx * 3;
					Array.Copy(encA, source, coeffA, target, 3);
					Array.Copy(encB, source, coeffB, target, 3);
					Array.Copy(encC, source, coeffC, target, 3);
				}
			}
		}

		/// <summary>
		/// BF192 form of constraintsVerifier128.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void constraintsVerifier192(long[] coeffs, long[] witnessKeys, byte[] input, byte[] output, long[] delta, FaestParameters parameters)
		{
			int lambda = parameters.getLambda();
			int rounds = parameters.getR();
			int lke = parameters.getLke();
			int lenc = parameters.getLenc();
			int senc = parameters.getSenc();
			int ske = parameters.getSke();
			int keyWords = lambda / 32;
			int nst = parameters.getNst();
			int encCount = 3 * senc / 2;
			int keyCount = 2 * ske;
			int blockBits = 32 * nst;
			int blocks = (lambda + blockBits - 1) / blockBits;
			bool em = parameters.isEm();
			long[] keyProduct = new long[3];
			// Slot 0 is delta times the product of the first two witness keys.
			BF192.mul(keyProduct, 0, witnessKeys, 0, witnessKeys, 3);
			BF192.mul(coeffs, 0, delta, 0, keyProduct, 0);
			long[] roundKeyKeys = new long[(rounds + 1) * blockBits * 3];
			long[] inKeys = new long[blockBits * 3];
			long[] outKeys = new long[blocks * blockBits * 3];
			if (em)
			{
				byte[] expandedKey = new byte[(rounds + 1) * 4 * keyWords];
				FaestAES.expandKey(expandedKey, input, 0, keyWords, keyWords, rounds);
				int byteIndex = 0;
				for (int round = 0; round < rounds + 1; round++)
				{
					for (int word = 0; word < nst; word++)
					{
						for (int b = 0; b < 4; b++)
						{
							int value = expandedKey[round * 4 * keyWords + word * 4 + b];
							for (int bit = 0; bit < 8; bit++)
							{
								BF192.mulBit(roundKeyKeys, (8 * byteIndex + bit) * 3, delta, 0, (value >> bit) & 1);
							}
							byteIndex++;
						}
					}
				}
				for (int idx = 0; idx < blockBits; idx++)
				{
					Array.Copy(witnessKeys, idx * 3, inKeys, idx * 3, 3);
					int outBit = (output[idx / 8] >> (idx % 8)) & 1;
					long[] shift = new long[3];
					BF192.mulBit(shift, 0, delta, 0, outBit);
					// The output key is the witness key shifted by delta times the public output
					// bit.
					BF192.add(outKeys, idx * 3, witnessKeys, idx * 3, shift, 0);
				}
			}
			else
			{
				FaestProofPrimitives.constantToVoleVerifier192(inKeys, input, delta, blockBits);
				FaestProofPrimitives.constantToVoleVerifier192(outKeys, output, delta, blocks * blockBits);
				long[] expKeys = new long[2 * ske * 3];
				FaestKeyExpansion.expkeyConstraintsVerifier192(expKeys, roundKeyKeys, witnessKeys, delta, parameters);
				for (int idx = 0; idx < keyCount; idx++)
				{
					BF192.mul(coeffs, (1 + idx) * 3, delta, 0, expKeys, idx * 3);
				}
			}
			long[] encWitnessKeys = new long[lenc * 3];
			long[] encCoeffs = new long[encCount * 3];
			int outOffset = 0;
			for (int block = 0; block < blocks; block++)
			{
				for (int idx = 0; idx < lenc; idx++)
				{
					Array.Copy(witnessKeys, (lke + block * lenc + idx) * 3, encWitnessKeys, idx * 3, 3);
				}
				java.util.Arrays.fill(encCoeffs, 0L);
				if (block == 1)
				{
					// Key-side flip of input bit 0 for block 1.
					BF192.addInPlace(inKeys, 0, delta, 0);
					outOffset = blockBits;
				}
				encConstraintsVerifier192(encCoeffs, inKeys, sliceLongs(outKeys, outOffset * 3, blockBits * 3), encWitnessKeys, roundKeyKeys, delta, parameters);
				for (int idx = 0; idx < encCount; idx++)
				{
					int target = (1 + keyCount + block * encCount + idx) * 3;
					int source = idx * 3;
					Array.Copy(encCoeffs, source, coeffs, target, 3);
				}
			}
		}

		/// <summary>
		/// BF256 form of constraintsProver128, with four longs per slot.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void constraintsProver256(long[] coeffA, long[] coeffB, long[] coeffC, byte[] witness, long[] witnessTags, byte[] input, byte[] output, FaestParameters parameters)
		{
			int lambda = parameters.getLambda();
			int rounds = parameters.getR();
			int ske = parameters.getSke();
			int lke = parameters.getLke();
			int lenc = parameters.getLenc();
			int senc = parameters.getSenc();
			int keyWords = lambda / 32;
			int nst = parameters.getNst();
			int encCount = 3 * senc / 2;
			int blockBits = 32 * nst;
			int blocks = (lambda + blockBits - 1) / blockBits;
			bool em = parameters.isEm();
			// Slot 0 comes from witness bits 0 and 1 and their tags.
			java.util.Arrays.fill(coeffA, 0, 4, 0L);
			BF256.mul(coeffB, 0, witnessTags, 0, witnessTags, 4);
			long[] term1 = new long[4];
			long[] term2 = new long[4];
			BF256.mulBit(term1, 0, witnessTags, 0, witness[1]);
			BF256.mulBit(term2, 0, witnessTags, 4, witness[0]);
			BF256.add(coeffC, 0, term1, 0, term2, 0);
			byte[] inBits = new byte[blockBits];
			long[] inTags = new long[blockBits * 4];
			byte[] outBits = new byte[blocks * blockBits];
			long[] outTags = new long[blocks * blockBits * 4];
			byte[] keyBits = new byte[(rounds + 1) * blockBits];
			long[] keyTags = new long[(rounds + 1) * blockBits * 4];
			if (em)
			{
				byte[] expandedKey = new byte[(rounds + 1) * 4 * keyWords];
				FaestAES.expandKey(expandedKey, input, 0, keyWords, keyWords, rounds);
				int byteIndex = 0;
				for (int round = 0; round < rounds + 1; round++)
				{
					for (int word = 0; word < nst; word++)
					{
						for (int b = 0; b < 4; b++)
						{
							int value = expandedKey[round * 4 * keyWords + word * 4 + b];
							for (int bit = 0; bit < 8; bit++)
							{
								keyBits[8 * byteIndex + bit] = (byte)((value >> bit) & 1);
							}
							byteIndex++;
						}
					}
				}
				for (int idx = 0; idx < blockBits; idx++)
				{
					inBits[idx] = witness[idx];
					Array.Copy(witnessTags, idx * 4, inTags, idx * 4, 4);
				}
				for (int idx = 0; idx < blockBits; idx++)
				{
					// Block output is the witness bit XOR the public output bit, with unchanged
					// tag.
					outBits[idx] = (byte)((witness[idx] ^ (output[idx / 8] >> (idx % 8))) & 1);
					Array.Copy(witnessTags, idx * 4, outTags, idx * 4, 4);
				}
			}
			else
			{
				for (int idx = 0; idx < blockBits; idx++)
				{
					inBits[idx] = (byte)((input[idx / 8] >> (idx % 8)) & 1);
				}
				FaestProofPrimitives.constantToVoleProver256(inTags, blockBits);
				for (int idx = 0; idx < blocks * blockBits; idx++)
				{
					outBits[idx] = (byte)((output[idx / 8] >> (idx % 8)) & 1);
				}
				FaestProofPrimitives.constantToVoleProver256(outTags, blockBits);
				long[] expA = new long[2 * ske * 4];
				long[] expB = new long[2 * ske * 4];
				FaestKeyExpansion.expkeyConstraintsProver256(expA, expB, keyBits, keyTags, witness, witnessTags, parameters);
				// Key-expansion constraints fill slots 1 to 2*ske, with A zero.
				for (int idx = 0; idx < 2 * ske; idx++)
				{
					int offset = (1 + idx) * 4;
					java.util.Arrays.fill(coeffA, offset, offset + 4, 0L);
					Array.Copy(expA, idx * 4, coeffB, offset, 4);
					Array.Copy(expB, idx * 4, coeffC, offset, 4);
				}
			}
			byte[] encWitness = new byte[lenc];
			long[] encWitnessTags = new long[lenc * 4];
			long[] encA = new long[encCount * 4];
			long[] encB = new long[encCount * 4];
			long[] encC = new long[encCount * 4];
			int outOffset = 0;
			for (int block = 0; block < blocks; block++)
			{
				for (int idx = 0; idx < lenc; idx++)
				{
					encWitness[idx] = witness[lke + block * lenc + idx];
					Array.Copy(witnessTags, (lke + block * lenc + idx) * 4, encWitnessTags, idx * 4, 4);
				}
				java.util.Arrays.fill(encA, 0L);
				java.util.Arrays.fill(encB, 0L);
				java.util.Arrays.fill(encC, 0L);
				// Block 1: input bit 0 flipped, second output block.
				if (block == 1)
				{
					inBits[0] = (byte)((inBits[0] ^ 1) & 1);
					outOffset = blockBits;
				}
				encConstraintsProver256(encA, encB, encC, inBits, inTags, sliceBits(outBits, outOffset, blockBits), sliceLongs(outTags, outOffset * 4, blockBits * 4), encWitness, encWitnessTags, keyBits, keyTags, parameters);
				for (int idx = 0; idx < encCount; idx++)
				{
					// For example, 2*ske = 8 with block 0 and idx 3 gives slot 12, long 48.
					int target = (1 + 2 * ske + block * encCount + idx) * 4;
					int source = idx * 4;
					Array.Copy(encA, source, coeffA, target, 4);
					Array.Copy(encB, source, coeffB, target, 4);
					Array.Copy(encC, source, coeffC, target, 4);
				}
			}
		}

		/// <summary>
		/// BF256 form of constraintsVerifier128.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void constraintsVerifier256(long[] coeffs, long[] witnessKeys, byte[] input, byte[] output, long[] delta, FaestParameters parameters)
		{
			int lambda = parameters.getLambda();
			int rounds = parameters.getR();
			int lke = parameters.getLke();
			int lenc = parameters.getLenc();
			int senc = parameters.getSenc();
			int ske = parameters.getSke();
			int keyWords = lambda / 32;
			int nst = parameters.getNst();
			int encCount = 3 * senc / 2;
			int keyCount = 2 * ske;
			int blockBits = 32 * nst;
			int blocks = (lambda + blockBits - 1) / blockBits;
			bool em = parameters.isEm();
			long[] keyProduct = new long[4];
			BF256.mul(keyProduct, 0, witnessKeys, 0, witnessKeys, 4);
			BF256.mul(coeffs, 0, delta, 0, keyProduct, 0);
			long[] roundKeyKeys = new long[(rounds + 1) * blockBits * 4];
			long[] inKeys = new long[blockBits * 4];
			long[] outKeys = new long[blocks * blockBits * 4];
			if (em)
			{
				byte[] expandedKey = new byte[(rounds + 1) * 4 * keyWords];
				FaestAES.expandKey(expandedKey, input, 0, keyWords, keyWords, rounds);
				int byteIndex = 0;
				for (int round = 0; round < rounds + 1; round++)
				{
					for (int word = 0; word < nst; word++)
					{
						for (int b = 0; b < 4; b++)
						{
							int value = expandedKey[round * 4 * keyWords + word * 4 + b];
							for (int bit = 0; bit < 8; bit++)
							{
								// Each public round-key bit becomes delta or zero.
								BF256.mulBit(roundKeyKeys, (8 * byteIndex + bit) * 4, delta, 0, (value >> bit) & 1);
							}
							byteIndex++;
						}
					}
				}
				for (int idx = 0; idx < blockBits; idx++)
				{
					Array.Copy(witnessKeys, idx * 4, inKeys, idx * 4, 4);
					int outBit = (output[idx / 8] >> (idx % 8)) & 1;
					long[] shift = new long[4];
					BF256.mulBit(shift, 0, delta, 0, outBit);
					BF256.add(outKeys, idx * 4, witnessKeys, idx * 4, shift, 0);
				}
			}
			else
			{
				FaestProofPrimitives.constantToVoleVerifier256(inKeys, input, delta, blockBits);
				FaestProofPrimitives.constantToVoleVerifier256(outKeys, output, delta, blocks * blockBits);
				long[] expKeys = new long[2 * ske * 4];
				FaestKeyExpansion.expkeyConstraintsVerifier256(expKeys, roundKeyKeys, witnessKeys, delta, parameters);
				for (int idx = 0; idx < keyCount; idx++)
				{
					// Key-expansion values are scaled by delta into slots 1 to keyCount.
					BF256.mul(coeffs, (1 + idx) * 4, delta, 0, expKeys, idx * 4);
				}
			}
			long[] encWitnessKeys = new long[lenc * 4];
			long[] encCoeffs = new long[encCount * 4];
			int outOffset = 0;
			for (int block = 0; block < blocks; block++)
			{
				for (int idx = 0; idx < lenc; idx++)
				{
					Array.Copy(witnessKeys, (lke + block * lenc + idx) * 4, encWitnessKeys, idx * 4, 4);
				}
				java.util.Arrays.fill(encCoeffs, 0L);
				if (block == 1)
				{
					// Adds delta to the first input key before block 1, matching the prover's bit
					// flip.
					BF256.addInPlace(inKeys, 0, delta, 0);
					outOffset = blockBits;
				}
				encConstraintsVerifier256(encCoeffs, inKeys, sliceLongs(outKeys, outOffset * 4, blockBits * 4), encWitnessKeys, roundKeyKeys, delta, parameters);
				for (int idx = 0; idx < encCount; idx++)
				{
					int target = (1 + keyCount + block * encCount + idx) * 4;
					int source = idx * 4;
					Array.Copy(encCoeffs, source, coeffs, target, 4);
				}
			}
		}
	}
}
