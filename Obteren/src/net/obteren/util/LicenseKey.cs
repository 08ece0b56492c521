using System;

namespace net.obteren.util
{
	/// <summary>
	/// A licence: what KeyWrapper reads from the injected key, the license or api-key settings,
	/// the wr.license property or the registry, and what the licence server issues for an API key.
	/// Its keys (LicenseKey.Key, one per product and platform) say what the licence allows.
	/// <para>
	/// The licence check stays in force: this build holds no means to verify a licence text (no
	/// key, no key resource), so every licence text is refused as a bad key
	/// (LicenseException.BAD_KEY), whatever setting or stream it comes from. An API key makes a
	/// licence with no keys that the licence server has to authorize; the server (ServerComm)
	/// refuses it.
	/// </para>
	/// </summary>
	public class LicenseKey : java.lang.Object
	{
		private readonly string apiKey;

		private readonly int apiKeyProduct;

		private readonly java.util.ArrayList keys;

		/// <summary>A licence from an API key, for the licence server to authorize.</summary>
		/// <param name="apiKey">the API key</param>
		/// <param name="licenseText">licence text that comes with the key (refused when given)</param>
		/// <param name="applicationName">the application (wr.application setting), may be null</param>
		public LicenseKey(string apiKey, java.io.InputStream licenseText, string applicationName)
		{
			if (licenseText != null)
				throw new LicenseException(LicenseException.BAD_KEY, "the licence cannot be verified");
			this.apiKey = apiKey;
			apiKeyProduct = 0;
			keys = new java.util.ArrayList();
		}

		private LicenseKey(LicenseKey src)
		{
			apiKey = src.apiKey;
			apiKeyProduct = src.apiKeyProduct;
			keys = new java.util.ArrayList(src.keys);
		}

		/// <summary>Reads a licence text. Every text is refused: it cannot be verified here.</summary>
		/// <exception cref="LicenseException">BAD_KEY</exception>
		public static LicenseKey getLicense(java.io.InputStream licenseText, string applicationName)
		{
			throw new LicenseException(LicenseException.BAD_KEY, "the licence cannot be verified");
		}

		/// <summary>Reads the licence the licence server issued for an API key. Refused like any licence text.</summary>
		/// <exception cref="LicenseException">BAD_KEY</exception>
		public static LicenseKey convertApiLicense(string apiKey, string messageGuid, java.io.InputStream licenseText, string applicationName)
		{
			throw new LicenseException(LicenseException.BAD_KEY, "the licence cannot be verified");
		}

		/// <summary>The key for the product and platform (0 for any); null when the licence has none.</summary>
		public virtual Key getExKey(int product, int platform)
		{
			for (int i = 0; i < keys.size(); i++)
			{
				Key key = (Key)keys.get(i);
				if ((product == 0 || key.getExProduct() == product) && (platform == 0 || key.getExPlatform() == platform))
					return key;
			}
			return null;
		}

		/// <summary>
		/// A copy of the licence that also holds the product's key converted to the given platform
		/// (none when the licence has no key of that product).
		/// </summary>
		public virtual LicenseKey addConvertedLicenseKey(int product, int platform, bool keepPrevious)
		{
			LicenseKey copy = new LicenseKey(this);
			Key source = getExKey(product, 0);
			if (source != null)
				copy.keys.add(new Key(source, platform));
			return copy;
		}

		/// <summary>The product of the licence's first key (0 when it has none).</summary>
		public virtual int getPrevKeyProduct()
		{
			return keys.isEmpty() ? 0 : ((Key)keys.get(0)).getExProduct();
		}

		public virtual string getApiKey()
		{
			return apiKey;
		}

		public virtual int getApiKeyProduct()
		{
			return apiKeyProduct;
		}

		/// <summary>True for a licence that is only an API key (no keys of its own).</summary>
		public virtual bool isJustApiKey()
		{
			return apiKey != null && keys.isEmpty();
		}

		/// <summary>True when the licence server authorizes the licence (an API key).</summary>
		public virtual bool isLicenseServerKey()
		{
			return apiKey != null;
		}

		public virtual bool isReportUsageToLicenseServer()
		{
			return apiKey != null;
		}

		public virtual int getCertId()
		{
			return 0;
		}

		public virtual string getLocalVolumeReportingId()
		{
			return null;
		}

		public virtual string getLicenseServerInstanceGuid()
		{
			return null;
		}

		public virtual string getCompany()
		{
			return "";
		}

		public virtual string getFooter()
		{
			return null;
		}

		public virtual bool isCheckNumMachines()
		{
			return true;
		}

		public virtual bool isExpired()
		{
			return true;
		}

		public virtual bool isTest()
		{
			return false;
		}

