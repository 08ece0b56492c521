/*
 * Loads XML license files and checks products against a static registry of validators keyed by
 * version. A load parses the stream and picks key "7" or "5" from the licensee's version elements.
 * If the chosen validator rejects the license, every other registered validator is tried; a
 * product check does the same, starting from the current default. The validator map, current
 * default key and per-product check times are all static and guarded by one lock, so concurrent
 * load, unload and check calls run one at a time. scheduledCheck repeats a product's check only
 * after a fixed interval has passed.
 */
using System;
using com.itextpdf.licensekey.util;
using com.itextpdf.licensekey.validators;
using java.io;
using java.util;
using java.util.concurrent;
using org.w3c.dom;

namespace com.itextpdf.licensekey
{
    public class LicenseKey
    {
        /// <summary>
        /// Every static method locks this one object; C# lock is reentrant, so nested calls such as
        /// load calling initializeiTextValidators do not deadlock.
        /// </summary>
        private static object staticLock;
        /// <summary>
        /// Gap, in DateUtil relative-time units, that must be exceeded before scheduledCheck checks
        /// the same product again.
        /// </summary>
        private const long CHECK_INTERVAL = 43200000L;
        private const string ITEXT7_CERTIFICATE_RESOURCE_PATH = "com/itextpdf/licensekey/itext7.cer";
        private const string ITEXT5_CERTIFICATE_RESOURCE_PATH = "com/itextpdf/licensekey/itext5.cer";
        public const string DEFAULT_VALIDATOR = "7";
        private static Map validators;
        /// <summary>
        /// Key of the validator used by checkLicense and getLicenseeInfo; it is reassigned whenever
        /// a load or check succeeds through some validator.
        /// </summary>
        private static string currentDefault;
        /// <summary>
        /// Maps a product name, or DEFAULT for a null product, to the relative time of its last
        /// scheduled check; cleared on unload and on any failed scheduled check.
        /// </summary>
        private static Map initialTimes;
        private const string DEFAULT = "DEFAULT";

        /// <summary>
        /// Fills the registry during type initialization, so validators is already non-null before
        /// any public method runs.
        /// </summary>
        static LicenseKey()
        {
            staticLock = new java.lang.Object();
            currentDefault = "7";
            initialTimes = new ConcurrentHashMap();
            initializeiTextValidators();
        }

        /// <summary>
        /// currentDefault changes only when a validator accepts the license; if neither the chosen
        /// validator nor any fallback accepts it, the chosen validator's exception is rethrown.
        /// </summary>
        private static void loadLicenseFileInternal(InputStream licenseIs)
        {
            lock (staticLock)
            {
                // Only adds entries that are absent, so repeated loads keep the existing validator
                // instances and whatever license state they hold.
                initializeiTextValidators();
                Element element = new XmlWorker(licenseIs).getDocumentElement();
                string validatorKey = selectValidatorKey(element);
                try
                {
                    ((ILicenseKeyValidator) validators.get((object) validatorKey)).loadLicense(element);
                    currentDefault = validatorKey;
                }
                catch (LicenseKeyException)
                {
                    if (!loadUsingFallbackValidators(element, validatorKey))
                        throw;
                }
            }
        }

        /// <summary>
        /// Registers the NOOP, "7" and "5" validators when missing; the two certificate-backed
        /// validators read their certificates from embedded resource paths.
        /// </summary>
        private static void initializeiTextValidators()
        {
            lock (staticLock)
            {
                if (validators == null)
                    validators = new HashMap();
                if (!validators.containsKey((object) "NOOP"))
                    validators.put((object) "NOOP", (object) new NoOpValidator());
                CertificateWorker certificateWorker;
                if (!validators.containsKey((object) "7"))
                {
                    certificateWorker = CertificateWorker.createCertificateWorker(ITEXT7_CERTIFICATE_RESOURCE_PATH, "iText7 certificate");
                    validators.put((object) "7", (object) new LicenseKey7Validator(certificateWorker));
                }
                if (!validators.containsKey((object) "5"))
                {
                    certificateWorker = CertificateWorker.createCertificateWorker(ITEXT5_CERTIFICATE_RESOURCE_PATH, "iText5 certificate");
                    validators.put((object) "5", (object) new LicenseKey5Validator(certificateWorker));
                }
            }
        }

