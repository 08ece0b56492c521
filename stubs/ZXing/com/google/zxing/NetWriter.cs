// Replacement for ZXing (not a ZXing type): the base of the writers, handing on to a ZXing.Net writer. Its failures
// come back as ZXing's: IllegalArgumentException for contents or a format the writer refuses, WriterException for
// contents it cannot encode.

namespace com.google.zxing
{
	public abstract class NetWriter : java.lang.Object, Writer
	{
		private readonly global::ZXing.Writer writer;

		internal NetWriter(global::ZXing.Writer writer)
		{
			this.writer = writer;
		}

		public virtual com.google.zxing.common.BitMatrix encode(string contents, BarcodeFormat format, int width, int height, java.util.Map hints)
		{
			global::System.Collections.Generic.Dictionary<global::ZXing.EncodeHintType, object> netHints = new global::System.Collections.Generic.Dictionary<global::ZXing.EncodeHintType, object>();
			if (hints != null)
			{
				java.util.Iterator it = hints.entrySet().iterator();
				while (it.hasNext())
				{
					java.util.Map.Entry entry = (java.util.Map.Entry)it.next();
					EncodeHintType type = (EncodeHintType)entry.getKey();
					netHints[type.hint] = toNet(entry.getValue());
				}
			}
			try
			{
				return new com.google.zxing.common.BitMatrix(writer.encode(contents, format.format, width, height, netHints));
			}
			catch (global::ZXing.WriterException e)
			{
				throw new WriterException(e.Message, e);
			}
			catch (global::System.ArgumentException e)
			{
				throw new java.lang.IllegalArgumentException(e.Message, e);
			}
		}

		// Java boxes as .NET values; ZXing.Net reads each hint's value as it reads its own.
		private static object toNet(object value)
		{
			if (value is java.lang.Integer i)
			{
				return i.intValue();
			}
			if (value is java.lang.Boolean b)
			{
				return b.booleanValue();
			}
			return value is java.lang.Object ? java.lang.Object.instancehelper_toString(value) : value;
		}
	}
}
