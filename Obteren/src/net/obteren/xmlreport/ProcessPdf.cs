/*
 * PDF report processor built on iText. Each public constructor runs ctor(), which registers fonts
 * through loadFonts and logs the iText version. Both happen once per process, because the guard
 * flags are static. Options live in the property set under keys starting "pdf.". Setters check
 * their input before storing it: a nine-bit security mask, compression 0–2, key length 40 or 128,
 * and a version suffix. protect() derives a security mode from the license and stores it along
 * with an owner password.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.util;
using net.obteren.env;
using net.obteren.util;
using com.itextpdf.text;

namespace net.obteren.xmlreport
{
	[Implements(new string[] { "net.obteren.xmlreport.ProcessPdfAPI" })]
	public class ProcessPdf : ProcessReport, ProcessPdfAPI
	{
		/// <summary>Runs the class initialiser before a subclass uses this class.</summary>
		public static void __clinit()
		{
		}

		// Registers fonts with iText's FontFactory. It locks on the class object so that
		// concurrent callers register only once. A fontLevel of 0, or a previous registration,
		// returns at once, skipping the count and log at the end. The guard flag is set before
		// registration starts, so a failed attempt is never retried.
		[LineNumberTable(new byte[]
		{
			96, 108, 106, 107, 102, 239, 69, 230, 70, 107,
			123, 107, 107, 107, 185, 17, 193, 112, 146, 108,
			107, 168, 107, 107, 107, 101, 130, 118, 127, 11,
			109, 133, 239, 69, 113, 103, 191, 17, 108, 127,
			14
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void loadFonts(int fontLevel)
		{
			lock (ikvm.@internal.ClassLiteral<ProcessPdf>.Value)
			{
				if (fontLevel == 0 || ProcessPdf.fontsRegistered)
				{
					return;
				}
				ProcessPdf.fontsRegistered = true;
				ProcessPdf.log.info("loading pdf fonts");
				try
				{
					FontFactory.registerDirectories();
					string localAppData = java.lang.System.getenv("LOCALAPPDATA");
					// Builds the per-user font folder path from the LOCALAPPDATA environment
					// variable.
					string userFonts = localAppData + "\\Microsoft\\Windows\\Fonts";
					FontFactory.registerDirectory("c:/winnt/fonts");
					FontFactory.registerDirectory("d:/windows/fonts");
					FontFactory.registerDirectory("d:/winnt/fonts");
					FontFactory.registerDirectory(userFonts);
				}
				catch (System.Exception ex)
				{
					// A Java exception from directory registration is swallowed, and the
					// font.files scan below still runs. Non-Java exceptions are rethrown.
					if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
					{
						throw;
					}
				}
				string fontFiles = SystemProperties.props.getString("font.files");
				if (fontFiles != null && fontFiles.Length > 0)
				{
					// font.files holds paths separated by semicolons. For each path, its parent
					// directory is registered rather than the file itself. Example:
					// "C:\f\a.ttf;/opt/x.ttf" registers "C:\f" and "/opt".
					StringTokenizer tokenizer = new StringTokenizer(fontFiles, ";");
					while (tokenizer.hasMoreTokens())
					{
						string path = tokenizer.nextToken();
						int slash = path.LastIndexOf('/');
						int backslash = path.LastIndexOf('\\');
						// Taking the later separator handles both slash styles. A path with
						// neither separator leaves -1 and is skipped.
						slash = Math.Max(slash, backslash);
						if (slash != -1)
						{
							File dir = new File(path.Substring(0, slash));
							ProcessPdf.log.debug("scanning files in " + dir.getAbsolutePath());
							FontFactory.registerDirectory(dir.getAbsolutePath());
						}
					}
				}
			}
			// The array is allocated only to obtain the count of registered fonts.
			string[] fonts = new string[FontFactory.getRegisteredFonts().size()];
			if (fonts.Length < 15)
			{
				ProcessPdf.log.warn("You only have " + fonts.Length + " fonts loaded. This will limit what fonts can be displayed in a pdf file.");
			}
			if (ProcessPdf.log.isInfoEnabled())
			{
				ProcessPdf.log.info(FontFactory.getRegisteredFonts().size() + " fonts loaded");
			}
		}

		[LineNumberTable(new byte[]
		{
			80, 139, 103, 102, 255, 37, 70, 226, 60, 97,
			117, 108, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ctor()
		{
			// Shared by the public constructors. The copy constructor does not call it, because
			// the statics already record that fonts and the version have been handled.
			try
			{
				ProcessPdf.loadFonts(this.getFontLevel());
				if (!ProcessPdf.listedVersion)
				{
					ProcessPdf.listedVersion = true;
					ProcessPdf.log.info("iText version: " + com.itextpdf.text.Version.getInstance().getVersion());
				}
			}
			catch (System.Exception ex)
			{
				// Only NoClassDefFoundError, which here signals that an iText class could not be
				// loaded, gets special handling. The class path is logged as fatal and the same
				// exception is rethrown, so construction still fails.
				java.lang.NoClassDefFoundError error = ByteCodeHelper.MapException<java.lang.NoClassDefFoundError>(ex, ByteCodeHelper.MapFlags.None);
				if (error == null)
				{
					throw;
				}
				string msg = ObriTro.getResource("error.itext", java.lang.System.getProperty("java.class.path"));
				ProcessPdf.log.fatal(msg, error);
				throw;
			}
		}

		[LineNumberTable(new byte[]
		{
			161, 125, 135, 130, 122, 168, 109, 136, 103, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void protect(LicenseKeyWrapper keyWrapper)
		{
			// The base protection runs first. Then mode starts at 1 and gains extra bits for test,
			// dev or demo licenses. Because 392 already contains bit 256, a license that is both
			// test and demo gives 393, the same as test alone. setSecurity then validates the mode
			// before it is stored.
			base.protect(keyWrapper);
			int mode = 1;
			if (keyWrapper.license.isTest() || keyWrapper.licenseKey.isDev())
			{
				mode |= 392;
			}
			if (keyWrapper.license.isDemo())
			{
				mode |= 256;
			}
			this.setSecurity(mode);
			this.setOwnerPassword("secret");
		}

		[LineNumberTable(266)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int getFontLevel()
		{
			return this.getProperties().getApiInt("pdf.font_level");
		}

		[LineNumberTable(421)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSecured()
		{
			// True when either password is non-empty or the security mask differs from 511.
			// Example: empty passwords with mask 511 give false.
			return this.getOwnerPassword().Length + this.getUserPassword().Length > 0 || this.getSecurity() != 511;
		}

		[LineNumberTable(431)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool isPdfA()
		{
			return this.getProperties().getBoolean("pdf.PDF_A");
		}

		[LineNumberTable(449)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool isPdfUA()
		{
			return this.getProperties().getBoolean("pdf.PDF_UA");
		}

		[LineNumberTable(385)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getSecurity()
		{
			return this.getProperties().getApiInt("pdf.security");
		}

		[LineNumberTable(392)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getEncryption()
		{
			return this.getProperties().getString("pdf.security.encryption");
		}

		[LineNumberTable(412)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getKeyLength()
		{
			return this.getProperties().getInt("pdf.key_length");
		}

		[LineNumberTable(347)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getOwnerPassword()
		{
			return this.getProperties().getString("pdf.owner_password");
		}

		[LineNumberTable(365)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getUserPassword()
		{
			return this.getProperties().getString("pdf.user_password");
		}

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static readonly Logger log = Logger.getLogger(ikvm.@internal.ClassLiteral<ProcessPdf>.Value);

		// Static, so the version is logged once per process however many processors are built.
		private static bool listedVersion;

		// Read and written only inside loadFonts' lock.
		private static bool fontsRegistered;

		[LineNumberTable(new byte[] { 24, 106, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPdf(InputStream template, OutputStream report) : base(template, report)
		{
			this.ctor();
		}

		[LineNumberTable(new byte[] { 8, 105, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessPdf(InputStream template) : base(template)
		{
			this.ctor();
		}

		[LineNumberTable(new byte[] { 42, 107, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public ProcessPdf(InputStream xmlData, InputStream template, OutputStream report) : base(xmlData, template, report)
		{
			this.ctor();
		}

		// Does not call ctor(), so duplicates skip font loading and version logging.
		[LineNumberTable(new byte[] { 58, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal ProcessPdf(ProcessPdf src, OutputStream @out) : base(src, @out)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(124)]
		public override ProcessReportAPIBase duplicate(OutputStream @out)
		{
			return new ProcessPdf(this, @out);
		}

		public override int getReportType()
		{
			return 2;
		}

		public override string getReportTypeString()
		{
			return "pdf";
		}

		public override bool isPageBasedReport()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 161, 4, 105, 127, 6, 115 })]
		public virtual void setSecurity(int mode)
		{
			// The -512 mask keeps only bits above the low nine, and a negative value sets them
			// too. Valid modes are therefore 0–511. Example: 600 & -512 = 512, so the call throws.
			if ((mode & -512) != 0)
			{
				string msg = "Illegal value for security = " + mode;
				throw new java.lang.IllegalArgumentException(msg);
			}
			this.getProperties().setApiInt("pdf.security", mode);
		}

		[LineNumberTable(new byte[]
		{
			160, 132, 113, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setFontLevel(int level)
		{
			this.getProperties().setApiInt("pdf.font_level", level);
			// Stores the level first and then loads fonts. Since loadFonts runs only once, raising
			// the level after fonts are registered loads nothing new, and level 0 removes nothing.
			ProcessPdf.loadFonts(level);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 171, 104, 142, 38, 208, 115 })]
		public virtual void setCompressionLevel(int level)
		{
			// Accepts 0, 1 or 2 inclusive. Anything else throws before the property is touched.
			if (level < 0 || level > 2)
			{
				string msg = java.lang.String.format("Invalid compressin level: %s. Should be 0 to 2.", new object[]
				{
					java.lang.Integer.valueOf(level)
				});
				throw new java.lang.IllegalArgumentException(msg);
			}
			this.getProperties().setApiInt("pdf.compression_level", level);
		}

		[LineNumberTable(new byte[] { 160, 224, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setOwnerPassword(string password)
		{
			this.getProperties().set("pdf.owner_password", password);
		}

		[LineNumberTable(310)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int getCompressionLevel()
		{
			return this.getProperties().getApiInt("pdf.compression_level");
		}

		[LineNumberTable(new byte[] { 159, 63, 162, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setIncludeHeaderFooterOnPdfImport(bool includeHeaderFooter)
		{
			this.getProperties().set("pdf.includeHeaderFooterOnPdfImport", includeHeaderFooter);
		}

		[LineNumberTable(328)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getIncludeHeaderFooterOnPdfImport()
		{
			return this.getProperties().getBoolean("pdf.includeHeaderFooterOnPdfImport");
		}

		[LineNumberTable(new byte[] { 160, 242, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setUserPassword(string password)
		{
			this.getProperties().set("pdf.user_password", password);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 161, 31, 109, 112, 115 })]
		public virtual void setKeyLength(int len)
		{
			// Only 40 and 128 fall through to the store. Any other length throws, leaving the
			// stored value unchanged.
			switch (len)
			{
			case 40:
			case 128:
				this.getProperties().set("pdf.key_length", len);
				return;
			}
			string msg = "Key must be either 40 or 128";
			throw new java.lang.IllegalArgumentException(msg);
		}

		[LineNumberTable(new byte[] { 159, 32, 66, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setPdfA(bool pdfaMode)
		{
			this.getProperties().set("pdf.PDF_A", pdfaMode);
		}

		[LineNumberTable(new byte[] { 159, 28, 130, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setPdfUA(bool pdfuaMode)
		{
			this.getProperties().set("pdf.PDF_UA", pdfuaMode);
		}

		[LineNumberTable(466)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getPdfVersion()
		{
			return this.getProperties().getString("pdf.version");
		}

		[LineNumberTable(new byte[]
		{
			161, 105, 107, 119, 129, 127, 17, 127, 2, 127,
			16, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setPdfVersion(string version)
		{
			// A null or empty version resets the property to "1.4" rather than failing.
			if (version == null || version.Length == 0)
			{
				this.getProperties().set("pdf.version", "1.4");
				return;
			}
			// Only the suffix is checked, so a prefixed value such as "PDF-1.7" passes and is
			// stored unchanged. "1.8" throws.
			if (!version.EndsWith("1.2", StringComparison.Ordinal) && !version.EndsWith("1.3", StringComparison.Ordinal) && !version.EndsWith("1.4", StringComparison.Ordinal) && !version.EndsWith("1.5", StringComparison.Ordinal) && !version.EndsWith("1.6", StringComparison.Ordinal) && !version.EndsWith("1.7", StringComparison.Ordinal))
			{
				string msg = "Version " + version + " is not a valid PDF version";
				throw new java.lang.IllegalArgumentException(msg);
			}
			this.getProperties().set("pdf.version", version);
		}

		public virtual net.obteren.document.Document getDocument()
		{
			// Returns the docToken field held by the base class.
			return this.docToken;
		}
	}
}