        /// <summary>
        /// Only the first licensee element anywhere under the root is used. With no version element
        /// it returns "5", with one it decides by prefix, and with two or more it returns "7". If
        /// no licensee element exists, it throws.
        /// </summary>
        private static string selectValidatorKey(Element root)
        {
            lock (staticLock)
            {
                NodeList elementsByTagName = root.getElementsByTagName("licensee");
                Element element = (Element) elementsByTagName.item(0);
                if (element == null)
                    throw new LicenseKeyException("Licensee element was not found.");
                NodeList nodeList = element.getElementsByTagName("version");
                if (nodeList == null || nodeList.getLength() == 0)
                    return "5";
                if (nodeList.getLength() == 1)
                {
                    string versionString = nodeList.item(0).getTextContent();
                    return selectValidatorKeyFromVersionString(versionString);
                }
                return "7";
            }
        }

        /// <summary>
        /// HashMap key order is unspecified, so which fallback wins is not fixed; NOOP is among the
        /// candidates. The loop stops at the first validator that loads without throwing.
        /// </summary>
        private static bool loadUsingFallbackValidators(Element element, string excludedKey)
        {
            lock (staticLock)
            {
                bool loaded = false;
                Iterator iterator = validators.keySet().iterator();
                while (iterator.hasNext())
                {
                    string key = (string) iterator.next();
                    if (string.Equals(key, excludedKey))
                        continue;
                    try
                    {
                        ((ILicenseKeyValidator) validators.get((object) key)).loadLicense(element);
                        loaded = true;
                        currentDefault = key;
                    }
                    catch (LicenseKeyException)
                    {
                        continue;
                    }
                    break;
                }
                return loaded;
            }
        }

        /// <summary>
        /// Prefix trace: "7.1.0" gives "7", "5.5.13" gives "5", and "8.0" or "" fall through to
        /// "7". A null version throws on StartsWith.
        /// </summary>
        private static string selectValidatorKeyFromVersionString(string versionString)
        {
            lock (staticLock)
            {
                if (isItext7VersionString(versionString))
                    return "7";
                if (isIText5VersionString(versionString))
                    return "5";
                return "7";
            }
        }

        private static bool checkLicense(LicenseKeyProduct product, bool unused) => false;

        /// <summary>
        /// A fallback that passes becomes the new default, so later checks start from it.
        /// </summary>
        private static void checkLicense(LicenseKeyProduct product)
        {
            lock (staticLock)
            {
                if (validators == null)
                    throw new LicenseKeyException("License file not loaded.");
                try
                {
                    ((ILicenseKeyValidator) validators.get((object) currentDefault)).checkLicense(product);
                }
                catch (LicenseKeyException)
                {
                    if (!checkFallbackValidators(product, currentDefault))
                        throw;
                }
            }
        }

        /// <summary>
        /// Same scan as loadUsingFallbackValidators, but it calls checkLicense, and a pass moves
        /// currentDefault to that key.
        /// </summary>
        private static bool checkFallbackValidators(LicenseKeyProduct product, string excludedKey)
        {
            lock (staticLock)
            {
                bool passed = false;
                Iterator iterator = validators.keySet().iterator();
                while (iterator.hasNext())
                {
                    string key = (string) iterator.next();
                    if (string.Equals(key, excludedKey))
                        continue;
                    try
                    {
                        ((ILicenseKeyValidator) validators.get((object) key)).checkLicense(product);
                        passed = true;
                        currentDefault = key;
                    }
                    catch (LicenseKeyException)
                    {
                        continue;
                    }
                    break;
                }
                return passed;
            }
        }

        private static bool isItext7VersionString(string versionString)
        {
            return versionString.StartsWith("7", StringComparison.Ordinal);
        }

        private static bool isIText5VersionString(string versionString)
        {
            return versionString.StartsWith("5", StringComparison.Ordinal);
        }

        public LicenseKey()
        {
        }

        /// <summary>
        /// Streams are loaded in order, so a later accepted file can change currentDefault. The
        /// first failure stops the loop, and the remaining streams are not loaded.
        /// </summary>
        public static void loadLicenseFile(InputStream[] licenseIs)
        {
            foreach (InputStream licenseIs1 in licenseIs)
                loadLicenseFile(licenseIs1);
        }

        public static void loadLicenseFile(InputStream licenseIs) => loadLicenseFileInternal(licenseIs);

        /// <summary>
        /// Only a missing file is turned into LicenseKeyException; errors raised while parsing or
        /// validating pass through unchanged.
        /// </summary>
        public static void loadLicenseFile(string pathToLicFile)
        {
            try
            {
                loadLicenseFile((InputStream) new FileInputStream(pathToLicFile));
            }
            catch (FileNotFoundException ex)
            {
                string message = java.lang.Throwable.instancehelper_getMessage(ex);
                throw new LicenseKeyException(message);
            }
        }

