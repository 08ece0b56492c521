// Replacement for Apache log4j 1.x: org.apache.log4j.Logger, the members the engine calls, handing on to the log4net
// logger of the same name (the class's Java name), in the repository the engine configures.

namespace org.apache.log4j
{
	public class Logger : java.lang.Object
	{
		private readonly global::log4net.ILog log;

		private Logger(string name)
		{
			this.log = global::log4net.LogManager.GetLogger(typeof(Logger).Assembly, name);
		}

		public static Logger getLogger(java.lang.Class clazz)
		{
			return new Logger(clazz.getName());
		}

		public virtual void warn(object message)
		{
			log.Warn(message);
		}

		public virtual void warn(object message, global::System.Exception t)
		{
			log.Warn(message, t);
		}

		public virtual void error(object message)
		{
			log.Error(message);
		}

		public virtual void error(object message, global::System.Exception t)
		{
			log.Error(message, t);
		}
	}
}
