using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using IKVM.Attributes;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.lib;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using net.sf.saxon.z;

namespace com.weldelia.config
{

	/// <summary>This class manages licensing</summary>
	public class Verifier
	{
		private const bool DISABLED = false;

		private const int MS_A_DAY = 86400000;

		private Verifier.License primaryLicense;

		[Signature("Lnet/sf/saxon/z/IntHashMap<Lcom/weldelia/config/Verifier$License;>;")]
		private IntHashMap secondaryLicenses;

		protected internal int status;

		private const int UNREAD = 0;

		private const int AVAILABLE = 1;

		private const int UNAVAILABLE = 2;

		private const string LICENSE_FILE_NAME = "saxon-license.lic";

		private const string PUBLIC_KEY = "308201B73082012C06072A8648CE3804013082011F02818100FD7F53811D75122952DF4A9C2EECE4E7F611B7523CEF4400C31E3F80B6512669455D402251FB593D8D58FABFC5F5BA30F6CB9B556CD7813B801D346FF26660B76B9950A5A49F9FE8047B1022C24FBBA9D7FEB7C61BF83B57E7C6A8A6150F04FB83F6D3C51EC3023554135A169132F675F3AE2B61D72AEFF22203199DD14801C70215009760508F15230BCCB292B982A2EB840BF0581CF502818100F7E1A085D69B3DDECBBCAB5C36B857B97994AFBBFA3AEA82F9574C0B3D0782675159578EBAD4594FE67107108180B449167123E84C281613B7CF09328CC8A6E13C167A8B547C8D28E0A3AE1E2BB3A675916EA37F0BFA213562F1FB627A01243BCCA4F1BEA8519089A883DFE15AE59F06928B665E807B552564014C3BFECF492A038184000281806CA067E469754A2F98D08965D35AB41252974F69FCD260152CFB58F94D8B956D6A1A91CC213A11107301DD37C85B383DDA409EC067D2A8C4BE6651020A69AFD533630172D6F96F928667D7705D46E56D364E8E967002A7D864BACB02225F52B271BA1F6522D98FF8299C6273B24BC41202C8857897E46B40FD7624A9CB0CC9E8";

		private static byte[] key;

		private static ikvm.@internal.CallerID callerIdInstance;

		/// <summary>Constructor - deliberately package-level visibility, do not remove</summary>

		internal Verifier()
		{
			primaryLicense = null;
			secondaryLicenses = new IntHashMap();
			status = UNREAD;
		}

		/// <summary>
		/// Load a license file
		/// </summary>
		/// <param name="fileName">Name or File URI of the license file to be used</param>
		/// <exception cref="net.sf.saxon.trans.LicenseException">if the license file is not found, unreadable, or invalid</exception>
		[MethodImpl(MethodImplOptions.Synchronized)]
		internal virtual void loadLicense(string fileName)
		{
			int exists = 0;
			try
			{
				java.io.InputStream inStream;
				if (fileName.StartsWith("file:"))
				{
					inStream = new java.net.URL(fileName).openStream();
				}
				else
				{
					exists = new java.io.File(fileName).exists() ? 1 : 0;
					inStream = new java.io.FileInputStream(fileName);
				}
				// The status becomes AVAILABLE only after the content parses and verifies. A
				// LicenseException from readLicenseFile propagates without changing the status or
				// closing the stream.
				primaryLicense = readLicenseFile(inStream);
				status = AVAILABLE;
				inStream.close();
			}
			catch (java.io.IOException)
			{
				primaryLicense = null;
				status = UNAVAILABLE;
				string message = "Failed to read license file " + fileName;
				// Code 5 means the plain file did not exist, and 3 means it existed but could not
				// be read. A "file:" URL never sets exists, so its failures always report 5.
				int failCode = exists == 0 ? 5 : 3;
				throw new LicenseException(message, failCode);
			}
		}

		/// <summary>
		/// Supply a license key explicitly. This will only be accepted if the license file defines "Company"
		/// to be an OEM
		/// </summary>
		/// <param name="reader">A reader giving access to the text of the license key</param>
		/// <exception cref="java.lang.IllegalArgumentException">if the license key is invalid</exception>

