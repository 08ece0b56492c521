/*
 * Converts XMSS BDS traversal state, either one BDS or a layer-keyed map of them, to and from a
 * big-endian binary layout: magic, version, body, then a 32-byte SHA-256 checksum computed over an
 * optional key followed by the body. Encoding validates the state, writes its live collections
 * field by field through WriteBDS and WriteNode, appends the checksum, then enforces the overall
 * size cap. Decoding checks the size, verifies the checksum before parsing anything, and reads
 * fields back in exactly the order WriteBDS writes them. Every count, height and value length is
 * range-checked, and one NodeBudget caps the nodes allocated per decode.
 */
using System;
namespace org.bouncycastle.crypto.signers.xmss
{
	using java.io;
	using java.util;
	using Arrays = org.bouncycastle.util.Arrays;
	using Exceptions = org.bouncycastle.util.Exceptions;
	using Integers = org.bouncycastle.util.Integers;
	using Pack = org.bouncycastle.util.Pack;
	using SHA256Digest = org.bouncycastle.crypto.digests.SHA256Digest;
	using IllegalStateException = java.lang.IllegalStateException;

	internal sealed class BDSStateCodec
	{
		/// <summary>
		/// The first four bytes, read as a big-endian int, are compared with these magics, so
		/// callers can tell which decode method applies before decoding.
		/// </summary>
		public const int BDS_STATE_MAGIC = 0x42445300;
		public const int BDS_STATE_MAP_MAGIC = 0x42444D00;

		private const int STATE_VERSION = 1;
		/// <summary>
		/// Limits the whole encoding, checksum included; it is enforced on the result of encode and
		/// on the input to decode.
		/// </summary>
		private const int MAX_ENCODED_STATE_SIZE = 4 * 1024 * 1024;
		private const int MAX_DIGEST_SIZE = 64;
		private const int MAX_STATE_MAP_ENTRIES = 64;
		/// <summary>
		/// Total nodes one decode may read; a state map shares one budget across all its layers.
		/// </summary>
		private const int MAX_NODES = 4096;
		private const int CHECKSUM_SIZE = 32;

		/// <summary>
		/// Reserves the trailing checksum bytes in the stream; ChecksumTo then overwrites them in
		/// place.
		/// </summary>
		private static readonly byte[] CHECKSUM_PLACEHOLDER = new byte[CHECKSUM_SIZE];

		/// <summary>
		/// Per-decode limit on node count and value length: Consume fails once MAX_NODES nodes have
		/// been taken. The first SetDigestSize call fixes the length; any later different length
		/// fails. Zero means unset, which works because ReadNode only passes lengths of 1 or more.
		/// </summary>
		private sealed class NodeBudget
		{
			private int @remaining;
			private int digestSize;

			internal NodeBudget()
			{
				@remaining = MAX_NODES;
			}

			internal int Remaining()
			{
				return @remaining;
			}

			/// <exception cref="IOException"/>
			internal void Consume()
			{
				if (@remaining == 0)
				{
					throw new IOException("too many XMSS nodes in BDS state");
				}
				@remaining--;
			}

			/// <exception cref="IOException"/>
			internal void SetDigestSize(int digestSize)
			{
				if (this.digestSize == 0)
				{
					this.digestSize = digestSize;
				}
				else if (this.digestSize != digestSize)
				{
					throw new IOException("inconsistent XMSS node value sizes");
				}
			}
		}

		private BDSStateCodec()
		{
		}

		public static bool isBDSStateEncoding(byte[] encoded)
		{
			return HasMagic(encoded, BDS_STATE_MAGIC);
		}

		public static bool isBDSStateMapEncoding(byte[] encoded)
		{
			return HasMagic(encoded, BDS_STATE_MAP_MAGIC);
		}

