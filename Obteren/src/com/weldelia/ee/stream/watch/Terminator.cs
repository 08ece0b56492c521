/*
 * Supplies a shared Terminator whose terminate does nothing. Subclasses such as Trigger's document
 * terminator override it to stop parsing by throwing QuitParsingException.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
namespace com.weldelia.ee.stream.watch
{
	public class Terminator : Object
	{
		private static Terminator THE_INSTANCE;

		[LineNumberTable(11)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Terminator()
		{
		}

		[Throws(new string[] { "net.sf.saxon.trans.QuitParsingException" })]
		public virtual void terminate()
		{
		}

		public static Terminator getInstance()
		{
			return THE_INSTANCE;
		}

		[LineNumberTable(13)]
		static Terminator()
		{
			THE_INSTANCE = new Terminator();
		}
	}
}
