/*
 * Finds a license key by trying several sources in turn, then decides whether to return it as is
 * or with a converted key added. A non-empty injected static string wins outright. Otherwise the
 * "license" property, the "api-key" property, the wr.license system property and a registry value
 * are consulted, each only under its own conditions. The application name read from ObriTro and
 * whether the registry was used decide which conversion applies.
 */
using util = net.obteren.util;

namespace net.obteren.env
{
	public class KeyWrapper : global::java.lang.Object
	{
		/// <summary>
		/// When set to a non-empty string, getLicense parses it and returns that result
		/// immediately, skipping every other source and every conversion.
		/// </summary>
		public static global::System.String InjectedLicenseKey;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
    159,
    165,
    107,
    98,
    98,
    98,
    163,
    116,
    216,
    108,
    110,
    115,
    99,
    106,
    100,
    226,
    69,
    108,
    113,
    170,
    114,
    117,
    150,
    113,
    110,
    211,
    142,
    113,
    180,
    103,
    110,
    132,
    120,
    135,
    141,
    110,
    132,
    120,
    199,
    110,
    115,
    226,
    70,
    99,
    162,
    106,
    100,
    162,
    109,
    108,
    110,
    101,
    140,
    109,
    172
})]
		public static util.LicenseKey getLicense()
		{
			global::System.String applicationName = net.obteren.xmlreport.ObriTro.getProperty("wr.application");
			util.LicenseKey license = null;
			// These three act as 0/1 flags that choose which conversion is applied after all
			// sources have been read.
			int legacyReg = 0;
			int engine = 0;
			int javelin = 0;
			if (net.obteren.env.KeyWrapper.InjectedLicenseKey != null && java.lang.String.instancehelper_length(net.obteren.env.KeyWrapper.InjectedLicenseKey) > 0)
			{
				return util.LicenseKey.getLicense(new global::java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(net.obteren.env.KeyWrapper.InjectedLicenseKey)), applicationName);
			}
			global::System.String file = net.obteren.xmlreport.ObriTro.getProperty("license");
			if (file != null && java.lang.String.instancehelper_length(file) > 0)
			{
				license = util.LicenseKey.getLicense(new global::java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(file)), applicationName);
				if (license != null)
				{
					// A license from the "license" property is returned early only if getExKey(1,
					// 2) finds a key in it; otherwise it stays the candidate and later sources may
					// replace it.
					util.LicenseKey.Key ek = license.getExKey(1, 2);
					if (ek != null)
					{
						return license;
					}
				}
			}
			file = net.obteren.xmlreport.ObriTro.getProperty("api-key");
			// The api-key string is used only when no license was parsed above, and it is wrapped
			// directly rather than parsed.
			if (license == null && file != null && java.lang.String.instancehelper_length(file) > 0)
			{
				license = new util.LicenseKey(file, null, applicationName);
			}
			if (applicationName != null && java.lang.String.instancehelper_length(applicationName) > 0)
			{
				engine = ((applicationName == null || !java.lang.String.instancehelper_equals(applicationName, "RESTfulEngine")) ? 0 : 1);
				javelin = ((applicationName == null || !java.lang.String.instancehelper_equals(applicationName, "javelin")) ? 0 : 1);
				// The wr.license system property, when non-empty, replaces any license found so
				// far; it is read only when an application name is configured.
				global::System.String contents = global::java.lang.System.getProperty("wr.license", "");
				if (contents != null && java.lang.String.instancehelper_length(contents) > 0)
				{
					license = util.LicenseKey.getLicense(new global::java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(contents)), applicationName);
				}
			}
			// The registry is consulted only when nothing was found or the result is just an API
			// key. It reads the License value under the subkey named by wr.registry, trying
			// CurrentUser before LocalMachine.
			if (license == null || license.isJustApiKey())
			{
				global::System.String regKey = global::java.lang.System.getProperty("wr.registry", "");
				if (regKey != null && java.lang.String.instancehelper_length(regKey) > 0)
				{
					global::System.String xml = "";
					global::Microsoft.Win32.RegistryKey key = global::Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regKey);
					if (key != null)
					{
						xml = (global::System.String)key.GetValue("License", (object)"");
						key.Close();
					}
					if (xml == null || java.lang.String.instancehelper_length(xml) == 0)
					{
						key = global::Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regKey);
						if (key != null)
						{
							xml = (global::System.String)key.GetValue("License", (object)"");
							key.Close();
						}
					}
					if (xml != null && java.lang.String.instancehelper_length(xml) > 0)
					{
						license = util.LicenseKey.getLicense(new global::java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(xml)), applicationName);
						// Records that the license came from the registry, which enables the
						// conversion for getExKey(2, 2) below.
						legacyReg = 1;
					}
				}
			}
			if (license == null)
			{
				return null;
			}
			// A license that already holds getExKey(1, 2) is returned as is. Otherwise the first
			// matching case wins: RESTfulEngine with key 7, then javelin with key 4, then a
			// registry license with key 2. For example, a registry license holding only key 2
			// returns addConvertedLicenseKey(2, 1, false).
			util.LicenseKey.Key key_2 = license.getExKey(1, 2);
			if (key_2 != null)
			{
				return license;
			}
			if (engine != 0 && license.getExKey(7, 2) != null)
			{
				return license.addConvertedLicenseKey(7, 1, false);
			}
			if (javelin != 0 && license.getExKey(4, 2) != null)
			{
				TRAP.trap();
				return license.addConvertedLicenseKey(4, 1, false);
			}
			if (legacyReg != 0 && license.getExKey(2, 2) != null)
			{
				return license.addConvertedLicenseKey(2, 1, false);
			}
			// A license that matches no case is returned unchanged.
			return license;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)11)]
		public KeyWrapper()
		{
		}
	}
}
