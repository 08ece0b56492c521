/*
 * Builds and holds the license used for a run. The static getLicense entry points start from a
 * license read by KeyWrapper. For license-server keys they ask the server to authorize this
 * machine and convert the license it returns, then may add converted product keys. getKey then
 * picks the key to use, or reports to the console and throws LicenseException when there is none.
 * The resulting wrapper keeps the license, the chosen key, the API key and the server sync times,
 * counts reports per day under a lock, and starts one LicenseDaemon on demand. authorizeRun and
 * startUpdateUsageRequest build the XML requests for later server calls.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.time;
using java.time.temporal;
using java.util;
using net.obteren.env;
using net.obteren.env.phoneHome;
using net.obteren.env.xml;
using net.obteren.util.xml;
using net.obteren.xmlreport;
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

namespace net.obteren.util
{
	public class LicenseKeyWrapper : java.lang.Object
	{
		/// <summary>
		/// Full license after any server conversion and added product keys; the daemon is started
		/// with it.
		/// </summary>
		public LicenseKey license;

		/// <summary>
		/// Key chosen by getKey: the license's getExKey(1, 3) result, which is null only for a
		/// license that is just an API key.
		/// </summary>
		public LicenseKey.Key licenseKey;

		/// <summary>
		/// Set only when the license passed to getLicense was a license-server key; otherwise null.
		/// Being non-null is enough for isLicenseServerKey to return true, and authorizeRun sends
		/// it as the ApiKey element.
		/// </summary>
		private string apiKey;

		/// <summary>
		/// Stays null until startDaemon creates it, and only the first startDaemon call assigns it.
		/// </summary>
		private LicenseDaemon daemon;

		/// <summary>
		/// Set to the construction time; nothing in this class changes it afterwards.
		/// </summary>
		private Instant lastServerSync;

		/// <summary>
		/// getLicense sets this four hours after construction; callers can move it with
		/// setNextServerSyncAttempt.
		/// </summary>
		private Instant nextServerSyncAttempt;

		/// <summary>
		/// Boxed counter that is replaced, not mutated, on each change. It is read and written only
		/// while totalReportsLock is held.
		/// </summary>
		private Integer totalReportsToday = Integer.valueOf(0);

		private readonly object totalReportsLock = new object();

		/// <summary>
		/// getProcsRunning hands out this same map instance, not a copy, so callers share its
		/// contents.
		/// </summary>
		[Signature("Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/Integer;>;")]
		private Map procsRunning = new HashMap();

		public virtual LicenseDaemon getDaemon()
		{
			return this.daemon;
		}

		[LineNumberTable(new byte[]
		{
			16, 109, 127, 8, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void incrementTotalReportsToday()
		{
			// Holding the lock keeps the read, add and store together, so two threads incrementing
			// at once cannot lose a count.
			Monitor.Enter(this.totalReportsLock);
			try
			{
				this.totalReportsToday = Integer.valueOf(this.totalReportsToday.intValue() + 1);
			}
			finally
			{
				Monitor.Exit(this.totalReportsLock);
			}
		}

		[Signature("()Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/Integer;>;")]
		public virtual Map getProcsRunning()
		{
			return this.procsRunning;
		}

		[LineNumberTable(new byte[]
		{
			22, 109, 108, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void startNewDay()
		{
			Monitor.Enter(this.totalReportsLock);
			try
			{
				// Resets the daily count to zero under the same lock as the increment, so a reset
				// cannot be overwritten by an increment already in progress.
				this.totalReportsToday = Integer.valueOf(0);
			}
			finally
			{
				Monitor.Exit(this.totalReportsLock);
			}
		}

		[LineNumberTable(235)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isLicenseServerKey()
		{
			// True when this wrapper was built from a server key, since only that path sets
			// apiKey. Otherwise it defers to the stored license.
			return this.apiKey != null || this.license.isLicenseServerKey();
		}

		public virtual Instant getLastServerSync()
		{
			return this.lastServerSync;
		}

		public virtual Instant getNextServerSyncAttempt()
		{
			return this.nextServerSyncAttempt;
		}

		[LineNumberTable(new byte[]
		{
			84, 107, 103, 171, 111, 37, 221, 2, 98, 148,
			104, 105, 105, 148, 127, 2, 98, 99, 226, 75,
			108, 106, 103, 147, 112, 209, 111, 103, 101, 103,
			236, 70, 137, 101, 54
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static LicenseKeyWrapper getLicense(LicenseKey licenseUnAuthorized)
		{
			PhoneHomeWrapper.PhoneHomeConnection phoneHomeConnection;
			LicenseKey licenseKey;
			string text;
			// Server keys must be exchanged with the license server for a full license; any other
			// key is used as given.
			if (licenseUnAuthorized.isLicenseServerKey())
			{
				text = licenseUnAuthorized.getApiKey();
				// A fresh random UUID identifies this one authorization request and is passed to
				// convertApiLicense with the server's reply GUID.
				string text2 = UUID.randomUUID().toString();
				try
				{
					// Asks for a refreshed license, with generatingReport false because this call
					// only loads the license.
					phoneHomeConnection = LicenseKeyWrapper.getAuthorizeLicenseServerConnection("v2/license/authorize_machine", text2, "getLicense()", true, false, text, licenseUnAuthorized.getApiKeyProduct());
				}
				catch (System.Exception ex)
				{
					// Exceptions that map to a Java exception are wrapped in LicenseException code
					// 27. Anything that cannot be mapped is rethrown unchanged.
					java.lang.Exception ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (ex2 == null)
					{
						throw;
					}
					throw new LicenseException("Failed asking the License server to start a report.", ex2, 27);
				}
				// Blocks until the server's reply to the request above is available, then parses
				// it.
				TinyDocument licenseResponse = PhoneHomeWrapper.waitForLicenseQuery(phoneHomeConnection);
				AuthorizeResponse authorizeResponse = AuthorizeResponse.parse(licenseResponse);
				if (!authorizeResponse.isSuccess())
				{
					// A reply that is not a success becomes LicenseException code 28, carrying the
					// server's message.
					throw new LicenseException(28, authorizeResponse.getMessage());
				}
				// Builds the license from the key text in the reply, tagged with the API key and
				// the server's message GUID.
				licenseKey = LicenseKey.convertApiLicense(text, authorizeResponse.getMessageGuid(), new ByteArrayInputStream(java.lang.String.instancehelper_getBytes(authorizeResponse.getLicenseKey())), null);
			}
			else
			{
				licenseKey = licenseUnAuthorized;
				// Keeping text null here leaves the wrapper's apiKey null for non-server licenses.
				text = null;
			}
			// If the original license had a getExKey(1, 3) key that the converted one lacks, one
			// is added from the original's previous product. Failing that, a bare API key with a
			// non-zero product gets a key added for that product.
			if (!licenseUnAuthorized.isJustApiKey() && licenseKey.getExKey(1, 3) == null && licenseUnAuthorized.getExKey(1, 3) != null)
			{
				licenseKey = licenseKey.addConvertedLicenseKey(licenseUnAuthorized.getPrevKeyProduct(), 1, false);
			}
			else if (licenseUnAuthorized.isJustApiKey() && licenseUnAuthorized.getApiKeyProduct() != 0)
			{
				licenseKey = licenseKey.addConvertedLicenseKey(licenseUnAuthorized.getApiKeyProduct(), 1, false);
			}
			// A license that still has no (1, 3) key but does have a (7, 3) key gets one converted
			// from product 7, but only when running under RestFull.
			if (licenseKey.getExKey(1, 3) == null && licenseKey.getExKey(7, 3) != null)
			{
				TRAP.trap();
				if (LicenseKey.isRunningUnderRestFull())
				{
					licenseKey = licenseKey.addConvertedLicenseKey(7, 1, false);
				}
			}
			// getKey throws LicenseException when no usable key exists, so no wrapper is built in
			// that case.
			LicenseKey.Key key = LicenseKeyWrapper.getKey(licenseKey);
			// The first server sync is due four hours from now.
			return new LicenseKeyWrapper(licenseKey, key, text, Instant.now().plus(4L, ChronoUnit.HOURS));
		}

		public virtual void setNextServerSyncAttempt(Instant nextServerSyncAttempt)
		{
			this.nextServerSyncAttempt = nextServerSyncAttempt;
		}

		[LineNumberTable(new byte[]
		{
			160, 218, 104, 107, 153
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void startDaemon()
		{
			// Makes the call idempotent: once a daemon exists, later calls do nothing.
			if (this.daemon == null)
			{
				this.daemon = new LicenseDaemon();
				this.daemon.startDaemon(this.license, this.licenseKey);
			}
		}

		[LineNumberTable(new byte[]
		{
			28, 109, 113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getTotalReportsToday()
		{
			int result;
			// The read is taken under the lock so it sees the latest increment or reset.
			Monitor.Enter(this.totalReportsLock);
			try
			{
				result = this.totalReportsToday.intValue();
			}
			finally
			{
				Monitor.Exit(this.totalReportsLock);
			}
			return result;
		}

		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 86, 130, 117, 37
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual PhoneHomeWrapper.PhoneHomeConnection authorizeRun(string description, string msgGuid, bool refeshLicense)
		{
			// Reuses the authorize request with generatingReport true, this wrapper's API key and
			// the chosen key's product, which decides the Application element.
			bool b = refeshLicense;
			return LicenseKeyWrapper.getAuthorizeLicenseServerConnection("v2/license/authorize_machine", msgGuid, description, b, true, this.apiKey, this.licenseKey.getExProduct());
		}

		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[LineNumberTable(new byte[]
		{
			160, 126, 102, 104, 140, 108, 135, 108, 135, 108,
			135, 108, 136, 108, 146, 108, 146, 108, 146, 108,
			146, 108, 141, 108, 141, 102, 114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual PhoneHomeWrapper.PhoneHomeConnection startUpdateUsageRequest(string msgGuid, string nonce, string templateFormat, string reportType, int numPages, ProcessReport.PhoneHomeStats phoneHomeStats)
		{
			// Builds a Usage document whose child elements are written in a fixed order: message
			// GUID, nonce, template, report, the counts from phoneHomeStats and numPages, then the
			// datasource types. It is sent to the report-usage endpoint, and the connection is
			// returned for the caller to await.
			ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
			ITinyWriteDocument tinyWriteDocument = TinyWriteDocument.createDocument(byteArrayOutputStream, false);
			ITinyWriteElement tinyWriteElement = tinyWriteDocument.addElement("Usage");
			ITinyWriteElement tinyWriteElement2 = tinyWriteElement.addElement("MessageGuid");
			tinyWriteElement2.setText(msgGuid);
			tinyWriteElement2 = tinyWriteElement.addElement("Nonce");
			tinyWriteElement2.setText(nonce);
			tinyWriteElement2 = tinyWriteElement.addElement("Template");
			tinyWriteElement2.setText(templateFormat);
			tinyWriteElement2 = tinyWriteElement.addElement("Report");
			tinyWriteElement2.setText(reportType);
			tinyWriteElement2 = tinyWriteElement.addElement("NumDatasources");
			tinyWriteElement2.setText(Integer.toString(phoneHomeStats.numDatasources));
			tinyWriteElement2 = tinyWriteElement.addElement("NumTemplateImports");
			tinyWriteElement2.setText(Integer.toString(phoneHomeStats.numTemplateImports));
			tinyWriteElement2 = tinyWriteElement.addElement("NumCharts");
			tinyWriteElement2.setText(Integer.toString(phoneHomeStats.getNumCharts()));
			tinyWriteElement2 = tinyWriteElement.addElement("NumTags");
			tinyWriteElement2.setText(Integer.toString(phoneHomeStats.getNumTags()));
			tinyWriteElement2 = tinyWriteElement.addElement("NumPages");
			tinyWriteElement2.setText(Integer.toString(numPages));
			tinyWriteElement2 = tinyWriteElement.addElement("DatasourceTypes");
			tinyWriteElement2.setText(phoneHomeStats.getDatasourceTypes());
			tinyWriteDocument.complete();
			// The XML is buffered as bytes and decoded as UTF-8 into the request string.
			string requestText = Encoding.UTF8.GetString(byteArrayOutputStream.toByteArray());
			return PhoneHomeWrapper.beginLicenseQuery("v2/license/report-usage", requestText);
		}

		[Throws(new string[]
		{
			"net.obteren.env.xml.TinyException",
			"java.io.IOException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 72, 165, 102, 104, 109, 114, 110, 105, 110,
			118, 110, 104, 110, 108, 110, 108, 110, 108, 104,
			110, 154, 110, 108, 133, 110, 108, 130, 110, 108,
			130, 110, 186, 110, 140, 110, 182, 102, 114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static PhoneHomeWrapper.PhoneHomeConnection getAuthorizeLicenseServerConnection(string apiAuthorizeMachine, string msgGuid, string description, bool refeshLicense, bool generatingReport, string apiKey, int product)
		{
			// Builds an AuthorizeRequest carrying the API key, refresh flag, message GUID and this
			// machine's IP, host name and MAC address. It then adds an optional description, an
			// application code, the numeric version and the generatingReport flag, and starts the
			// query.
			bool b = refeshLicense;
			bool b2 = generatingReport;
			ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
			ITinyWriteDocument tinyWriteDocument = TinyWriteDocument.createDocument(byteArrayOutputStream, false);
			ITinyWriteElement tinyWriteElement = tinyWriteDocument.addElement("AuthorizeRequest");
			tinyWriteElement.addNamespace("i", "http://www.w3.org/2001/XMLSchema-instance");
			ITinyWriteElement tinyWriteElement2 = tinyWriteElement.addElement("ApiKey");
			tinyWriteElement2.setText(apiKey);
			tinyWriteElement2 = tinyWriteElement.addElement("RefreshLicense");
			tinyWriteElement2.setText((b ? "true" : "false"));
			tinyWriteElement2 = tinyWriteElement.addElement("MsgGuid");
			tinyWriteElement2.setText(msgGuid);
			tinyWriteElement2 = tinyWriteElement.addElement("LocalIp");
			tinyWriteElement2.setText(SystemWrapper.getHostAddress());
			tinyWriteElement2 = tinyWriteElement.addElement("HostName");
			tinyWriteElement2.setText(SystemWrapper.getHostName());
			tinyWriteElement2 = tinyWriteElement.addElement("MacAddress");
			tinyWriteElement2.setText(SystemWrapper.getMacAddress());
			// The Description element is left out when the description is null or empty.
			if (!StringUtils.isNullOrEmpty(description))
			{
				tinyWriteElement.addElement("Description", description);
			}
			// The application code is taken from the product. For example, product 2 sends "3", 4
			// sends "5" and 7 sends "4". Any other product sends "2" when SystemWrapper.isJSharp
			// is true, otherwise "1".
			switch (product)
			{
			case 2:
				tinyWriteElement2 = tinyWriteElement.addElement("Application");
				tinyWriteElement2.setText("3");
				break;
			case 4:
				tinyWriteElement2 = tinyWriteElement.addElement("Application");
				tinyWriteElement2.setText("5");
				break;
			case 7:
				tinyWriteElement2 = tinyWriteElement.addElement("Application");
				tinyWriteElement2.setText("4");
				break;
			default:
				tinyWriteElement2 = tinyWriteElement.addElement("Application");
				tinyWriteElement2.setText((!SystemWrapper.isJSharp()) ? "1" : "2");
				break;
			}
			tinyWriteElement2 = tinyWriteElement.addElement("Version");
			tinyWriteElement2.setText(ProcessReport.getNumericVersion());
			tinyWriteElement2 = tinyWriteElement.addElement("GeneratingReport");
			tinyWriteElement2.setText((b2 ? "true" : "false"));
			tinyWriteDocument.complete();
			string requestText = Encoding.UTF8.GetString(byteArrayOutputStream.toByteArray());
			return PhoneHomeWrapper.beginLicenseQuery(apiAuthorizeMachine, requestText);
		}

		[Throws(new string[]
		{
			"net.obteren.util.LicenseException"
		})]
		[LineNumberTable(new byte[]
		{
			160, 83, 137, 145, 105, 99, 112, 112, 112, 101,
			211, 117, 112, 112, 101, 146, 119, 97, 118, 101
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static LicenseKey.Key getKey(LicenseKey licenseToUse)
		{
			// Returns the getExKey(1, 3) key when present. It also returns null for a license that
			// is just an API key, because the failure branch requires isJustApiKey to be false.
			try
			{
				LicenseKey.Key key = licenseToUse.getExKey(1, 3);
				if (key == null && !licenseToUse.isJustApiKey())
				{
					// A (0, 0) key means a license exists but is the wrong kind. That gives error
					// 13 with its product name; having neither key gives error 10 with the host
					// address.
					key = licenseToUse.getExKey(0, 0);
					if (key != null)
					{
						ProcessReport.statLine(ObriTro.getResource("main.wrongLicense"), true);
						ProcessReport.statLine(ObriTro.getResource("main.updateLicense.$"), true);
						ProcessReport.statLine(ObriTro.getResource("main.orEmailSales"), true);
						ProcessReport.statBanner();
						throw new LicenseException(13, key.getExProductName());
					}
					ProcessReport.statLine(ObriTro.getResource("main.badIP", SystemWrapper.getHostAddress()), true);
					ProcessReport.statLine(ObriTro.getResource("main.updateLicense.$"), true);
					ProcessReport.statLine(ObriTro.getResource("main.orEmailSales"), true);
					ProcessReport.statBanner();
					throw new LicenseException(10, SystemWrapper.getHostAddress());
				}
				return key;
			}
			catch (LicenseException e)
			{
				// Each LicenseException, including the two thrown above, prints an extra error
				// line and banner before being rethrown.
				ProcessReport.statLine(ObriTro.getResource("error.exception", e.getMessage()), true);
				ProcessReport.statBanner();
				throw;
			}
		}

		[LineNumberTable(new byte[]
		{
			7, 232, 58, 204, 171, 103, 103, 103, 107, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseKeyWrapper(LicenseKey license, LicenseKey.Key licenseKey, string apiKey, Instant nextServerSync)
		{
			this.license = license;
			this.licenseKey = licenseKey;
			this.apiKey = apiKey;
			// The last sync time is the moment of construction, while the next attempt comes from
			// the caller.
			this.lastServerSync = Instant.now();
			this.nextServerSyncAttempt = nextServerSync;
		}

		[LineNumberTable(new byte[]
		{
			64, 102, 99, 172
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static LicenseKeyWrapper getLicense()
		{
			// With no stored license, error 1 is thrown before any server contact.
			LicenseKey licenseKey = KeyWrapper.getLicense();
			if (licenseKey == null)
			{
				throw new LicenseException(1);
			}
			return LicenseKeyWrapper.getLicense(licenseKey);
		}
	}
}