		/// <exception cref="IOException"/>
		public static void checkEncodingSize(byte[] encoded)
		{
			// Eight bytes is the magic plus the version; CheckedBodyLength later demands room for
			// the checksum as well.
			if (encoded == null || encoded.Length < 8 || encoded.Length > MAX_ENCODED_STATE_SIZE)
			{
				throw new IOException("BDS state encoding size out of bounds");
			}
		}

		/// <exception cref="IOException"/>
		private static byte[] CheckedEncoding(byte[] encoded)
		{
			checkEncodingSize(encoded);
			return encoded;
		}

		private static bool HasMagic(byte[] encoded, int magic)
		{
			// At least four bytes are needed to read the int magic; null or short input is simply
			// not a match.
			return encoded != null && encoded.Length >= 4
				&& Pack.bigEndianToInt(encoded, 0) == magic;
		}

		/// <summary>
		/// Digest is SHA-256 over key then data[0..dataLength); a null key gives a plain digest of
		/// the data. Output may lie in the same array as data just past dataLength, because all
		/// data is absorbed before doFinal writes.
		/// </summary>
		private static void ChecksumTo(byte[] data, int dataLength, byte[] key, byte[] output, int outputOffset)
		{
			Digest digest = new SHA256Digest(CryptoServicePurpose.ANY);
			if (key != null)
			{
				digest.update(key, 0, key.Length);
			}
			digest.update(data, 0, dataLength);
			digest.doFinal(output, outputOffset);
		}

		/// <exception cref="IOException"/>
		private static int CheckedBodyLength(byte[] encoded, byte[] key)
		{
			// 40 bytes is the minimum: magic, version and checksum.
			if (encoded.Length < 4 + 4 + CHECKSUM_SIZE)
			{
				throw new IOException("BDS state encoding size out of bounds");
			}
			int bodyLength = encoded.Length - CHECKSUM_SIZE;
			byte[] checksum = new byte[CHECKSUM_SIZE];
			ChecksumTo(encoded, bodyLength, key, checksum, 0);
			// Compares the recomputed digest with the stored trailing 32 bytes in constant time;
			// the returned length lets the decoder's stream stop before the checksum.
			if (!Arrays.constantTimeAreEqual(CHECKSUM_SIZE, checksum, 0, encoded, bodyLength))
			{
				throw new IOException("BDS state checksum does not match");
			}
			return bodyLength;
		}

		private static byte[] WithChecksum(ByteArrayOutputStream body, byte[] key)
		{
			// Body length is captured before the reserved bytes are written. For a 100-byte body,
			// encoded is 132 bytes and the digest of bytes 0..99 lands at 100..131.
			int bodyLength = body.size();
			body.write(CHECKSUM_PLACEHOLDER, 0, CHECKSUM_SIZE);
			byte[] encoded = body.toByteArray();
			ChecksumTo(encoded, bodyLength, key, encoded, bodyLength);
			return encoded;
		}

		/// <exception cref="IOException"/>
		private static void CheckFinished(DataInputStream @in)
		{
			// The stream is bounded to the body length, so any leftover byte means the data did
			// not match the expected layout.
			if (@in.available() != 0)
			{
				throw new IOException("unexpected data at end of BDS state");
			}
		}

		/// <exception cref="IOException"/>
		private static bool ReadBoolean(DataInputStream @in)
		{
			// Only 0 and 1 are accepted, so each boolean has a single valid encoding.
			int value = @in.readUnsignedByte();
			if (value > 1)
			{
				throw new IOException("invalid boolean in BDS state");
			}
			return value == 1;
		}

		/// <exception cref="IOException"/>
		private static void ReadHeader(DataInputStream @in, int magic)
		{
			if (@in.readInt() != magic)
			{
				throw new IOException("unexpected BDS state magic");
			}
			if (@in.readInt() != STATE_VERSION)
			{
				throw new IOException("unsupported BDS state version");
			}
		}

		/// <exception cref="IOException"/>
		private static void WriteBoolean(DataOutputStream @out, bool value)
		{
			int encoded = value ? 1 : 0;
			@out.writeByte(encoded);
		}