		// The "key" is in fact the content of the license file

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal virtual void supplyLicenseKey(java.io.BufferedReader reader)
		{
			Verifier.License licenseFile = configure(reader, false);
			string company = licenseFile.getFeature("Company");
			// An explicitly supplied key is accepted only when its Company value starts with
			// "OEM". Any other key also clears a previously loaded license.
			if (company == null || !(company.StartsWith("OEM")))
			{
				primaryLicense = null;
				status = UNAVAILABLE;
				string message = "License key supplied is not a valid OEM license key";
				throw new java.lang.IllegalArgumentException(message);
			}
			primaryLicense = licenseFile;
			status = AVAILABLE;
		}

		/// <summary>
		/// Load and verify the license from a file in a known location: either in the Saxon code directory, or in the
		/// Saxon installation directory, or on the classpath
		/// </summary>
		/// <param name="config">the Saxon Configuration</param>
		/// <exception cref="net.sf.saxon.trans.LicenseException">if the license file is not found, unreadable, or invalid</exception>
		internal Verifier.License loadLicense(Configuration config)
		{
			java.io.InputStream stream = null;
			bool success = false;
			Verifier.License license;
			try
			{
				java.util.ArrayList tried = new java.util.ArrayList(4);
				// The search order is: beside the code, then the installation directory, then the
				// classpath. The first stream found wins, even if its content is invalid.
				stream = lookInCodeLocation(tried);
				if (stream == null)
				{
					stream = lookInInstallationDirectory(config, tried);
				}
				if (stream == null)
				{
					stream = lookInClassPath();
				}
				if (stream == null)
				{
					// The classpath search adds nothing to the list, so it is appended here for
					// the message.
					tried.add("classpath");
					var buffer = new StringBuilder("License file " + LICENSE_FILE_NAME + " not found. Tried in ");
					for (int t = 0; t < tried.size(); t++)
					{
						buffer.Append((string)tried.get(t));
						// This joins the entries as "a, b, and c". With two entries it gives "a,
						// and b".
						if (t < tried.size() - 2)
						{
							buffer.Append(", ");
						}
						else
						{
							if (t == tried.size() - 2)
							{
								buffer.Append(", and ");
							}
						}
					}
					string message = buffer.ToString();
					throw new LicenseException(message, 3);
				}
				license = readLicenseFile(stream);
				success = true;
			}
			finally
			{
				// On failure the stream is closed here. On success it is closed after the try
				// block, so each stream is closed exactly once.
				if (!success)
				{
					try
					{
						if (stream != null)
						{
							stream.close();
						}
					}
					catch (java.io.IOException)
					{
					}
				}
			}
			try
			{
				if (stream != null)
				{
					stream.close();
				}
			}
			catch (java.io.IOException)
			{
			}
			return license;
		}

		/// <summary>
		/// If a license exists, obtain the value of a specific feature
		/// </summary>
		/// <param name="name">the name of the feature</param>
		/// <param name="config">The Saxon configuration</param>
		/// <returns>the value of the feature</returns>
		/// <exception cref="net.sf.saxon.trans.LicenseException">if no valid license is available</exception>
		public virtual string getFeature(string name, Configuration config)
		{
			loadPrimaryLicense(config);
			return primaryLicense.getFeature(name);
		}

		/// <summary>Decommission this Verifier, so that the license becomes unavailable</summary>

		internal virtual void disableLicensing()
		{
			primaryLicense = null;
			status = UNAVAILABLE;
		}