		/// <summary>True when output made under the key is restricted (watermarked, no PDF/A):
		/// a licence this build holds always is.</summary>
		public virtual bool isRestricted(Key key)
		{
			return true;
		}

		/// <summary>A demo licence: restricted, and neither a test nor an express licence.</summary>
		public virtual bool isDemo()
		{
			return !isTest() && !isExpress();
		}

		public virtual bool isExpress()
		{
			return false;
		}

		/// <summary>True when the process is the RESTful engine (wr.application RESTfulEngine).</summary>
		public static bool isRunningUnderRestFull()
		{
			return string.Equals(net.obteren.xmlreport.ObriTro.getProperty("wr.application"), "RESTfulEngine", StringComparison.Ordinal);
		}

		/// <summary>True when the process is the CleanTemplates program.</summary>
		public static bool isRunningUnderCleanTemplate()
		{
			return isProcess("CleanTemplates");
		}

		/// <summary>True when the process is the preview runner.</summary>
		public static bool isRunningUnderPreviewRunner()
		{
			return isProcess("PreviewRunner");
		}

		private static bool isProcess(string name)
		{
			System.Reflection.Assembly entry = System.Reflection.Assembly.GetEntryAssembly();
			return entry != null && string.Equals(entry.GetName().Name, name, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// What a licence allows for one product on one platform: reports per day, machines,
		/// threads, template kinds (a bit each: 1 Word, 2 Excel, 4 PowerPoint), pages.
		/// </summary>
		public class Key : java.lang.Object
		{
			private readonly int product;
			private readonly int platform;
			private readonly int prevProduct;
			private readonly int numReports;
			private readonly int numMachines;
			private readonly int numThreads;
			private readonly int template;
			private readonly int maxPages;
			private readonly int netMode;
			private readonly int webNumOfflineReports;
			private readonly bool dev;
			private readonly bool oneAtATime;
			private readonly bool allowMultipleUsers;
			private readonly string webApiKey;
			private readonly string webAccountName;

			internal Key(Key src, int platform)
			{
				product = src.product;
				this.platform = platform;
				prevProduct = src.product;
				numReports = src.numReports;
				numMachines = src.numMachines;
				numThreads = src.numThreads;
				template = src.template;
				maxPages = src.maxPages;
				netMode = src.netMode;
				webNumOfflineReports = src.webNumOfflineReports;
				dev = src.dev;
				oneAtATime = src.oneAtATime;
				allowMultipleUsers = src.allowMultipleUsers;
				webApiKey = src.webApiKey;
				webAccountName = src.webAccountName;
			}

			public virtual int getExProduct()
			{
				return product;
			}

			public virtual int _getProduct()
			{
				return product;
			}

			public virtual int getExPlatform()
			{
				return platform;
			}

			public virtual int getExPrevProduct()
			{
				return prevProduct;
			}

			public virtual string getExProductName()
			{
				return "product " + product;
			}

			public virtual int getNumReports()
			{
				return numReports;
			}

			public virtual bool isNumUnlimited()
			{
				return numReports <= 0;
			}

			public virtual int getNumMachines()
			{
				return numMachines;
			}

			public virtual int getNumThreads()
			{
				return numThreads;
			}

			public virtual bool isUseNumThreads()
			{
				return numThreads > 0;
			}

			public virtual int getTemplate()
			{
				return template;
			}

			public virtual int getMaxPages()
			{
				return maxPages;
			}

			public virtual int getExNetMode()
			{
				return netMode;
			}

			public virtual int getWebNumOfflineReports()
			{
				return webNumOfflineReports;
			}

			public virtual bool isDev()
			{
				return dev;
			}

			public virtual bool isOneAtATime()
			{
				return oneAtATime;
			}

			public virtual bool isAllowMultipleUsers()
			{
				return allowMultipleUsers;
			}

			public virtual string getWebApiKey()
			{
				return webApiKey;
			}

			public virtual string getWebAccountName()
			{
				return webAccountName;
			}

			/// <summary>
			/// An engine key must be used by the engine: with no engine on the call stack it is
			/// refused (CALL_STACK_NOT_FOUND).
			/// </summary>
			public virtual void checkCallStack()
			{
				System.Diagnostics.StackFrame[] frames = new System.Diagnostics.StackTrace().GetFrames();
				for (int i = 0; frames != null && i < frames.Length; i++)
				{
					System.Reflection.MethodBase method = frames[i].GetMethod();
					if (method != null && method.DeclaringType == typeof(net.obteren.xmlreport.ProcessReport))
						return;
				}
				throw new LicenseException(LicenseException.CALL_STACK_NOT_FOUND);
			}
		}
	}
}
