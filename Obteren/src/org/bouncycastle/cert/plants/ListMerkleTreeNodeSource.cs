/*
 * Computes Merkle tree hashes over a list of entry hashes and caches the internal nodes level by
 * level as they are first needed. getFullSubtreeHash checks the interval and then calls mth. mth
 * splits the interval until each piece is a full subtree, which node resolves recursively from the
 * entry hashes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using global::org.bouncycastle.util;

namespace org.bouncycastle.cert.plants
{
	// Referenced classes of package org.bouncycastle.cert.plants:
	//            MerkleTreePrimitives, MerkleTreeHash, MerkleTreeNodeSource

	public class ListMerkleTreeNodeSource : global::java.lang.Object, MerkleTreeNodeSource
	{

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private global::java.util.List entryHashes;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private MerkleTreeHash hash;

		/// <summary>
		/// One lazily allocated cache per level. Slot 0 is unused because level 0 reads entryHashes
		/// directly.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private byte[][][] levels;

		/// <summary>
		/// Synchronized, so concurrent callers share one cache. The width is recomputed from the
		/// current list size, and a shorter cache is grown with its earlier nodes copied over.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private byte[] node(int level, long idx)
		{
			if (level == 0)
			{
				return (byte[])entryHashes.get((int)idx);
			}

			byte[][] cache = levels[level];
			int width = (int)((uint)entryHashes.size() >> level);

			if (cache == null || cache.Length < width)
			{
				byte[][] grown = new byte[width][];
				if (cache != null)
				{
					global::IKVM.Runtime.ByteCodeHelper.arraycopy(cache, 0, grown, 0, cache.Length);
				}
				levels[level] = cache = grown;
			}

			byte[] nodeHash = cache[(int)idx];

			if (nodeHash == null)
			{
				nodeHash = hash.hashNode(node(level - 1, 2L * idx), node(level - 1, 2L * idx + 1L));
				cache[(int)idx] = nodeHash;
			}

			return nodeHash;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void checkCovered(long l1, long l2)
		{
			// Accepts 0 <= l1 <= l2 <= size.
			if (l1 < 0L || l2 < l1 || l2 > entryHashes.size())
			{
				global::System.String message = new global::java.lang.StringBuilder().append("Interval [").append(l1).append(", ").append(l2).append(") is invalid or not covered by ").append(entryHashes.size()).append(" entry hashes").toString();

				throw new global::java.lang.IllegalArgumentException(message);
			}
		}

		/// <summary>
		/// A full subtree maps to a cached node. For [8, 12) the width is 4, so the level is 2 and
		/// the index is 8 &gt;&gt; 2 = 2. Otherwise it splits at the largest power of two below the
		/// width: width 6 gives highestOneBit(5) = 4.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte[] mth(long l1, long l2)
		{
			long width = l2 - l1;

			if (MerkleTreePrimitives.isFullSubtree(l1, l2))
			{
				return node(global::java.lang.Long.numberOfTrailingZeros(width), (long)((ulong)l1 >> global::java.lang.Long.numberOfTrailingZeros(width)));
			}

			long split = global::java.lang.Long.highestOneBit(width - 1L);

			return hash.hashNode(mth(l1, l1 + split), mth(l1 + split, l2));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ListMerkleTreeNodeSource(global::java.util.List l, MerkleTreeHash mth)
		{
			levels = new byte[64][][];
			if (null == l)
			{
				global::System.String message = "entryHashes must not be null";

				throw new global::java.lang.IllegalArgumentException(message);
			}

			if (mth == null)
			{
				global::System.String message = "hash must not be null";

				throw new global::java.lang.IllegalArgumentException(message);
			}

			entryHashes = l;
			hash = mth;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual long size()
		{
			return entryHashes.size();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getFullSubtreeHash(long l1, long l2)
		{
			checkCovered(l1, l2);

			// An empty interval hashes the empty byte string instead of reading any node.
			if (l1 == l2)
			{
				return hash.hashRaw(new byte[0]);
			}
			// The result is cloned so that callers cannot change the cached node.
			return Arrays.clone(mth(l1, l2));
		}
	}
}
