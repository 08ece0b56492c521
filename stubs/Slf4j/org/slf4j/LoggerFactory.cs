// Replacement for SLF4J (org.slf4j.LoggerFactory): the logger of a class, handing on to log4net's logger of the
// same name.

namespace org.slf4j
{
	public sealed class LoggerFactory : java.lang.Object
	{
		public static Logger getLogger(java.lang.Class type)
		{
			return new Log4NetLogger(log4net.LogManager.GetLogger(typeof(LoggerFactory).Assembly, type.getName()));
		}

		private sealed class Log4NetLogger : java.lang.Object, Logger
		{
			private readonly log4net.ILog log;

			internal Log4NetLogger(log4net.ILog log)
			{
				this.log = log;
			}

			public void error(string message)
			{
				log.Error(message);
			}

			public void warn(string message)
			{
				log.Warn(message);
			}
		}
	}
}
