/*
 * Holds a published window of consecutive landmarks, each with a tree size and an expiry time, and
 * answers which landmark covers a given entry index and which subtrees each landmark adds. Both
 * arrays are stored newest first, so index k belongs to landmark latestLandmark - k, and offset
 * turns a landmark number into that index. The constructor checks the ordering rules and copies
 * the arrays. parse reads a newline-terminated text document into the same checks, and format
 * writes that same layout back out. Landmark subtrees come from
 * MerkleTreePrimitives.findCoveringSubtrees over the tree sizes of a landmark and the one before
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using IKVM.Attributes;
using IKVM.Runtime;

namespace org.bouncycastle.cert.plants
{
	// Referenced classes of package org.bouncycastle.cert.plants:
	//            MerkleTreePrimitives

	public sealed class LandmarkSequence : global::java.lang.Object
	{

		/// <summary>
		/// Equals 2^48-1, the upper bound for latest_landmark and for every tree size.
		/// </summary>
		public const long MAX_VALUE = (long)281474976710655L;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private long latestLandmark;

		/// <summary>
		/// Index 0 is the latest landmark. The constructor requires these sizes to strictly
		/// decrease with the index and the expiries to never increase, and both arrays to have the
		/// same length.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private long[] treeSizesNewestFirst;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private long[] expiriesNewestFirst;

		/// <summary>
		/// With latest 5 and three entries, the oldest landmark is 5 - 2 = 3; the constructor keeps
		/// this value from going below zero.
		/// </summary>
		public long getOldestLandmark()
		{
			return latestLandmark - (treeSizesNewestFirst.Length - 1);
		}

		/// <summary>
		/// Maps a landmark to its array index, or throws if it lies outside [oldest, latest]. For
		/// example, with latest 5 and three entries, landmark 4 gives index 1 and landmark 6 gives
		/// distance -1, which is rejected.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int offset(long landmark)
		{
			long distance = latestLandmark - landmark;

			if (distance < 0L || distance >= treeSizesNewestFirst.Length)
			{
				global::System.String message = new global::java.lang.StringBuilder().append("landmark ").append(landmark).append(" is outside the published window [").append(getOldestLandmark()).append(", ").append(latestLandmark).append("]").toString();

				throw new global::java.lang.IndexOutOfBoundsException(message);
			}

			return (int)distance;
		}

		public long getExpiry(long l)
		{
			return this.expiriesNewestFirst[offset(l)];
		}

		public long getTreeSize(long l)
		{
			return this.treeSizesNewestFirst[offset(l)];
		}

		/// <summary>
		/// Walks from the oldest landmark to the newest and returns the first one whose tree size
		/// is greater than l, so the result is the earliest landmark whose tree contains entry l.
		/// It returns -1 when even the latest tree is too small. Example: sizes 20, 60, 100 for
		/// landmarks 3, 4, 5 and l = 50 give landmark 4.
		/// </summary>
		public long landmarkFor(long l)
		{
			long landmark = getOldestLandmark();

			while (true)
			{
				if (landmark > latestLandmark)
				{
					break;
				}

				if (getTreeSize(landmark) > l)
				{
					return landmark;
				}

				landmark++;
			}

			return -1L;
		}

		/// <summary>
		/// Landmark 0 and negative numbers are never active. A landmark outside the window makes
		/// getExpiry throw rather than return false.
		/// </summary>
		public bool isActive(long l1, long l2)
		{
			return l1 > 0L && getExpiry(l1) > l2;
		}

		/// <summary>
		/// Order of the checks: range of l, non-empty arrays, equal lengths, window fitting above
		/// zero, then checks on each entry. The "line" numbers in the messages match the document
		/// lines that parse reads.
		/// </summary>
		public LandmarkSequence(long l, long[] larr1, long[] larr2)
		{
			if (l < 0L || l > MAX_VALUE)
			{
				global::System.String message = new global::java.lang.StringBuilder().append("latest_landmark out of range [0, 2^48-1]: ").append(l).toString();

				throw new global::java.lang.IllegalArgumentException(message);
			}

			int count = larr1.Length;

			if (count < 1)
			{
				global::System.String message = "at least one landmark required";

				throw new global::java.lang.IllegalArgumentException(message);
			}

			if (larr2.Length != count)
			{
				global::System.String message = "one expiry time per tree size required";

				throw new global::java.lang.IllegalArgumentException(message);
			}

			// Needs oldest = l - (count-1) to be at least 0.
			if ((long)(count - 1) > l)
			{
				global::System.String message = new global::java.lang.StringBuilder().append("more landmarks (").append(count).append(") than latest_landmark (").append(l).append(") allows").toString();

				throw new global::java.lang.IllegalArgumentException(message);
			}

			int i = 0;

			while (true)
			{
				if (i >= count)
				{
					break;
				}
				if (larr1[i] < 0L || larr1[i] > MAX_VALUE)
				{
					global::System.String message = new global::java.lang.StringBuilder().append("tree size out of range [0, 2^48-1] at line ").append(i + 2).toString();

					throw new global::java.lang.IllegalArgumentException(message);
				}

				if (larr2[i] < 0L)
				{
					global::System.String message = new global::java.lang.StringBuilder().append("negative expiry time at line ").append(i + 2).toString();

					throw new global::java.lang.IllegalArgumentException(message);
				}

				// Ordering is checked against the previous entry only, which is enough to enforce
				// it across the whole array.
				if (i > 0)
				{
					if (larr1[i] >= larr1[i - 1])
					{
						global::System.String message = new global::java.lang.StringBuilder().append("tree sizes must be strictly monotonically decreasing newest-first; violation at line ").append(i + 2).toString();

						throw new global::java.lang.IllegalArgumentException(message);
					}

					if (larr2[i] > larr2[i - 1])
					{
						global::System.String message = new global::java.lang.StringBuilder().append("expiration times must be monotonically decreasing newest-first; violation at line ").append(i + 2).toString();

						throw new global::java.lang.IllegalArgumentException(message);
					}
				}

				i++;
			}

			// Applies only when the window reaches back to landmark 0.
			if (l - (long)(count - 1) == 0L && (larr1[count - 1] != 0L || larr2[count - 1] != 0L))
			{
				global::System.String message = "landmark 0 must have tree size 0 and expiry 0";

				throw new global::java.lang.IllegalArgumentException(message);
			}

			latestLandmark = l;
			// The arrays are cloned, so later changes to the caller's arrays do not affect this
			// object.
			treeSizesNewestFirst = (long[])larr1.Clone();
			expiriesNewestFirst = (long[])larr2.Clone();
		}

		/// <summary>
		/// Starts one past the oldest landmark because landmarkSubtrees needs the tree size of
		/// landmark - 1, which the oldest entry has no window slot for. The result is a read-only
		/// concatenation in landmark order.
		/// </summary>
		public global::java.util.List activeLandmarkSubtrees(long l)
		{
			global::java.util.ArrayList list = new global::java.util.ArrayList();
			long landmark = getOldestLandmark() + 1L;

			while (true)
			{
				if (landmark > latestLandmark)
				{
					break;
				}
				if (isActive(landmark, l))
				{
					list.addAll(landmarkSubtrees(landmark));
				}
				landmark++;
			}

			return global::java.util.Collections.unmodifiableList(list);
		}

		/// <summary>
		/// Landmark 0 yields two {0, 0} pairs. Any other landmark yields the subtrees that cover
		/// the growth from the previous landmark's tree size to its own.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public global::java.util.List landmarkSubtrees(long l)
		{
			if (l == 0L)
			{
				global::java.util.ArrayList result;
				// The result is discarded; this call is made only so that a window not containing
				// landmark 0 throws.
				offset(0L);
				result = new global::java.util.ArrayList(2);
				result.add(new long[2] { 0L, 0L });
				result.add(new long[2] { 0L, 0L });
				return global::java.util.Collections.unmodifiableList(result);
			}
			long treeSize = getTreeSize(l);
			// Throws when l is the oldest landmark, since l - 1 is outside the window.
			long previousTreeSize = getTreeSize(l - 1L);
			return global::java.util.Collections.unmodifiableList(MerkleTreePrimitives.findCoveringSubtrees(previousTreeSize, treeSize));
		}

		/// <summary>
		/// Accepts only 1 to 19 ASCII digits, so signs, spaces and empty fields are rejected with
		/// an IOException naming the field and line.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static long parseDecimal(string text, string field, int line)
		{

			if (text.Length == 0 || text.Length > 19)
			{
				global::System.String message = new global::java.lang.StringBuilder().append(field).append(" on line ").append(line).append(" is not a decimal integer").toString();

				throw new global::java.io.IOException(message);
			}

			int i = 0;
			int ch;

			while (true)
			{
				if (i >= text.Length)
				{
					break;
				}

				ch = text[i];

				if (ch < 48 || ch > 57)
				{
					global::System.String message = new global::java.lang.StringBuilder().append(field).append(" on line ").append(line).append(" is not a decimal integer").toString();

					throw new global::java.io.IOException(message);
				}

				i++;
			}

			// Nineteen digits can still exceed Long.MAX_VALUE, for example 9999999999999999999;
			// that overflow is reported as out of range.
			try
			{
				return global::java.lang.Long.parseLong(text);
			}
			catch (global::java.lang.NumberFormatException e)
			{
				throw global::org.bouncycastle.util.Exceptions.ioException(new global::java.lang.StringBuilder().append(field).append(" on line ").append(line).append(" is out of range").toString(), e);
			}
		}

		/// <summary>
		/// The first line is latest_landmark and each following line is "&lt;tree_size&gt;
		/// &lt;expiry&gt;". l is the current time in the same units as the expiries; at least one
		/// expiry must be earlier than l.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static LandmarkSequence parse(string str, long l)
		{
			if (str.Length == 0 || str[str.Length - 1] != '\n')
			{
				global::System.String message = "landmark document must end with a newline";

				throw new global::java.io.IOException(message);
			}

			// Only the single final newline is removed. An empty line elsewhere stays as an
			// element and later fails the one-space check.
			global::System.String[] lines = str.Substring(0, str.Length - 1).Split('\n');

			if (lines.Length < 2)
			{
				global::System.String message = "landmark document must have at least 2 lines";

				throw new global::java.io.IOException(message);
			}

			long latest = parseDecimal(lines[0], "latest_landmark", 1);

			if (latest > MAX_VALUE)
			{
				global::System.String message = new global::java.lang.StringBuilder().append("latest_landmark exceeds 2^48-1: ").append(latest).toString();

				throw new global::java.io.IOException(message);
			}

			// Same window bound as the constructor, checked early so that an oversized document
			// fails before its lines are parsed.
			if ((long)(lines.Length - 1) > latest + 1L)
			{
				global::System.String message = new global::java.lang.StringBuilder().append("more landmarks (").append(lines.Length - 1).append(") than latest_landmark (").append(latest).append(") allows").toString();

				throw new global::java.io.IOException(message);
			}

			long[] treeSizes = new long[lines.Length - 1];
			long[] expiries = new long[lines.Length - 1];
			bool hasExpired = false;
			int i = 0;
			global::System.String line;
			int space;

			while (true)
			{
				if (i >= treeSizes.Length)
				{
					break;
				}
				line = lines[1 + i];
				space = line.IndexOf(' ');

				// Requires exactly one space, so "10 20" passes while "10  20" and "10 20 " fail.
				if (space < 0 || line.IndexOf(' ', space + 1) >= 0)
				{
					global::System.String message = new global::java.lang.StringBuilder().append("line ").append(2 + i).append(" must be \"<tree_size> <expiry>\"").toString();

					throw new global::java.io.IOException(message);
				}

				treeSizes[i] = parseDecimal(line.Substring(0, space), "tree size", 2 + i);

				if (treeSizes[i] > MAX_VALUE)
				{
					global::System.String message = new global::java.lang.StringBuilder().append("tree size on line ").append(2 + i).append(" exceeds 2^48-1").toString();

					throw new global::java.io.IOException(message);
				}

				expiries[i] = parseDecimal(line.Substring(space + 1), "expiry", 2 + i);

				// The check is strict, so an expiry equal to l does not count as expired.
				if (expiries[i] < l)
				{
					hasExpired = true;
				}

				i++;
			}

			if (!hasExpired)
			{
				global::System.String message = "landmark document contains no expired landmark";

				throw new global::java.io.IOException(message);
			}

			// Ordering and landmark-0 violations from the constructor come back as IOException, so
			// parse reports every failure the same way.
			try
			{
				return new LandmarkSequence(latest, treeSizes, expiries);
			}
			catch (global::java.lang.IllegalArgumentException e)
			{
				throw global::org.bouncycastle.util.Exceptions.ioException(e.getMessage(), e);
			}
		}

		/// <summary>
		/// Uses the current Unix time in seconds as the reference time.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static LandmarkSequence parse(string str)
		{
			return parse(str, global::java.lang.System.currentTimeMillis() / 1000L);
		}

		/// <summary>
		/// Writes the same line layout that parse reads, newest entry first, with each line ending
		/// in '\n'.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string format()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(latestLandmark).Append('\n');

			for (int i = 0; i < treeSizesNewestFirst.Length; i++)
			{
				builder.Append(treeSizesNewestFirst[i]).Append(' ').Append(expiriesNewestFirst[i]).Append('\n');
			}

			return builder.ToString();
		}

		public long getLastLandmark()
		{
			return latestLandmark;
		}

		/// <summary>
		/// Counts every entry except the oldest, which matches the landmarks activeLandmarkSubtrees
		/// visits before any expiry check.
		/// </summary>
		public int getNumActiveLandmarks()
		{
			return treeSizesNewestFirst.Length - 1;
		}

		public global::java.util.List activeLandmarkSubtrees()
		{
			return activeLandmarkSubtrees(global::java.lang.System.currentTimeMillis() / 1000L);
		}

		/// <summary>
		/// Returns the [start, end) pair from the covering landmark's subtrees that contains entry
		/// l, or null if there is none.
		/// </summary>
		public long[] landmarkSubtreeFor(long l)
		{
			long landmark = landmarkFor(l);

			// Excludes a missing landmark (-1), landmark 0, and the oldest landmark, whose
			// predecessor size landmarkSubtrees cannot read.
			if (landmark <= 0 || landmark - 1 < getOldestLandmark())
			{
				return null;
			}

			global::java.util.Iterator iterator = landmarkSubtrees(landmark).iterator();

			while (iterator.hasNext())
			{
				long[] subtree = (long[])iterator.next();

				// Index 0 is treated as the inclusive start and index 1 as the exclusive end.
				if (subtree[0] <= l && l < subtree[1])
				{
					return subtree;
				}
			}

			return null;
		}
	}
}
