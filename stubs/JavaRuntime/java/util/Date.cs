// Replacement for the Java runtime (JDK): java.util.Date, an instant in milliseconds since 1970-01-01T00:00Z.

namespace java.util
{
	/// <summary>
	/// Lacks the JDK's setTime and the deprecated field getters and setters such as getYear, so a
	/// Date here keeps the instant it was made with.
	/// </summary>
	[global::System.Serializable]
	public class Date : java.lang.Object, java.lang.Comparable, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
	{
		private long fastTime;

		public Date()
			: this(java.lang.System.currentTimeMillis())
		{
		}

		public Date(long date)
		{
			this.fastTime = date;
		}

		public static Date from(java.time.Instant instant)
		{
			try
			{
				return new Date(instant.toEpochMilli());
			}
			catch (java.lang.ArithmeticException ex)
			{
				throw new java.lang.IllegalArgumentException(ex);
			}
		}

		public virtual java.time.Instant toInstant()
		{
			return java.time.Instant.ofEpochMilli(fastTime);
		}

		public virtual long getTime()
		{
			return fastTime;
		}

		public virtual bool after(Date when)
		{
			return fastTime > when.getTime();
		}

		public virtual bool before(Date when)
		{
			return fastTime < when.getTime();
		}

		public virtual int compareTo(Date anotherDate)
		{
			long other = anotherDate.getTime();
			return fastTime < other ? -1 : (fastTime == other ? 0 : 1);
		}

		public virtual int compareTo(object o)
		{
			return compareTo((Date)o);
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}

		public override bool equals(object obj)
		{
			return obj is Date other && other.getTime() == getTime();
		}

		public override int hashCode()
		{
			long ht = getTime();
			return (int)ht ^ (int)(ht >> 32);
		}

		protected override object clone()
		{
			return MemberwiseClone();
		}

		// "EEE MMM dd HH:mm:ss zzz yyyy" in the default zone, as Java prints a Date.
		public override string toString()
		{
			java.text.SimpleDateFormat format = new java.text.SimpleDateFormat("EEE MMM dd HH:mm:ss zzz yyyy", Locale.US);
			return format.format(this);
		}
	}
}
