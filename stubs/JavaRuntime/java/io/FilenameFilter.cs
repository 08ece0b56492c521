// Replacement for the Java runtime (JDK): java.io.FilenameFilter, implemented by the project for File.list.

namespace java.io
{
	public interface FilenameFilter
	{
		bool accept(File dir, string name);
	}
}
