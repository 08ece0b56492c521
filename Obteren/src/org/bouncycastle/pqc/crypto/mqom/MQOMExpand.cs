/*
 * Deterministically expands an equation seed into m blocks, each a lower-triangular n by n matrix
 * and a length-n vector of extension-field elements. Each block gets its own seed from a tag-1 XOF
 * over the equation seed and the block index, and a PRG stream from that seed is sliced into
 * matrix rows and then the vector.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using org.bouncycastle.crypto.digests;

namespace org.bouncycastle.pqc.crypto.mqom
{
	internal sealed class MQOMExpand : global::java.lang.Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private MQOMParameters @params;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private MQOMSymmetric sym;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int n;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int m;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int extBytesPerElt;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private byte[] scratchStream;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private byte[] scratchSeedEq;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private byte[] scratchPrgSalt;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private byte[] scratchI16;

		/// <summary>
		/// mats must hold m * n * n elements and vecs m * n elements; block i goes to offset i * n
		/// * rowLen in mats and i * rowLen in vecs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void expand(byte[] seedEq, byte[] mats, byte[] vecs)
		{
			int streamLen = scratchStream.Length;
			byte[] stream = scratchStream;
			byte[] si = scratchSeedEq;
			byte[] prgSalt = scratchPrgSalt;
			byte[] i16 = scratchI16;
			int rowLen = n * extBytesPerElt;
			for (int i = 0; i < m; i++)
			{
				// Block index as two little-endian bytes; only its low 16 bits reach the hash.
				i16[0] = unchecked((byte)(sbyte)(i & unchecked((int)(0xff))));
				i16[1] = unchecked((byte)(sbyte)((i >> 8) & unchecked((int)(0xff))));
				SHAKEDigest xof = sym.newXof();
				sym.xofUpdateTag(xof, 1);
				xof.update(seedEq, 0, 2 * @params.getSeedSize());
				xof.update(i16, 0, 2);
				sym.xofSqueeze(xof, si, 0, @params.getSeedSize());
				// One stream per block holds exactly the triangle followed by the vector.
				sym.prg(prgSalt, 0, si, 0, streamLen, stream, 0);
				int streamPos = 0;
				int matOffsetBase = i * n * rowLen;
				for (int j = 0; j < n; j++)
				{
					// Row j takes j + 1 elements. With n = 3 and one-byte elements the rows take
					// 1, 2 and 3 bytes, the vector 3 more, which is 9 bytes in all.
					int rowLenActual = (j + 1) * extBytesPerElt;
					int matOffset = matOffsetBase + j * rowLen;
					Array.Copy(stream, streamPos, mats, matOffset, rowLenActual);
					// Zeroes the upper part of each row, because mats may hold data from an
					// earlier use.
					for (int k = rowLenActual; k < rowLen; k++)
					{
						mats[matOffset + k] = 0;
					}
					streamPos += rowLenActual;
				}
				int vecsOffsetBase = i * rowLen;
				Array.Copy(stream, streamPos, vecs, vecsOffsetBase, rowLen);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal MQOMExpand(MQOMSymmetric sym)
		{
			this.@params = sym.getParameters();
			this.sym = sym;
			this.n = @params.getMqN();
			// Block count, computed the same way as in MQOMEngine.keyGen so both agree on the
			// buffer sizes.
			this.m = (@params.getMu() == -1) ? (-@params.getMqM()) : (@params.getMqM() / @params.getMu());
			this.extBytesPerElt = @params.getExtFieldLog2() / 8;
			// n vector elements plus n(n+1)/2 triangle elements, in bytes.
			int streamLen = (n + n * (n + 1) / 2) * extBytesPerElt;
			this.scratchStream = new byte[streamLen];
			this.scratchSeedEq = new byte[@params.getSeedSize()];
			this.scratchPrgSalt = new byte[@params.getSaltSize()];
			this.scratchI16 = new byte[2];
		}
	}
}