		/// <summary>
		/// Determine whether a secondary license includes a specific system condition
		/// </summary>
		/// <param name="fingerprint">the fingerprint of the system condition</param>
		/// <param name="requiredFlags">the edition flags on which the system condition was declared
		/// as being licensed</param>
		/// <returns>true if the secondary license allows this system condition</returns>
		[MethodImpl(MethodImplOptions.Synchronized)]
		internal virtual bool isFeatureAllowedBySecondaryLicense(int fingerprint, int requiredFlags)
		{
			// Keys are those returned by registerSecondaryLicense.
			Verifier.License secondary = (Verifier.License)secondaryLicenses.get(fingerprint);
			if (secondary == null)
			{
				return false;
			}
			switch (requiredFlags)
			{
				// Flag 8 needs only that a secondary license exists. Flags 1, 2 and 4 need SAV,
				// SAT or SAQ set to "yes". Combined flag values are refused.
				case 8:
				{
					return true;
				}

				case 2:
				{
					// SAT
					return ("yes".Equals(secondary.getFeature("SAT")));
				}

				case 4:
				{
					// SAQ
					return ("yes".Equals(secondary.getFeature("SAQ")));
				}

				case 1:
				{
					// SAV
					return ("yes".Equals(secondary.getFeature("SAV")));
				}

				default:
				{
					return false;
				}
			}
		}

		/// <summary>Get the serial number of the license, if any</summary>
		/// <returns>the serial number as a string</returns>

		internal virtual string getSerialNumber()
		{
			return primaryLicense.getFeature("Serial");
		}


		/// <summary>Load the primary license if this has not been done already</summary>
		/// <param name="config">the configuration</param>
		/// <exception cref="LicenseException">if no valid license is found</exception>
		internal void loadPrimaryLicense(Configuration config)
		{
			// UNAVAILABLE is final. After one failed load, or after disableLicensing, no later
			// call retries the lookup.
			if (status == UNAVAILABLE)
			{
				string message = "Saxon license disabled";
				throw new LicenseException(message, 3);
			}
			// The lookup runs only once. After that the cached primaryLicense is reused.
			if (status == UNREAD)
			{
				try
				{
					// This overloaded loadLicense is not synchronized, so two threads arriving
					// while UNREAD may both run the lookup.
					primaryLicense = loadLicense(config);
					status = AVAILABLE;
				}
				catch (LicenseException)
				{
					primaryLicense = null;
					status = UNAVAILABLE;
					throw;
				}
			}
		}

		/// <summary>Register a secondary license</summary>
		/// <param name="base64">the text of the secondary license encoded as a Base 64 binary value</param>
		/// <returns>the key under which the secondary license is registered</returns>
		/// <exception cref="net.sf.saxon.trans.LicenseException">if the secondary license is invalid</exception>
		[MethodImpl(MethodImplOptions.Synchronized)]
		internal virtual int registerSecondaryLicense(string base64)
		{
			try
			{
				// Any XPathException, including invalid Base64, is reported as code 2.
				string val = base64;
				Base64BinaryValue bin = new Base64BinaryValue(java.lang.CharSequence.Cast(val));
				var licenseText = bin.getBinaryValue();
				java.io.InputStream inStream = new java.io.ByteArrayInputStream(licenseText);
				java.io.BufferedReader reader = new java.io.BufferedReader(new java.io.InputStreamReader(inStream, java.nio.charset.StandardCharsets.UTF_8));
				Verifier.License l = configure(reader, true);
				// The mask keeps the starting key in 0 to 262143. Collisions are resolved by
				// probing upward, so the returned key may exceed that range. Registering the same
				// text twice stores it under two keys.
				var i = (java.lang.String.instancehelper_hashCode(val) & 262143);
				// 2^18-1
				while (secondaryLicenses.get(i) != null)
				{
					i++;
				}
				secondaryLicenses.put(i, l);
				return i;
			}
			catch (XPathException e)
			{
				throw new LicenseException(e.getMessage(), 2);
			}
		}

		/// <summary>Display the license message, if any</summary>
		/// <param name="config">the configuration</param>
		/// <exception cref="net.sf.saxon.trans.LicenseException">if an error occurs in reading the license file</exception>

