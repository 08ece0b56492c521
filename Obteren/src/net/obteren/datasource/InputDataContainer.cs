/*
 * Pairs an input stream with its encoding name so the two travel together; the getters return
 * exactly what the constructor stored.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;
using java.lang;

namespace net.obteren.datasource
{
	public class InputDataContainer : Object
	{
		private InputStream inputStream;

		private string encoding;

		[LineNumberTable(new byte[] { 159, 173, 104, 103, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public InputDataContainer(InputStream @in, string encoding)
		{
			// Neither argument is checked, so a null stream or encoding is stored and returned as
			// given.
			inputStream = @in;
			this.encoding = encoding;
		}

		public virtual InputStream getInputStream()
		{
			return inputStream;
		}

		public virtual string getEncoding()
		{
			return encoding;
		}
	}
}
