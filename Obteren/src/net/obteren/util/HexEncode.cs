/*
 * Command-line tool that reads a whole input file into memory, hex-encodes or decodes it with
 * HexEncoder, and writes the result to an output file. Two arguments mean encode. With three, the
 * first must be -d to decode or -e to encode, and anything else prints the usage text. All console
 * messages are looked up through ObriTro.
 */
using net.obteren.env;
using net.obteren.xmlreport;
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
namespace net.obteren.util
{
	public class HexEncode : java.lang.Object
	{
		[LineNumberTable(29)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HexEncode()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 186, 133, 106, 116, 129, 121, 119,
			116, 129, 108, 140, 99, 159, 5, 127,
			3, 194, 110, 104, 110, 136, 105, 105,
			99, 102, 111, 101, 98, 103, 103, 162,
			99, 139, 105, 137, 103, 135, 255, 24,
			72, 226, 58, 98, 122, 199, 226, 61,
			98, 123, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public static void main(string[] args)
		{
			// Set up before any resource lookup, since every message below is read through
			// ObriTro.
			ProcessReport.init();
			if (args.Length != 2 && args.Length != 3)
			{
				Console.WriteLine(ObriTro.getResource("usage: HexEncode [-d] inFilename, outFilename"));
				return;
			}
			// -d is recognised only as the first of three arguments.
			int decode = ((args.Length == 3 && java.lang.String.instancehelper_equals(args[0], "-d")) ? 1 : 0);
			if (args.Length == 3 && decode == 0 && !java.lang.String.instancehelper_equals(args[0], "-e"))
			{
				Console.WriteLine(ObriTro.getResource("usage: HexEncode [-d] inFilename, outFilename"));
				return;
			}
			string inFilename = ((args.Length == 3) ? args[1] : args[0]);
			string outFilename = ((args.Length == 3) ? args[2] : args[1]);
			if (decode != 0)
			{
				Console.WriteLine(ObriTro.getResource("util.uuencode.decode", new object[] { inFilename, outFilename }));
			}
			else
			{
				Console.WriteLine(ObriTro.getResource("util.uuencode.encode", new object[] { inFilename, outFilename }));
			}
			// Holds whichever file was opened last, so a FileNotFoundException reports the input
			// path or the output path as appropriate.
			java.io.File file = null;
			try
			{
				file = new java.io.File(inFilename);
				java.io.FileInputStream stream = new java.io.FileInputStream(inFilename);
				file = new java.io.File(outFilename);
				java.io.FileOutputStream fileOutputStream = new java.io.FileOutputStream(outFilename);
				// The buffer is sized from available() when the file is opened. Reads repeat until
				// the buffer is full or the stream reports end of input with -1.
				int remaining = stream.available();
				byte[] array = new byte[remaining];
				int offset = 0;
				while (offset < remaining)
				{
					int bytesRead = stream.read(array, offset, remaining);
					if (bytesRead == -1)
					{
						break;
					}
					offset += bytesRead;
					remaining -= bytesRead;
				}
				byte[] bytes = ((decode == 0) ? HexEncoder.encode(array) : HexEncoder.decode(array));
				fileOutputStream.write(bytes);
				stream.close();
				fileOutputStream.close();
				Console.WriteLine(ObriTro.getResource("util.uuencode.done", outFilename));
			}
			catch (java.io.FileNotFoundException notFound)
			{
				Console.Error.WriteLine(ObriTro.getResource("error.fileNotFound", file.getAbsolutePath()));
				notFound.printStackTrace();
			}
			catch (System.Exception ex)
			{
				// Any other failure, including one from encoding or decoding, is reported with its
				// message and stack trace and is not rethrown.
				string message = Throwable.instancehelper_getMessage(ex);
				Console.Error.WriteLine(ObriTro.getResource("error.exception", message));
				Throwable.instancehelper_printStackTrace(ex);
			}
		}
	}
}