		internal virtual void displayLicenseMessage(Configuration config)
		{
			loadPrimaryLicense(config);
			if (config.isTiming())
			{
				config.getStandardErrorOutput().println("Using license serial number " +
															 getSerialNumber());
			}
			if (!((java.lang.Boolean)config.getConfigurationProperty(Feature.SUPPRESS_EVALUATION_EXPIRY_WARNING)).booleanValue())
			{
				int daysLeft = primaryLicense.daysLeft();
				// daysLeft returns 1 on the last day, hence "tomorrow". Warnings appear only for 1
				// to 14 days.
				if (daysLeft == 1)
				{
					config.getStandardErrorOutput().println("****** Saxon evaluation license expires tomorrow! ******");
				}
				else
				{
					if (daysLeft > 0 && daysLeft < 15)
					{
						config.getStandardErrorOutput().println("Saxon evaluation license expires in " +
																	 daysLeft + " days");
					}
				}
			}
			// The result is discarded. The call still throws for an invalid expiry date, or during
			// an evaluation suspension slot.
			if (!("yes".Equals(primaryLicense.getFeature("Evaluation"))) && !("never".Equals(primaryLicense.getFeature("Expiration"))))
			{
				primaryLicense.daysLeft();
			}
		}

		/// <summary>Look for the license next to the location the code was loaded from</summary>
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)Ljava/io/InputStream;")]
		private java.io.InputStream lookInCodeLocation(java.util.List tried)
		{
			try
			{
				java.security.CodeSource codeSource = ikvm.runtime.Util.getClassFromObject(this).getProtectionDomain().getCodeSource();
				if (codeSource != null)
				{
					java.net.URL location = codeSource.getLocation();
					if (location != null)
					{
						// The file name is resolved relative to the code location. If that
						// location is a file, the name replaces its last path segment.
						java.net.URL url = new java.net.URL(location, LICENSE_FILE_NAME);
						// The candidate is recorded before opening, so the not-found message lists
						// it even when opening fails.
						tried.add(url.toString());
						return url.openStream();
					}
				}
			}
			catch (java.lang.Exception)
			{
			}
			return null;
		}

		/// <summary>Look for the license in the Saxon installation directory</summary>
		[Signature("(Lnet/sf/saxon/Configuration;Ljava/util/List<Ljava/lang/String;>;)Ljava/io/InputStream;")]
		private static java.io.InputStream lookInInstallationDirectory(Configuration config, java.util.List tried)
		{
			string installationDirectory = net.sf.saxon.Version.platform.getInstallationDirectory(net.sf.saxon.Version.softwareEdition, config);
			java.io.FileInputStream inStream = null;
			if (installationDirectory != null)
			{
				string licenseFile;
				// This avoids a doubled separator when the directory already ends with one.
				if (installationDirectory.EndsWith("/") || installationDirectory.EndsWith("\\"))
				{
					licenseFile = installationDirectory + "bin/" + LICENSE_FILE_NAME;
				}
				else
				{
					licenseFile = installationDirectory + "/bin/" + LICENSE_FILE_NAME;
				}
				tried.add(licenseFile);
				try
				{
					inStream = new java.io.FileInputStream(licenseFile);
					return inStream;
				}
				catch (java.io.FileNotFoundException)
				{
				}
				// Normal, the license file might not be there.
				if (installationDirectory.EndsWith("/") || installationDirectory.EndsWith("\\"))
				{
					licenseFile = installationDirectory + LICENSE_FILE_NAME;
				}
				else
				{
					licenseFile = installationDirectory + "/" + LICENSE_FILE_NAME;
				}
				tried.add(licenseFile);
				try
				{
					inStream = new java.io.FileInputStream(licenseFile);
				}
				catch (java.io.FileNotFoundException)
				{
				}
			}
			// Normal, the license file might not be there.
			return inStream;
		}

		private static java.io.InputStream lookInClassPath()
		{
			// The context class loader is preferred, and the system loader is used when none is
			// set.
			java.lang.ClassLoader loader = java.lang.Thread.currentThread().getContextClassLoader();
			if (loader == null)
			{
				loader = java.lang.ClassLoader.getSystemClassLoader(callerId());
			}
			return loader.getResourceAsStream(LICENSE_FILE_NAME);
		}

		// Read a license file given an input stream to read it from

		/// <exception cref="LicenseException"/>
		private Verifier.License readLicenseFile(java.io.InputStream inStream)
		{
			var reader = new java.io.BufferedReader(new java.io.InputStreamReader(inStream, java.nio.charset.StandardCharsets.UTF_8));
			return configure(reader, false);
		}