		private static IOException InvalidState(IllegalStateException e)
		{
			return Exceptions.ioException("invalid BDS state", e);
		}

		/// <exception cref="IOException"/>
		private static void WriteNodes(DataOutputStream @out, java.lang.Iterable nodes,
			int maxHeight)
		{
			Iterator nodeIterator = nodes.iterator();
			while (nodeIterator.hasNext())
			{
			    WriteNode(@out, (XMSSNode)nodeIterator.next(), maxHeight);
			}
		}

		/// <exception cref="IOException"/>
		private static int ReadCount(DataInputStream @in, int max, string description
			)
		{
			int size = @in.readInt();
			if (size < 0 || size > max)
			{
				throw new IOException(description + " size out of bounds");
			}
			return size;
		}

		/// <exception cref="IOException"/>
		private static void WriteBDS(DataOutputStream @out, BDS state)
		{
			// Invalid state fails here, before any bytes are written, as an IOException.
			try
			{
				state.validate();
			}
			catch (IllegalStateException e)
			{
				throw InvalidState(e);
			}

			// The tree height bounds every node height written below. The field order from here
			// down must match ReadBDS exactly.
			int maxHeight = state.getTreeHeight();
			@out.writeInt(maxHeight);
			@out.writeInt(state.getK());
			@out.writeInt(state.getMaxIndex());
			@out.writeInt(state.getIndex());
			WriteBoolean(@out, state.isUsed());
			WriteOptionalNode(@out, state.getRoot(), maxHeight);
			List authenticationPath = state.getLiveAuthenticationPath();
			@out.writeInt(authenticationPath.size());
			for (int i = 0; i < authenticationPath.size(); i++)
			{
			    WriteNode(@out, (XMSSNode)authenticationPath.get(i), maxHeight);
			}
			Map retain = state.getLiveRetain();
			@out.writeInt(retain.size());
			// Each retain entry is a layer, a node count, then the nodes; ReadBDS accepts the
			// layers only in strictly increasing order.
			Iterator retainKeyIterator = retain.keySet().iterator();
			while (retainKeyIterator.hasNext())
			{
				java.lang.Integer layer = (java.lang.Integer)retainKeyIterator.next();
				List nodes = (List)retain.get(layer);
				@out.writeInt(layer.intValue());
				@out.writeInt(nodes.size());
				WriteNodes(@out, nodes, maxHeight);
			}
			Stack stack = state.getLiveStack();
			@out.writeInt(stack.size());
			WriteNodes(@out, stack, maxHeight);
			List treeHashInstances = state.getLiveTreeHashInstances();
			@out.writeInt(treeHashInstances.size());
			// Per tree hash instance: initial height, raw height, leaf index, two flags, optional
			// tail node.
			Iterator treeHashIterator = treeHashInstances.iterator();
			while (treeHashIterator.hasNext())
			{
				BDSTreeHash treeHash = (BDSTreeHash)treeHashIterator.next();
				@out.writeInt(treeHash.getInitialHeight());
				@out.writeInt(treeHash.getRawHeight());
				@out.writeInt(treeHash.getIndexLeaf());
				WriteBoolean(@out, treeHash.isInitialized());
				WriteBoolean(@out, treeHash.isFinished());
				WriteOptionalNode(@out, treeHash.getTailNode(), maxHeight);
			}
			Map keep = state.getLiveKeep();
			@out.writeInt(keep.size());
			// ReadBDS likewise accepts keep heights only in strictly increasing order.
			Iterator keepKeyIterator = keep.keySet().iterator();
			while (keepKeyIterator.hasNext())
			{
				java.lang.Integer height = (java.lang.Integer)keepKeyIterator.next();
				@out.writeInt(height.intValue());
				WriteNode(@out, (XMSSNode)keep.get(height), maxHeight);
			}
		}

