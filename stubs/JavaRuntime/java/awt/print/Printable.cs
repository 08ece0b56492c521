// Replacement for the Java runtime (JDK): java.awt.print.Printable, a thing that draws a page when printed; its constants sit in __Fields as IKVM puts them.

namespace java.awt.print
{
	public interface Printable
	{
		int print(java.awt.Graphics graphics, PageFormat pageFormat, int pageIndex);

		public static class __Fields
		{
			public const int PAGE_EXISTS = 0;
			public const int NO_SUCH_PAGE = 1;
		}
	}
}