		// Digest a license file
		/// <exception cref="net.sf.saxon.trans.LicenseException"/>
		private static Verifier.License configure(java.io.BufferedReader reader, bool embedded)
		{
			StringBuilder builder = new StringBuilder(80);
			Verifier.License license;
			try
			{
				var features = new java.util.Properties();
				license = new Verifier.License(features);
				string signature = "";
				string line;
				while ((line = reader.readLine()) != null)
				{
					// Lines starting with '#' or '!' after trimming are skipped, following the
					// java.util.Properties comment convention.
					if (line.Trim().IndexOf('#') == 0 || line.Trim().IndexOf('!') == 0)
					{
						continue;
					}
					int offset = line.IndexOf('=');
					string feature;
					string value;
					// Only an '=' after the first character splits the line. A line starting with
					// '=' becomes a feature name with an empty value.
					if (offset > 0)
					{
						feature = line.Substring(0, offset).Trim();
						value = line.Substring(++offset).Trim();
					}
					else
					{
						feature = line.Trim();
						value = "";
					}
					if (!("".Equals(feature)))
					{
						features.setProperty(feature, value);
						if ("Signature".Equals(feature))
						{
							// for verification add line to message digest
							// except for the signature feature
							signature = value;
						}
						else
						{
							// The signed message is each trimmed feature=value pair, in file
							// order, ending in '\n'. The Signature line is left out. Comment lines
							// and blank features are never included, so reordering lines breaks
							// verification, but spaces around '=' do not.
							builder.Append(feature).Append('=').Append(value).Append('\n');
						}
					}
				}
				// An absent Signature line leaves the empty string, which decodes to zero bytes.
				var sigok = verify(builder.ToString(), convertHexToBinary(signature), key); // check the signature
				string which = embedded ? "embedded license" : "license file";
				if (!sigok)
				{
					string message = "Invalid " + which + " found";
					throw new LicenseException(message, 2);
				}
				var serial = license.getFeature("Serial");
				which += " (serial number " + serial + ")";
				int daysLeft = license.daysLeft();
				// Expired evaluation licenses, and any license more than 30 days past expiry, are
				// rejected outright. Other expired licenses still load after a delay.
				if (daysLeft < 0)
				{
					if ("yes".Equals(features.getProperty("Evaluation")) || daysLeft < -30)
					{
						license.clearFeatures();
						string message = "The " + which + " has expired";
						throw new LicenseException(message, 1);
					}
					else
					{
						// non-evaluation license has expired - give licensee a couple of days before hard disabling
						Console.Error.WriteLine("Saxon " + which + " has expired. " +
												"You are using the software without legal authority. " +
												"You must obtain a new license immediately; " +
												"meanwhile a delay of " +
												Math.Abs(daysLeft) * 2 + " seconds will be imposed.");
						try
						{
							// Two seconds of delay per day overdue: 10 days late gives 20 s.
							// Because of the 30-day cutoff, the delay stays under about a minute.
							Thread.Sleep(Math.Abs(daysLeft) * 2000);
						}
						catch (ThreadInterruptedException)
						{
							// An interrupted delay is treated as expiry rather than ignored, so
							// the delay cannot be skipped by interrupting.
							throw new LicenseException("Saxon license " + which + " has expired", 1);
						}
					}
				}
				// Only the date part (the first 10 characters) of Issued is used. "Z" is appended
				// so both dates compare in the same timezone.
				DateValue issued = new DateValue(java.lang.CharSequence.Cast(features.getProperty("Issued").Substring(0, 10) + "Z"));
				DateValue majorRelease = new DateValue(java.lang.CharSequence.Cast(net.sf.saxon.Version.getMajorReleaseDate() + "Z"));
				string upgradeDays = features.getProperty("UpgradeDays");
				// The default window is 366 days from issue to the major release date. For
				// example, a license issued in January covers a major release up to one year and a
				// day later.
				int allowedUpgradeDays = 366;
				if (upgradeDays != null)
				{
					allowedUpgradeDays = java.lang.Integer.parseInt(upgradeDays.Trim());
				}
				DayTimeDurationValue sinceIssueToMajor = majorRelease.subtract(issued, (XPathContext)null);
				// The limit is in seconds: 86400 × 366 = 31,622,400.
				if (sinceIssueToMajor.getLengthInSeconds() > 86400 * allowedUpgradeDays)
				{
					string message = "The " + which + " does not cover upgrade to this Saxon version";
					throw new LicenseException(message, 1);
				}
				DateValue release = new DateValue(java.lang.CharSequence.Cast(net.sf.saxon.Version.getReleaseDate() + "Z"));
				string maintenanceDays = features.getProperty("MaintenanceDays");
				// Without MaintenanceDays, maintenance releases get the same window as upgrades,
				// counted to this release's own date.
				int allowedMaintenanceDays = allowedUpgradeDays;
				if (maintenanceDays != null)
				{
					allowedMaintenanceDays = java.lang.Integer.parseInt(maintenanceDays.Trim());
				}
				DayTimeDurationValue sinceIssueToRelease = release.subtract(issued, (XPathContext)null);
				if (sinceIssueToRelease.getLengthInSeconds() > 86400 * allowedMaintenanceDays)
				{
					string message = "The " + which + " does not cover this Saxon maintenance release";
					throw new LicenseException(message, 1);
				}
			}
			catch (java.io.UnsupportedEncodingException)
			{
				// This maps to code 2 because it concerns the content, while other I/O failures
				// map to code 3.
				throw new LicenseException("License file uses windows-1252, which is an unsupported encoding", 2);
			}
			catch (java.io.IOException f)
			{
				throw new LicenseException(f.getMessage(), 3);
			}
			catch (java.security.GeneralSecurityException f)
			{
				throw new LicenseException(f.getMessage(), 2);
			}
			catch (XPathException)
			{
				// This covers malformed Issued, release and expiry dates reached through the XPath
				// date types.
				throw new LicenseException("Invalid date in license file", 2);
			}
			return license;
		}