		/// <exception cref="IOException"/>
		private static void WriteNode(DataOutputStream @out, XMSSNode node, int maxHeight
			)
		{
			if (node == null)
			{
				throw new IOException("null XMSS node");
			}
			int length = node.getValueLength();
			// The same bounds ReadNode enforces, so a node written here is not rejected by the
			// decoder on height or length.
			if (node.getHeight() < 0 || node.getHeight() > maxHeight || length < 1 || length > MAX_DIGEST_SIZE)
			{
				throw new IOException("XMSS node out of bounds");
			}
			@out.writeInt(node.getHeight());
			@out.writeInt(length);
			// ReadNode expects exactly length value bytes to follow the two ints.
			node.encodeTo(@out);
		}

		/// <exception cref="IOException"/>
		private static void WriteOptionalNode(DataOutputStream @out, XMSSNode node, int maxHeight
			)
		{
			WriteBoolean(@out, node != null);
			if (node != null)
			{
				WriteNode(@out, node, maxHeight);
			}
		}

		/// <exception cref="IOException"/>
		private static BDS ReadBDS(DataInputStream @in, NodeBudget budget)
		{
			// All five header fields are read before any is checked.
			int treeHeight = @in.readInt();
			int k = @in.readInt();
			int maxIndex = @in.readInt();
			int index = @in.readInt();
			bool used = ReadBoolean(@in);
			// The upper bound of 30 keeps 1 << treeHeight a positive int.
			if (treeHeight < 2 || treeHeight > 30)
			{
				throw new IOException("BDS tree height out of bounds");
			}
			// For treeHeight 10, k may be 2, 4, 6, 8 or 10; k 3 fails the parity check.
			if (k < 2 || k > treeHeight || (treeHeight - k) % 2 != 0)
			{
				throw new IOException("BDS k out of bounds");
			}
			// For treeHeight 10, fullIndex is 1023; index may reach maxIndex + 1, one past the
			// last usable index.
			int fullIndex = (1 << treeHeight) - 1;
			if (maxIndex < 0 || maxIndex > fullIndex || index < 0 || index > maxIndex + 1)
			{
				throw new IOException("BDS index out of bounds");
			}
			XMSSNode root = ReadOptionalNode(@in, treeHeight, budget);
			if (root != null && root.getHeight() != treeHeight)
			{
				throw new IOException("BDS root has wrong height");
			}
			// The path is either empty or has one node per level, with node i at height i.
			int authenticationPathSize = ReadCount(@in, treeHeight, "BDS authentication path");
			if (authenticationPathSize != 0 && authenticationPathSize != treeHeight)
			{
				throw new IOException("BDS authentication path has wrong size");
			}
			ArrayList authenticationPath = new ArrayList(authenticationPathSize);
			for (int i = 0; i < authenticationPathSize; ++i)
			{
				authenticationPath.add(ReadNode(@in, i, i, budget));
			}
			// A root is present exactly when the authentication path is.
			if ((root == null) != authenticationPath.isEmpty())
			{
				throw new IOException("inconsistent BDS root and authentication path");
			}
			// Retain heights must rise strictly within treeHeight - k .. treeHeight - 2. For
			// treeHeight 10 and k 4 that is heights 6 to 8, at most 3 entries.
			int retainMapSize = ReadCount(@in, k - 1, "BDS retain map");
			TreeMap retain = new TreeMap();
			int previousRetainHeight = treeHeight - k - 1;
			for (int i = 0; i < retainMapSize; ++i)
			{
				int height = @in.readInt();
				if (height <= previousRetainHeight || height > treeHeight - 2)
				{
					throw new IOException("invalid BDS retain height");
				}
				// Height 6 in a tree of height 10 allows (1 << 3) - 1 = 7 nodes; height 8 allows
				// 1. Capping by the remaining budget makes an oversized count fail before any node
				// is read.
				int maxRetainNodes = (1 << (treeHeight - height - 1)) - 1;
				int retainSize = ReadCount(@in, Math.Min(maxRetainNodes, budget.Remaining()), "BDS retain queue");
				LinkedList nodes = new LinkedList();
				for (int j = 0; j < retainSize; ++j)
				{
					nodes.add(ReadNode(@in, height, height, budget));
				}
				retain.put(Integers.valueOf(height), nodes);
				previousRetainHeight = height;
			}
			// Stack nodes may have any height from 0 to treeHeight.
			int stackSize = ReadCount(@in, Math.Min(treeHeight, budget.Remaining()), "BDS stack");
			Stack stack = new Stack();
			for (int i = 0; i < stackSize; ++i)
			{
				stack.push(ReadNode(@in, 0, treeHeight, budget));
			}
			// Exactly treeHeight - k instances are required, the i-th with initial height i; for
			// treeHeight 10 and k 4 that is six instances, heights 0 to 5.
			int treeHashCount = treeHeight - k;
			int treeHashSize = ReadCount(@in, treeHashCount, "BDS tree hash");
			if (treeHashSize != treeHashCount)
			{
				throw new IOException("BDS tree hash has wrong size");
			}
			ArrayList treeHashInstances = new ArrayList(treeHashSize);
			for (int i = 0; i < treeHashSize; ++i)
			{
				int initialHeight = @in.readInt();
				int rawHeight = @in.readInt();
				int indexLeaf = @in.readInt();
				bool initialized = ReadBoolean(@in);
				bool finished = ReadBoolean(@in);
				if (initialHeight != i || rawHeight < 0 || rawHeight > initialHeight || indexLeaf < 0 || indexLeaf > fullIndex)
				{
					throw new IOException("invalid BDS tree hash state");
				}
				XMSSNode tailNode = ReadOptionalNode(@in, treeHeight, budget);
				// A tail node may not sit above its instance's initial height.
				if (tailNode != null && tailNode.getHeight() > initialHeight)
				{
					throw new IOException("BDS tree hash tail has wrong height");
				}
				treeHashInstances.add(new BDSTreeHash(initialHeight, rawHeight, indexLeaf, initialized, finished, tailNode));
			}
			// Keep heights must rise strictly from 0 up to treeHeight - 2.
			int keepSize = ReadCount(@in, Math.Min(treeHeight, budget.Remaining()), "BDS keep map");
			TreeMap keep = new TreeMap();
			int previousKeepHeight = -1;
			for (int i = 0; i < keepSize; ++i)
			{
				int height = @in.readInt();
				if (height <= previousKeepHeight || height > treeHeight - 2)
				{
					throw new IOException("invalid BDS keep height");
				}
				keep.put(Integers.valueOf(height), ReadNode(@in, height, height, budget));
				previousKeepHeight = height;
			}
			try
			{
				// The constructor may still reject the combination; that failure is reported as an
				// IOException.
				return new BDS(treeHeight, k, maxIndex, index, used, root, authenticationPath, retain, stack,
					treeHashInstances, keep);
			}
			catch (IllegalStateException e)
			{
				throw InvalidState(e);
			}
		}

