namespace net.obteren.util
{
	using System;
	using Base64Encoder = net.obteren.env.Base64Encoder;
	
	/// <summary> A utility class used for encoding binary data in Base 64 UU-encoded format.
	///
	/// Usage:
	/// java net.obteren.util.UUEncode [-d] input-binary-file output-uu-encoded-file
	/// </summary>
	public class UUEncode:java.lang.Object
	{
		/// <summary> Encode/decode a file.
		/// 
		/// </summary>
		/// <param name="args">a array two or three strings: [-d] &lt;input_file> &lt;output_file>    
		/// </param>
		/// <throws>  LicenseException When there is a license error.  </throws>
		/// <throws>  SetupException If there is a problem with when processing the report (XML or report template).            </throws>
		[IKVM.Attributes.Throws(new System.String[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
		public static void  main(System.String[] args)
		{
			global::net.obteren.xmlreport.ProcessReport.init();
			if (args.Length != 2 && args.Length != 3)
			{
				java.lang.System.@out.println(global::net.obteren.xmlreport.ObriTro.getResource("util.uuencode.usage"));
				return ;
			}
			
			int opt = (args.Length == 3 && System.String.Equals(args[0], "-d"))?1:0;
			if (args.Length == 3 && opt == 0 && !System.String.Equals(args[0], "-e"))
			{
				java.lang.System.@out.println(global::net.obteren.xmlreport.ObriTro.getResource("util.uuencode.usage"));
				return ;
			}
			
			System.String infile = (opt == 0)?args[0]:args[1];
			System.String outfile = (opt == 0)?args[1]:args[2];
			
			System.String mesg = (opt == 0)?global::net.obteren.xmlreport.ObriTro.getResource("util.uuencode.encode", new System.Object[] { infile, outfile }):global::net.obteren.xmlreport.ObriTro.getResource("util.uuencode.decode", new System.Object[] { infile, outfile });
			java.lang.System.@out.println(mesg);
			java.io.File file = null;
			
			while (true)
			{
				try
				{
					file = new java.io.File(infile);
					java.io.FileInputStream fis = new java.io.FileInputStream(infile);
					file = new java.io.File(outfile);
					java.io.FileOutputStream fos = new java.io.FileOutputStream(outfile);

					int bval = fis.available();
					byte[] barr = new byte[bval];

					for (int j, i = 0; i < bval; i += j, bval -= j)
					{
						if ((j = fis.read(barr, i, bval)) == - 1)
							break;
					}
					
					byte[] barr2;
					if (opt == 0)
					{
						barr2 = Base64Encoder.encode(barr, true);
					}
					else
					{
						barr2 = Base64Encoder.decode(barr);
					}
				    
					fos.write(barr2);
					fis.close();
					fos.close();
					
					mesg = global::net.obteren.xmlreport.ObriTro.getResource("util.uuencode.done", outfile);
					java.lang.System.@out.println(mesg);
					break;
				}
				catch (java.io.FileNotFoundException fne)
				{
					mesg = global::net.obteren.xmlreport.ObriTro.getResource("error.fileNotFound", file.getAbsolutePath());
					java.lang.System.err.println(mesg);
					java.lang.Throwable.instancehelper_printStackTrace(fne);
					break;
				}
				catch (System.Exception ex)
				{
					mesg = global::net.obteren.xmlreport.ObriTro.getResource("error.exception", java.lang.Throwable.instancehelper_getMessage(ex));
					java.lang.System.err.println(mesg);
					java.lang.Throwable.instancehelper_printStackTrace(ex);
					break;
				}
			}
		}
	}
}