		// Convert the hexadecimal signature text to binary
		private static byte[] convertHexToBinary(string hexCode)
		{
			// An odd trailing character is ignored. Only digits and uppercase A–F are accepted.
			// Lowercase hex throws IllegalArgumentException, which is not converted to
			// LicenseException.
			int length = hexCode.Length / 2;
			var signature = new byte[length];
			for (int i = 0; i < length; i++)
			{
				var hex = hexCode[i * 2];
				var hex2 = hexCode[i * 2 + 1];
				if (hex >= 48 && hex <= 57)
				{
					// The high nibble is set first and the low nibble added, e.g. "3C" gives 3×16
					// + 12 = 60.
					signature[i] = (byte)((hex - 48) * 16);
				}
				else if (hex >= 65 && hex <= 70)
				{
					signature[i] = (byte)((hex - 65 + 10) * 16);
				}
				else
				{
					throw new java.lang.IllegalArgumentException();
				}
				if (hex2 >= 48 && hex2 <= 57)
				{
					signature[i] = (byte)(signature[i] + (hex2 - 48));
				}
				else if (hex2 >= 65 && hex2 <= 70)
				{
					signature[i] = (byte)(signature[i] + (hex2 - 65 + 10));
				}
				else
				{
					throw new java.lang.IllegalArgumentException();
				}
			}
			return signature;
		}

		/// <exception cref="java.security.GeneralSecurityException"/>
		private static bool verify(string message, byte[] signature, byte[] key)
		{
			java.security.Signature dsa = java.security.Signature.getInstance("DSA");
			// The key bytes are an X.509 SubjectPublicKeyInfo encoding of a DSA public key.
			java.security.PublicKey publicKey = java.security.KeyFactory.getInstance("DSA").generatePublic(new java.security.spec.X509EncodedKeySpec(key));
			dsa.initVerify(publicKey);
			// The message is hashed as UTF-8 to match the UTF-8 decoding used when the file was
			// read.
			dsa.update(Encoding.UTF8.GetBytes(message));
			return dsa.verify(signature);
		}


