/*
 * Describes one issuance log of an authority: its log number and the range of entry indices from
 * start to end, which toString shows as half-open. The constructor rejects a null authority, a log
 * number outside 1..65535, and bounds outside the 48-bit range; it does not compare start with
 * end. Equality and hash code use the log number, both bounds and the authority's identifier
 * bytes, not the authority object or its hash function.
 */
using System;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.cert.plants
{
	public class MTCLog
		: global::java.lang.Object
	{
		private readonly global::org.bouncycastle.cert.plants.MTCCertAuth ca;

		private readonly long logNumber;

		private readonly long start;

		private readonly long end;

		public virtual long getEnd()
		{
			return end;
		}

		public virtual long getLogNumber()
		{
			return logNumber;
		}

		public virtual long getStart()
		{
			return start;
		}

		public virtual global::org.bouncycastle.cert.plants.MTCCertAuth getCa()
		{
			return ca;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getLogId()
		{
			// The id is rebuilt on each call from the authority's label, identifier and this log
			// number.
			return ca.logId(logNumber);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MTCLog(global::org.bouncycastle.cert.plants.MTCCertAuth ca, long logNumber, long start, long end)
		{
			if ((object)ca == null)
			{
				throw new global::java.lang.NullPointerException("ca cannot be null");
			}
			// The log number must fit in the two bytes that logId writes, and it forms the part of
			// certificate serials above bit 48.
			if (logNumber < 1L || logNumber > 65535L)
			{
				string message = new global::java.lang.StringBuilder().append("log_number out of range [1, 65535]: ").append(logNumber).toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			if (start < 0L || start > 281474976710655L)
			{
				string message = new global::java.lang.StringBuilder().append("start out of uint48 range: ").append(start).toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			if (end < 0L || end > 281474976710655L)
			{
				string message = new global::java.lang.StringBuilder().append("end out of uint48 range: ").append(end).toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			this.ca = ca;
			this.logNumber = logNumber;
			this.start = start;
			this.end = end;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			if ((object)this == obj)
			{
				return true;
			}
			if (!(obj is MTCLog))
			{
				return false;
			}
			MTCLog other = (MTCLog)obj;
			// Authorities are compared by identifier bytes only, so logs of two authorities with
			// the same identifier and hash functions that differ are still equal.
			return logNumber == other.logNumber && start == other.start && end == other.end && global::org.bouncycastle.util.Arrays.areEqual(ca.getCaId(), other.ca.getCaId());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			int num = global::org.bouncycastle.util.Arrays.hashCode(ca.getCaId());
			// Each long is folded to an int by XOR of its high and low halves, then combined with
			// the usual multiplier of 31.
			num = 31 * num + (int)(logNumber ^ (logNumber >> 32));
			num = 31 * num + (int)(start ^ (start >> 32));
			return 31 * num + (int)(end ^ (end >> 32));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return new global::java.lang.StringBuilder().append("MTCLog{ca=").append(ca.getDottedCaId()).append(", log=").append(logNumber).append(", [").append(start).append(", ")
				.append(end)
				.append(")}")
				.toString();
		}
	}
}
