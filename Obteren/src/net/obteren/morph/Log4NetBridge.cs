using System.IO;
using log4net;

namespace net.obteren.morph
{
	/// <summary>
	/// Hands the engine's logging (net.obteren.env.Logger) on to log4net. The logger objects are
	/// log4net ILog instances, passed around untyped by env.Logger.
	/// </summary>
	public class Log4NetBridge
	{
		/// <summary>Codes of Configure, in the order of env.Logger.Configuration: no configuration
		/// found, logging switched off, configured from the application's config file,
		/// configured from the named file.</summary>
		private const int DEFAULT = 0;
		private const int OFF = 1;
		private const int ON = 2;
		private const int CONFIGURED = 3;

		public static object GetLogger(string name)
		{
			return LogManager.GetLogger(typeof(Log4NetBridge).Assembly, name);
		}

		/// <summary>
		/// Configures log4net from the named file (relative names are looked up in the application
		/// directory, then the current one); else from a log4net section of the application's
		/// config file; the name "off" switches logging off.
		/// </summary>
		public static int Configure(string filename)
		{
			if (string.Equals(filename, "off", System.StringComparison.OrdinalIgnoreCase))
			{
				LogManager.GetRepository(typeof(Log4NetBridge).Assembly).Threshold = log4net.Core.Level.Off;
				return OFF;
			}
			string path = filename;
			if (!Path.IsPathRooted(path))
			{
				string inApp = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, filename);
				path = File.Exists(inApp) ? inApp : Path.GetFullPath(filename);
			}
			if (File.Exists(path))
			{
				log4net.Config.XmlConfigurator.Configure(LogManager.GetRepository(typeof(Log4NetBridge).Assembly), new FileInfo(path));
				return CONFIGURED;
			}
			if (System.Configuration.ConfigurationManager.GetSection("log4net") != null)
			{
				log4net.Config.XmlConfigurator.Configure(LogManager.GetRepository(typeof(Log4NetBridge).Assembly));
				return ON;
			}
			return DEFAULT;
		}

		public static bool IsDebugEnabled(object logger)
		{
			return ((ILog)logger).IsDebugEnabled;
		}

		public static bool IsInfoEnabled(object logger)
		{
			return ((ILog)logger).IsInfoEnabled;
		}

		public static void Debug(object logger, string message)
		{
			((ILog)logger).Debug(message);
		}

		public static void Debug(object logger, string message, object t)
		{
			((ILog)logger).Debug(message, t as System.Exception);
		}

		public static void Info(object logger, string message)
		{
			((ILog)logger).Info(message);
		}

		public static void Info(object logger, string message, object t)
		{
			((ILog)logger).Info(message, t as System.Exception);
		}

		public static void Warn(object logger, string message)
		{
			((ILog)logger).Warn(message);
		}

		public static void Warn(object logger, string message, object t)
		{
			((ILog)logger).Warn(message, t as System.Exception);
		}

		public static void Error(object logger, string message)
		{
			((ILog)logger).Error(message);
		}

		public static void Error(object logger, string message, object t)
		{
			((ILog)logger).Error(message, t as System.Exception);
		}

		public static void Fatal(object logger, string message)
		{
			((ILog)logger).Fatal(message);
		}

		public static void Fatal(object logger, string message, object t)
		{
			((ILog)logger).Fatal(message, t as System.Exception);
		}
	}
}