		/// <exception cref="IOException"/>
		private static XMSSNode ReadNode(DataInputStream @in, int minHeight, int maxHeight,
			NodeBudget budget)
		{
			// Budget is taken before the node is read, so a truncated node still counts.
			budget.Consume();
			int height = @in.readInt();
			int length = @in.readInt();
			if (height < minHeight || height > maxHeight)
			{
				throw new IOException("XMSS node height out of bounds");
			}
			// Length is bounded before the array is allocated, so a corrupt count cannot force a
			// large allocation.
			if (length < 1 || length > MAX_DIGEST_SIZE)
			{
				throw new IOException("XMSS node value size out of bounds");
			}
			// Every node in one decode, across all map layers, must share this value length.
			budget.SetDigestSize(length);
			byte[] value = new byte[length];
			@in.readFully(value);
			return new XMSSNode(height, value);
		}

		/// <exception cref="IOException"/>
		private static XMSSNode ReadOptionalNode(DataInputStream @in, int maxHeight, NodeBudget
			 budget)
		{
			return ReadBoolean(@in) ? ReadNode(@in, 0, maxHeight, budget) : null;
		}

		/// <exception cref="IOException"/>
		public static byte[] encode(BDS state, byte[] key)
		{
			ByteArrayOutputStream body = new ByteArrayOutputStream();
			DataOutputStream @out = new DataOutputStream(body);
			@out.writeInt(BDS_STATE_MAGIC);
			@out.writeInt(STATE_VERSION);
			WriteBDS(@out, state);
			// Flushes so every written byte is in body before its size is taken.
			@out.flush();
			// The size limit applies to the final array, checksum included.
			return CheckedEncoding(WithChecksum(body, key));
		}