		/// <summary>
		/// Main method. This is a testing method only. It checks that a given file can be read and verifies correctly,
		/// and lists the features it contains.
		/// </summary>
		/// <exception cref="java.lang.Exception"/>
		public static void main(string[] args)
		{
			java.io.File file = new java.io.File(args[0]);
			Verifier verifier = new Verifier();
			Verifier.License license = verifier.readLicenseFile(new java.io.FileInputStream(file));
			Console.Error.WriteLine("License OK");
			java.util.Enumeration keys = license.features.propertyNames();
			while (keys.hasMoreElements())
			{
				string feature = (string)keys.nextElement();
				Console.Error.WriteLine("Feature " + feature + " = " +
									license.features.getProperty(feature));
			}
		}

		static Verifier()
		{
			// The key is decoded once in the static initializer, before any instance can call
			// verify.
			key = convertHexToBinary(PUBLIC_KEY);
		}

		internal static ikvm.@internal.CallerID callerId()
		{
			// The instance is created lazily. Concurrent first calls may create more than one, and
			// each works the same way.
			if (callerIdInstance == null)
			{
				callerIdInstance = new Verifier.CallerIdImpl();
			}
			return callerIdInstance;
		}

		/// <summary>At present a License is just represented by the validated content of the license file</summary>

		internal class License
		{
			internal readonly java.util.Properties features;

			/// <summary>
			/// Get the number of days left before the license expires
			/// </summary>
			/// <returns>the number of days until expiry. Returns -1 if the license has no expiry date. Returns 0 if the
			/// expiry date is empty or says "never". Returns 1 on the day of expiry.</returns>
			/// <exception cref="LicenseException">if the license file contains an invalid expiry date</exception>
			internal virtual int daysLeft()
			{
				string expiry = features.getProperty("Expiration");
				if (expiry == null)
				{
					// A missing Expiration counts as negative here. configure treats every
					// negative result as expired.
					return -1;
				}
				else
				{
					// An empty value, or any value containing "never", reports 0.
					// displayLicenseMessage gives no warning for 0.
					if (expiry.Trim().Length == 0 || expiry.Contains("never"))
					{
						return 0;
					}
				}

				try
				{
					string evaluation = features.getProperty("Evaluation");
					DateValue expiryDate = new DateValue(java.lang.CharSequence.Cast(expiry));
					long expiryTime = ((java.util.Calendar)expiryDate.getCalendar()).getTime().getTime();
					long remaining = expiryTime - java.lang.System.currentTimeMillis();
					if ("yes".Equals(evaluation))
					{
						// 300000 ms is five minutes, so this refuses one five-minute slot in every
						// 151 (about 12.6 hours). The slot is counted from the expiry time, so
						// every caller sees the same refused window. Clearing the features first
						// means this License yields nothing afterwards.
						if (remaining / 300000 % 151 == 0)
						{
							// an evaluation license refuses to work for one five-minute period in every 151
							clearFeatures();
							string message = "Evaluation license temporarily suspended: please try again later";
							throw new LicenseException(message, 1);
						}
					}
					// Integer division truncates toward zero. With 36 hours left, 1 + 1 = 2. With
					// 5 hours left, or 5 hours past expiry, 1 + 0 = 1. Negative results begin only
					// once more than a full day has passed.
					return 1 + (int)(remaining / MS_A_DAY);
				}
				catch (XPathException)
				{
				}
				// Reached only when the expiry text is not a valid xs:date. Clearing the features
				// means a failed License grants nothing.
				clearFeatures();
				string message2 = "Invalid expiry date found in license (serial " + getFeature("Serial") + ")";
				throw new LicenseException(message2, 2);
			}

			/// <summary>
			/// Get the value of a specified feature
			/// </summary>
			/// <param name="name">The name of the required feature</param>
			/// <returns>null if the feature is not defined in the license; otherwise the value of the licensed feature</returns>
			[MethodImpl(MethodImplOptions.Synchronized)]
			public virtual string getFeature(string name)
			{
				return features.getProperty(name);
			}

			internal void clearFeatures()
			{
				if (features != null)
				{
					features.clear();
				}
			}

			internal License(java.util.Properties property)
			{
				features = property;
			}
		}

		private sealed class CallerIdImpl : ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
