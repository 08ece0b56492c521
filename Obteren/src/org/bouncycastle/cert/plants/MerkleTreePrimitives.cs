/*
 * Builds and checks Merkle tree hashes and proofs over leaf ranges written as half-open intervals
 * [start, end). computeMerkleTreeHash and the private mth work by recursion. They split a range at
 * the largest power of two below its size, take the hash of each aligned power-of-two range
 * straight from a MerkleTreeNodeSource, and combine the other parts with MerkleTreeHash.hashNode.
 * The proof generators path and subtreeSubProof call mth and append sibling hashes deepest first.
 * The evaluators read those lists from the bottom up while shifting node indices right, so
 * generators and verifiers must agree on that order. The overloads that take a List wrap the
 * leaves in a ListMerkleTreeNodeSource and then call the node-source versions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using org.bouncycastle.crypto;
using org.bouncycastle.crypto.generators;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.crypto.signers;
using org.bouncycastle.util.io.pem;
using org.bouncycastle.util;
using sun.misc;
using java.lang;
using java.util;

namespace org.bouncycastle.cert.plants
{
    [SourceFile(null)]
    public class MerkleTreePrimitives
    {
        /// <summary>
        /// Checks that subtreeHash is the hash of leaves [start, end) in a tree of treeSize leaves
        /// whose root is rootHash, by reading proof in the order generateSubtreeConsistencyProof
        /// writes it. A bad interval, an end past treeSize, a proof of the wrong length or a hash
        /// mismatch all give false instead of an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(JJJ[B[BLjava/util/List<[B>;Lorg/bouncycastle/cert/plants/MerkleTreeHash;)Z")]
        public static bool verifySubtreeConsistencyProof(long start, long end, long treeSize, byte[] subtreeHash, byte[] rootHash, List proof, MerkleTreeHash hash)
        {
            if (!isValidSubtree(start, end) || end > treeSize)
            {
                return false;
            }
            // An empty subtree needs no proof, and it matches only hashRaw of zero bytes.
            if (start == end)
            {
                return proof.isEmpty() && org.bouncycastle.util.Arrays.areEqual(subtreeHash, hash.hashRaw(new byte[0] { }));
            }

            // These are the first and last leaf of the subtree and the last leaf of the tree;
            // shifting all three right by one moves each to its parent one level up.
            long startNode = start;
            long endNode = end - 1L;
            long lastNode = treeSize - 1L;
            // If the subtree ends at the tree's last leaf, climb until both subtree edges meet in
            // one node; otherwise climb only while endNode is odd and the edges still differ.
            // Either way, these levels use no proof entry.
            if (endNode == lastNode)
            {
                while (startNode != endNode)
                {
                    startNode >>= 1;
                    endNode >>= 1;
                    lastNode >>= 1;
                }
            }
            else
            {
                while (startNode != endNode && (endNode & 1L) == 1L)
                {
                    startNode >>= 1;
                    endNode >>= 1;
                    lastNode >>= 1;
                }
            }
            byte[] computedSubtree, computedRoot;
            // If the edges met, the subtree is a single node and its given hash seeds both
            // accumulators; otherwise the first proof entry is the seed, so an empty proof fails
            // here.
            if (startNode == endNode)
            {
                computedSubtree = (byte[])subtreeHash.Clone();
                computedRoot = (byte[])subtreeHash.Clone();
            }
            else
            {
                if (proof.isEmpty())
                {
                    return false;
                }
                computedSubtree = (byte[])((byte[])proof.@get(0)).Clone();
                computedRoot = (byte[])((byte[])proof.@get(0)).Clone();
                // The seed is taken off the list here so that the loop sees only sibling hashes.
                proof = proof.subList(1, proof.size());
            }
            Iterator iterator = proof.iterator();
            while (iterator.hasNext())
            {
                byte[] sibling = (byte[])iterator.next();
                // Reaching the root while proof entries remain means the proof is too long.
                if (lastNode == 0L)
                {
                    return false;
                }
                // A right child, or the rightmost node at its level, takes its sibling on the
                // left. computedSubtree is folded only while startNode < endNode, since once the
                // edges have met, the remaining hashes lie outside the subtree. The inner loop
                // then skips the levels where the node is a lone left child.
                if ((endNode & 1L) == 1L || endNode == lastNode)
                {
                    if (startNode < endNode)
                    {
                        computedSubtree = hash.hashNode(sibling, computedSubtree);
                    }
                    computedRoot = hash.hashNode(sibling, computedRoot);
                    while ((endNode & 1L) == 0L)
                    {
                        startNode >>= 1;
                        endNode >>= 1;
                        lastNode >>= 1;
                    }
                }
                else
                {
                    // A left child that is not the last node takes its sibling on the right; that
                    // sibling is outside the subtree, so only the root accumulator changes.
                    computedRoot = hash.hashNode(computedRoot, sibling);
                }
                startNode >>= 1;
                endNode >>= 1;
                lastNode >>= 1;
            }
            // A lastNode that is not yet zero means the proof ended below the root, so it was too
            // short.
            if (lastNode != 0L)
            {
                return false;
            }
            return org.bouncycastle.util.Arrays.areEqual(computedSubtree, subtreeHash) && org.bouncycastle.util.Arrays.areEqual(computedRoot, rootHash);
        }

        /// <summary>
        /// Splits [start, end) into two adjacent intervals around the highest bit where start and
        /// end - 1 differ. Example: start 5 and end 13 give last 12, differing bits 9, splitBit 3,
        /// split 8, leftBits 2, leftBitCount 2 and leftStart 4, so the result is [4, 8) and [8,
        /// 13).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(JJ)Ljava/util/List<[J>;")]
        public static List findCoveringSubtrees(long start, long end)
        {
            if (start < 0L || start > end)
            {
                throw new IllegalArgumentException("Invalid interval: start must not exceed end");
            }
            ArrayList result = new ArrayList();
            // A range of zero or one leaf returns itself plus the empty interval [end, end).
            if (end - start <= 1L)
            {
                ((List)result).add((object)new long[2]
                {
                    start,
                    end
                });
                ((List)result).add((object)new long[2]
                {
                    end,
                    end
                });
                return result;
            }
            long last = end - 1L;
            long differingBits = start ^ last;
            int splitBit = 64 - Long.numberOfLeadingZeros(differingBits) - 1;
            long lowMask = (1L << splitBit) - 1L;
            // start and last share every bit above splitBit, and last has bit splitBit set, so
            // clearing its low bits gives the first leaf of the right part.
            long split = last & (lowMask ^ -1L);
            // The bit length of start's zero bits below splitBit sets how many low bits of start
            // are cleared to form leftStart.
            long leftBits = (start ^ -1L) & lowMask;
            int leftBitCount;
            if (leftBits == 0L)
            {
                leftBitCount = 0;
            }
            else
            {
                leftBitCount = 64 - Long.numberOfLeadingZeros(leftBits);
            }
            // -(1L << n) is a mask of every bit from n upward, so when leftBitCount is 0 it leaves
            // start unchanged.
            long leftStart = start & -(1L << leftBitCount);
            ((List)result).add((object)new long[2]
            {
                leftStart,
                split
            });
            ((List)result).add((object)new long[2]
            {
                split,
                end
            });
            return result;
        }

        /// <summary>
        /// True when the range is non-empty, its size is a power of two and start is a multiple of
        /// that size: [4, 8) passes, but [2, 6) and [0, 3) do not. mth reads exactly these ranges
        /// straight from the node source.
        /// </summary>
        public static bool isFullSubtree(long start, long end)
        {
            long size = end - start;
            return start >= 0 && size > 0 && (size & (size - 1)) == 0L && (start & (size - 1)) == 0L;
        }

        /// <summary>
        /// Rebuilds the hash of [start, end) from one leaf hash and its proof, with positions
        /// counted from start. Example: for index 2 in [0, 5) with proof [h3, h01, h4], position 2
        /// is a left child and gives H(e, h3). Position 1 is a right child and gives H(h01, that).
        /// Position 0, with last position 1, gives H(that, h4), and lastPosition ends at 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "org.bouncycastle.cert.plants.InvalidProofException" })]
        [Signature("(JJJ[BLjava/util/List<[B>;Lorg/bouncycastle/cert/plants/MerkleTreeHash;)[B")]
        public static byte[] evaluateSubtreeInclusionProof(long index, long start, long end, byte[] entryHash, List proof, MerkleTreeHash hash)
        {
            if (!isValidSubtree(start, end) || index < start || index >= end)
            {
                throw new InvalidProofException("Invalid subtree interval or index");
            }
            long position = index - start;
            long lastPosition = end - start - 1L;
            // The copy means that for an empty proof the caller gets a new array, not entryHash
            // itself.
            byte[] result = (byte[])entryHash.Clone();
            Iterator iterator = proof.iterator();
            while (iterator.hasNext())
            {
                byte[] sibling = (byte[])iterator.next();
                // Reaching the top while entries remain means the proof is too long.
                if (lastPosition == 0L)
                {
                    throw new InvalidProofException("Proof too long");
                }
                // A right child, or the rightmost node with no right sibling, takes the sibling on
                // the left; the inner loop then skips the levels where it is a lone left child.
                if ((position & 1L) == 1L || position == lastPosition)
                {
                    result = hash.hashNode(sibling, result);
                    while ((position & 1L) == 0L)
                    {
                        position >>= 1;
                        lastPosition >>= 1;
                    }
                }
                else
                {
                    result = hash.hashNode(result, sibling);
                }
                position >>= 1;
                lastPosition >>= 1;
            }
            // A lastPosition that is not yet zero means there were too few entries to reach the
            // subtree root.
            if (lastPosition != 0L)
            {
                throw new InvalidProofException("Proof too short");
            }
            return result;
        }

        /// <summary>
        /// Gives the largest power of two strictly below n when n &gt;= 2, so 5 gives 4 and 4 gives
        /// 2. For n = 1 it gives 0, which is why callers pass only sizes of two or more.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static long largestPowerOfTwoBelow(long n)
        {
            return Long.highestOneBit(n - 1L);
        }

        /// <summary>
        /// Accepts a range that is empty, starts at leaf 0, or whose size rounded up to a power of
        /// two divides start. [4, 7) has size 3 and span 4, and 4 &amp; 3 = 0, so it is valid; [2,
        /// 5) gives 2 &amp; 3 = 2 and is rejected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isValidSubtree(long start, long end)
        {
            if (start < 0L || end < start)
            {
                return false;
            }
            if (start == 0L || end == start)
            {
                return true;
            }
            long size = end - start;
            long span = Long.highestOneBit(size);
            if (span < size)
            {
                span <<= 1;
            }
            // If the doubling overflows, span becomes negative, so very large sizes are rejected.
            return span > 0L && (start & (span - 1)) == 0L;
        }

        /// <summary>
        /// Rejects only a null source, a negative start or a reversed interval; it checks no upper
        /// bound on end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void checkRange(MerkleTreeNodeSource nodes, long start, long end)
        {
            if (nodes == null)
            {
                throw new IllegalArgumentException("nodes must not be null");
            }
            if (start < 0L || end < start)
            {
                string message = new StringBuilder().append("Interval [").append(start).append(", ").append(end)
                    .append(") is invalid")
                    .toString();
                throw new IllegalArgumentException(message);
            }
        }

        /// <summary>
        /// Gives the hash of leaves [start, end) from a node source; an empty range gives hashRaw
        /// of zero bytes and skips the recursion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] computeMerkleTreeHash(MerkleTreeNodeSource nodes, long start, long end, MerkleTreeHash hash)
        {
            checkRange(nodes, start, end);
            if (start == end)
            {
                return hash.hashRaw(new byte[0] { });
            }
            return MerkleTreePrimitives.mth(nodes, start, end, hash);
        }

        /// <summary>
        /// An aligned power-of-two range comes from nodes.getFullSubtreeHash; any other range is
        /// split at the largest power of two below its size, and the halves are combined left then
        /// right. Example: [0, 5) becomes hashNode(mth[0, 4), mth[4, 5)), and both parts are read
        /// from the source. A null from the source raises IllegalArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] mth(MerkleTreeNodeSource nodes, long start, long end, MerkleTreeHash hash)
        {
            if (isFullSubtree(start, end))
            {
                byte[] subtreeHash = nodes.getFullSubtreeHash(start, end);
                if (subtreeHash == null)
                {
                    string message = new StringBuilder().append("Node source returned no hash for [").append(start)
                        .append(", ")
                        .append(end)
                        .append(")")
                        .toString();
                    throw new IllegalArgumentException(message);
                }
                return subtreeHash;
            }
            long split = MerkleTreePrimitives.largestPowerOfTwoBelow(end - start);
            return hash.hashNode(MerkleTreePrimitives.mth(nodes, start, start + split, hash), MerkleTreePrimitives.mth(nodes, start + split, end, hash));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MerkleTreePrimitives()
        {
        }

        /// <summary>
        /// Turns an InvalidProofException from evaluateSubtreeInclusionProof into false; otherwise
        /// the rebuilt hash must equal subtreeHash byte for byte.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(JJJ[B[BLjava/util/List<[B>;Lorg/bouncycastle/cert/plants/MerkleTreeHash;)Z")]
        public static bool verifySubtreeInclusionProof(long index, long start, long end, byte[] entryHash, byte[] subtreeHash, List proof,
            MerkleTreeHash hash)
        {
            try
            {
                byte[] computed = evaluateSubtreeInclusionProof(index, start, end, entryHash, proof, hash);
                return org.bouncycastle.util.Arrays.areEqual(computed, subtreeHash);
            }
            catch (InvalidProofException)
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/List<[B>;JJLorg/bouncycastle/cert/plants/MerkleTreeHash;)[B")]
        public static byte[] computeMerkleTreeHash(List leaves, long start, long end, MerkleTreeHash hash)
        {
            ListMerkleTreeNodeSource nodeSource = new ListMerkleTreeNodeSource(leaves, hash);
            // The list-backed source is asked about [start, end) before any hashing starts.
            nodeSource.checkCovered(start, end);
            return MerkleTreePrimitives.computeMerkleTreeHash((MerkleTreeNodeSource)nodeSource, start, end, hash);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(JJJLjava/util/List<[B>;Lorg/bouncycastle/cert/plants/MerkleTreeHash;)Ljava/util/List<[B>;")]
        public static List generateSubtreeInclusionProof(long index, long start, long end, List leaves, MerkleTreeHash hash)
        {
            if (!isValidSubtree(start, end) || index < start || index >= end)
            {
                throw new IllegalArgumentException("Invalid subtree interval or index");
            }
            ListMerkleTreeNodeSource nodeSource = new ListMerkleTreeNodeSource(leaves, hash);
            nodeSource.checkCovered(start, end);
            return generateSubtreeInclusionProof(index, start, end, (MerkleTreeNodeSource)nodeSource, hash);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(JJJLjava/util/List<[B>;Lorg/bouncycastle/cert/plants/MerkleTreeHash;)Ljava/util/List<[B>;")]
        public static List generateSubtreeConsistencyProof(long start, long end, long treeSize, List leaves, MerkleTreeHash hash)
        {
            if (!isValidSubtree(start, end) || end > treeSize)
            {
                throw new IllegalArgumentException("Invalid subtree interval or tree size");
            }
            ListMerkleTreeNodeSource nodeSource = new ListMerkleTreeNodeSource(leaves, hash);
            // Checks the whole tree [0, treeSize), not just the subtree, because the proof takes
            // hashes from outside it.
            nodeSource.checkCovered(0L, treeSize);
            return generateSubtreeConsistencyProof(start, end, treeSize, (MerkleTreeNodeSource)nodeSource, hash);
        }

        /// <summary>
        /// An immutable half-open interval compared by value. hashCode folds each long's upper 32
        /// bits into its lower ones and combines start and end with the factor 31, so equal
        /// intervals hash alike.
        /// </summary>
        [SourceFile(null)]
        public class SubtreeInfo : java.lang.Object
        {
            [Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
            private long start;

            [Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
            private long end;

            public virtual long getEnd()
            {
                return end;
            }

            public virtual long getStart()
            {
                return start;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public SubtreeInfo(long start, long end)
            {
                this.start = start;
                this.end = end;
            }

            public override bool equals(object obj)
            {
                if ((object)this == obj)
                {
                    return true;
                }
                if (!(obj is SubtreeInfo))
                {
                    return false;
                }
                SubtreeInfo other = (SubtreeInfo)obj;
                return start == other.start && end == other.end;
            }

            public override int hashCode()
            {
                int result = (int)(start ^ (long)((ulong)start >> 32));
                result = 31 * result + (int)(end ^ (long)((ulong)end >> 32));
                return result;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string toString()
            {
                return new StringBuilder().append("[").append(start).append(", ")
                    .append(end)
                    .append(")")
                    .toString();
            }
        }

        /// <summary>
        /// Appends the hashes that verifySubtreeConsistencyProof needs to rebuild both the subtree
        /// [start, end) and the node [nodeStart, nodeEnd); start and end are counted from
        /// nodeStart. Each recursive call runs before its sibling hash is added, so entries come
        /// deepest first. rootKnown means the verifier already holds the hash of an exact match,
        /// which then adds nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(JJLorg/bouncycastle/cert/plants/MerkleTreeNodeSource;JJZLorg/bouncycastle/cert/plants/MerkleTreeHash;Ljava/util/List<[B>;)V")]
        private static void subtreeSubProof(long start, long end, MerkleTreeNodeSource nodes, long nodeStart, long nodeEnd, bool rootKnown,
            MerkleTreeHash hash, List proof)
        {
            long size = nodeEnd - nodeStart;
            if (start == 0L && end == size)
            {
                if (!rootKnown)
                {
                    proof.add(MerkleTreePrimitives.mth(nodes, nodeStart, nodeEnd, hash));
                }
                return;
            }
            long split = MerkleTreePrimitives.largestPowerOfTwoBelow(size);
            // The range lies wholly in the left part: prove it there, then add the hash of the
            // right part.
            if (end <= split)
            {
                MerkleTreePrimitives.subtreeSubProof(start, end, nodes, nodeStart, nodeStart + split, rootKnown, hash, proof);
                proof.add(MerkleTreePrimitives.mth(nodes, nodeStart + split, nodeEnd, hash));
                return;
            }
            // The range lies wholly in the right part, so it is shifted by split and the hash of
            // the left part follows.
            if (split <= start)
            {
                MerkleTreePrimitives.subtreeSubProof(start - split, end - split, nodes, nodeStart + split, nodeEnd, rootKnown, hash, proof);
                proof.add(MerkleTreePrimitives.mth(nodes, nodeStart, nodeStart + split, hash));
                return;
            }
            // The subtree crosses the split. Its right portion is proved inside the right part
            // with rootKnown false, so that hash is written, and the hash of the left part
            // follows.
            MerkleTreePrimitives.subtreeSubProof(0L, end - split, nodes, nodeStart + split, nodeEnd, false, hash, proof);
            proof.add(MerkleTreePrimitives.mth(nodes, nodeStart, nodeStart + split, hash));
        }

        /// <summary>
        /// Collects the sibling hashes for leaf index inside [start, end), deepest first, which is
        /// the order evaluateSubtreeInclusionProof reads them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(JJJLorg/bouncycastle/cert/plants/MerkleTreeNodeSource;Lorg/bouncycastle/cert/plants/MerkleTreeHash;)Ljava/util/List<[B>;")]
        public static List generateSubtreeInclusionProof(long index, long start, long end, MerkleTreeNodeSource nodes,
            MerkleTreeHash hash)
        {
            if (!isValidSubtree(start, end) || index < start || index >= end)
            {
                throw new IllegalArgumentException("Invalid subtree interval or index");
            }
            checkRange(nodes, start, end);
            ArrayList proof = new ArrayList();
            MerkleTreePrimitives.path(index - start, nodes, start, end, hash, proof);
            return proof;
        }

        /// <summary>
        /// Walks down toward the leaf at the given index, recursing before it appends the sibling
        /// hash so that lower levels come first; a one-leaf range adds nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(JLorg/bouncycastle/cert/plants/MerkleTreeNodeSource;JJLorg/bouncycastle/cert/plants/MerkleTreeHash;Ljava/util/List<[B>;)V")]
        private static void path(long index, MerkleTreeNodeSource nodes, long start, long end, MerkleTreeHash hash, List proof)
        {
            long size = end - start;
            if (size == 1L)
            {
                return;
            }
            long split = MerkleTreePrimitives.largestPowerOfTwoBelow(size);
            if (index < split)
            {
                MerkleTreePrimitives.path(index, nodes, start, start + split, hash, proof);
                proof.add(MerkleTreePrimitives.mth(nodes, start + split, end, hash));
                return;
            }
            MerkleTreePrimitives.path(index - split, nodes, start + split, end, hash, proof);
            proof.add(MerkleTreePrimitives.mth(nodes, start, start + split, hash));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(JJJLorg/bouncycastle/cert/plants/MerkleTreeNodeSource;Lorg/bouncycastle/cert/plants/MerkleTreeHash;)Ljava/util/List<[B>;")]
        public static List generateSubtreeConsistencyProof(long start, long end, long treeSize, MerkleTreeNodeSource nodes,
            MerkleTreeHash hash)
        {
            if (!isValidSubtree(start, end) || end > treeSize)
            {
                throw new IllegalArgumentException("Invalid subtree interval or tree size");
            }
            checkRange(nodes, 0L, treeSize);
            ArrayList proof = new ArrayList();
            // An empty subtree gets an empty proof, which is what verifySubtreeConsistencyProof
            // requires when start == end. rootKnown starts true because the verifier supplies
            // subtreeHash itself.
            if (start < end)
            {
                MerkleTreePrimitives.subtreeSubProof(start, end, nodes, 0L, treeSize, true, hash, proof);
            }
            return proof;
        }
    }
}
