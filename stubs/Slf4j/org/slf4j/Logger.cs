// Replacement for SLF4J (org.slf4j.Logger): a named logger; the messages go to log4net.

namespace org.slf4j
{
	public interface Logger
	{
		void error(string message);

		void warn(string message);
	}
}