        /// <summary>
        /// Stops at the first missing path; files loaded before it stay loaded.
        /// </summary>
        public static void loadLicenseFile(string[] files)
        {
            foreach (string file in files)
            {
                try
                {
                    loadLicenseFile((InputStream) new FileInputStream(file));
                }
                catch (FileNotFoundException ex)
                {
                    string message = java.lang.Throwable.instancehelper_getMessage(ex);
                    throw new LicenseKeyException(message);
                }
            }
        }

        /// <summary>
        /// Validators stay registered and currentDefault is left as is; only their license state is
        /// dropped. Clearing the times makes the next scheduledCheck measure from
        /// DateUtil.getInitial again.
        /// </summary>
        public static void unloadLicenses()
        {
            lock (staticLock)
            {
                if (validators != null)
                {
                    Iterator iterator = validators.values().iterator();
                    while (iterator.hasNext())
                        ((ILicenseKeyValidator) iterator.next()).unloadLicense();
                }
                initialTimes.clear();
            }
        }

        /// <summary>
        /// Unloads just the validator mapped from the version, e.g. "5.x" unloads "5", yet clears
        /// the check times of every product.
        /// </summary>
        public static void unloadLicenseForVersion(string version)
        {
            lock (staticLock)
            {
                if (validators != null)
                {
                    string versionString = selectValidatorKeyFromVersionString(version);
                    ((ILicenseKeyValidator) validators.get((object) versionString)).unloadLicense();
                }
                initialTimes.clear();
            }
        }

        /// <summary>
        /// Reports only the current default validator, i.e. the one that last loaded or passed a
        /// check.
        /// </summary>
        public static string[] getLicenseeInfo()
        {
            lock (staticLock)
            {
                if (validators != null)
                    return ((ILicenseKeyValidator) validators.get((object) currentDefault)).getLicenseeInfo();
                throw new LicenseKeyException("License file not loaded.");
            }
        }

        /// <summary>
        /// The version string is mapped exactly as in selectValidatorKeyFromVersionString, so an
        /// unrecognised version queries validator "7".
        /// </summary>
        public static string[] getLicenseeInfoForVersion(string version)
        {
            lock (staticLock)
            {
                if (validators != null)
                {
                    string nameFromVersionString = selectValidatorKeyFromVersionString(version);
                    return ((ILicenseKeyValidator) validators.get((object) nameFromVersionString)).getLicenseeInfo();
                }
                throw new LicenseKeyException("License file not loaded.");
            }
        }

        public static string[] getProductsForVersion(string version)
        {
            lock (staticLock)
            {
                if (validators != null)
                {
                    string nameFromVersionString = selectValidatorKeyFromVersionString(version);
                    return ((ILicenseKeyValidator) validators.get((object) nameFromVersionString)).getProducts();
                }
                throw new LicenseKeyException("License file not loaded.");
            }
        }

        public static string[] getProductInfoForVersion(string version, string product)
        {
            lock (staticLock)
            {
                if (validators != null)
                {
                    string nameFromVersionString = selectValidatorKeyFromVersionString(version);
                    return ((ILicenseKeyValidator) validators.get((object) nameFromVersionString)).getProductInfo(product);
                }
                throw new LicenseKeyException("License file not loaded.");
            }
        }

        /// <summary>
        /// Baseline is the product's stored time or, if none, the relative initial time. Trace with
        /// baseline 0: at 43,200,001 the check runs; at exactly 43,200,000 it is skipped, because
        /// the test is strict. Inside the interval the call returns without checking.
        /// </summary>
        public static void scheduledCheck(LicenseKeyProduct product)
        {
            lock (staticLock)
            {
                string string1 = product != null ? product.getProductName() : DEFAULT;
                long relativeTime1;
                if (initialTimes.containsKey((object) string1))
                    relativeTime1 = ((java.lang.Long) initialTimes.get((object) string1)).longValue();
                else
                    relativeTime1 = DateUtil.getRelativeTime(DateUtil.getInitial());
                long relativeTime2 = DateUtil.getRelativeTime(DateUtil.getCurrent());
                if (relativeTime2 - relativeTime1 > CHECK_INTERVAL)
                {
                    // Storing the new time before checking means a passing check is not repeated
                    // until another full interval has passed.
                    initialTimes.put((object) string1, (object) java.lang.Long.valueOf(relativeTime2));
                    try
                    {
                        checkLicense(product);
                    }
                    catch (LicenseKeyException)
                    {
                        // Clearing every product's time, not just this one, resets all baselines
                        // to the initial time, so the next call for any product is measured from
                        // that initial time again.
                        initialTimes.clear();
                        throw;
                    }
                }
            }
        }
    }
}
