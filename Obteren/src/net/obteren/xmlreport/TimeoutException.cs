/*
 * Runtime exception signalling that report work stopped. It carries a mode of TIMEOUT (0) or ABORT
 * (1), which getMode returns and the message reflects.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.xmlreport
{
	[Serializable]
	public class TimeoutException : java.lang.RuntimeException
	{
		public const int TIMEOUT = 0;

		public const int ABORT = 1;

		private int mode;

		[LineNumberTable(new byte[]
		{
			159,
			176,
			238,
			55,
			231,
			74,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TimeoutException(int mode) : base(calculateMessage(mode))
		{
			this.mode = 0;
			this.mode = mode;
		}

		/// <summary>
		/// Must be static because it builds the message inside the base constructor call. Any mode
		/// other than 0 or 1 gives an empty message.
		/// </summary>
		private static string calculateMessage(int modeArg0)
		{
			if (modeArg0 == 0)
			{
				return "TimeoutException - TIMEOUT";
			}
			if (modeArg0 == 1)
			{
				return "TimeoutException - ABORT";
			}
			return "";
		}

		public virtual int getMode()
		{
			return this.mode;
		}

		[HideFromJava]
		protected TimeoutException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
