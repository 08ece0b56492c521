using global::net.obteren.env;
using global::net.obteren.util;
using global::net.obteren.util.offlinelicense;
using Xunit;

namespace Tests.Engine
{
    // The licence check stays in force: no licence text, key, API key or usage server passes it.
    public class LicenceTests
    {
        private static int Refusal(System.Action check)
        {
            return Assert.Throws<LicenseException>(check).getType();
        }

        [Fact]
        public void EveryLicenceIsRefused()
        {
            // no key anywhere: report setup finds none
            Assert.Equal(LicenseException.NO_KEY, Refusal(() => LicenseKeyWrapper.getLicense()));
            // a licence text, read directly or injected at run time, cannot be verified
            Assert.Equal(LicenseException.BAD_KEY, Refusal(() => LicenseKey.getLicense(new java.io.ByteArrayInputStream(System.Text.Encoding.UTF8.GetBytes("<License/>")), null)));
            try
            {
                global::net.obteren.xmlreport.ProcessReport.applyLicenseKey("<License/>");
                Assert.Equal(LicenseException.BAD_KEY, Refusal(() => LicenseKeyWrapper.getLicense()));
            }
            finally
            {
                KeyWrapper.InjectedLicenseKey = null;
            }
            // an API key is authorized by the licence server, which refuses it
            Assert.Equal(LicenseException.PHONE_HOME_SERVER_UNHAPPY, Refusal(() => LicenseKeyWrapper.getLicense(new LicenseKey("api-key", null, null))));
            // a local report-usage server is never online
            Assert.Equal(LicenseException.LOCAL_REPORT_USAGE_SERVER_NOT_ONLINE, Refusal(() => new OfflineLicenseServerClient("http://127.0.0.1:1/").checkServerStatus()));
        }
    }
}