		/// <exception cref="IOException"/>
		public static byte[] encode(BDSStateMap stateMap, byte[] key)
		{
			ByteArrayOutputStream body = new ByteArrayOutputStream();
			DataOutputStream @out = new DataOutputStream(body);
			@out.writeInt(BDS_STATE_MAP_MAGIC);
			@out.writeInt(STATE_VERSION);
			// The map's maxIndex is written as a long, unlike the int fields inside each BDS.
			@out.writeLong(stateMap.getMaxIndex());
			Map map = stateMap.getStateMap();
			// The entry limit is checked before anything about the map is written.
			if (map.size() > MAX_STATE_MAP_ENTRIES)
			{
				throw new IOException("too many BDS states");
			}
			@out.writeInt(map.size());
			Iterator layerIterator = map.keySet().iterator();
			while (layerIterator.hasNext())
			{
				java.lang.Integer layer = (java.lang.Integer)layerIterator.next();
				@out.writeInt(layer.intValue());
				WriteBDS(@out, (BDS)map.get(layer));
			}
			@out.flush();
			return CheckedEncoding(WithChecksum(body, key));
		}

		/// <exception cref="IOException"/>
		public static BDS decodeBDS(byte[] encoded, byte[] key)
		{
			// Size is checked first, then the checksum over the whole body, before any field is
			// parsed.
			checkEncodingSize(encoded);
			DataInputStream @in = new DataInputStream(new ByteArrayInputStream(encoded, 0, CheckedBodyLength
				(encoded, key)));
			ReadHeader(@in, BDS_STATE_MAGIC);
			BDS state = ReadBDS(@in, new NodeBudget());
			CheckFinished(@in);
			return state;
		}

		/// <exception cref="IOException"/>
		public static BDSStateMap decodeBDSStateMap(byte[] encoded, byte[] key)
		{
			checkEncodingSize(encoded);
			// The stream stops at the body length, so the checksum is never parsed as data.
			DataInputStream @in = new DataInputStream(new ByteArrayInputStream(encoded, 0, CheckedBodyLength
				(encoded, key)));
			ReadHeader(@in, BDS_STATE_MAP_MAGIC);
			long maxIndex = @in.readLong();
			// Only a non-negative maxIndex is accepted.
			if (maxIndex < 0)
			{
				throw new IOException("negative BDS state map maxIndex");
			}
			int mapSize = ReadCount(@in, MAX_STATE_MAP_ENTRIES, "BDS state map");
			BDSStateMap stateMap = new BDSStateMap(maxIndex);
			NodeBudget budget = new NodeBudget();
			// Starting at -1 means layers must be non-negative and strictly increasing, which also
			// rules out duplicates.
			int previousLayer = -1;
			for (int i = 0; i < mapSize; ++i)
			{
				int layer = @in.readInt();
				if (layer <= previousLayer)
				{
					throw new IOException("invalid BDS state map layer");
				}
				// All layers share one budget, so the whole map is limited to MAX_NODES nodes in
				// total.
				stateMap.put(layer, ReadBDS(@in, budget));
				previousLayer = layer;
			}
			CheckFinished(@in);
			return stateMap;
		}
	}
}
