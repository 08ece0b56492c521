using System;
using net.obteren.env;

namespace net.obteren.util
{
	/// <summary>
	/// Times the steps of a template conversion: when debug logging is on, each step logs how long
	/// it took since its start (a tick count taken with Environment.TickCount).
	/// </summary>
	public sealed class TransformerLog : java.lang.Object
	{
		private static readonly Logger log = Logger.getLogger(typeof(TransformerLog));

		private TransformerLog()
		{
		}

		/// <returns> true if steps are timed. </returns>
		public static bool isActive()
		{
			return log.isDebugEnabled();
		}

		/// <summary>
		/// Logs a step of a conversion.
		/// </summary>
		/// <param name="name"> the kind of step ("TinyConv"). </param>
		/// <param name="depth"> how deep in the conversion the step is. </param>
		/// <param name="id"> which step of that kind. </param>
		/// <param name="start"> the tick count when the step started. </param>
		public static void logSubspan(string name, int depth, int id, double start)
		{
			if (!isActive())
				return;
			double elapsed = Environment.TickCount - start;
			log.debug(new java.lang.StringBuilder().append(new string(' ', 2 * Math.Max(depth, 0))).append(name).append('[').append(id).append("]: ").append((long)elapsed).append(" ms").toString());
		}
	}
}
