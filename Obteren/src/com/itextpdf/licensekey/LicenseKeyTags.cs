/*
 * Defines the string names used to read and write license key elements and their fields: the
 * license, the licensee, nested products, and features that come with a product. It also holds
 * default platform and version values, a fixed set of volume-style license types, and short tags
 * that select a validator. Everything is a compile-time constant apart from the static
 * VOLUME_TYPES set.
 */
using System;
using com.itextpdf.licensekey.util;
using java.security;
using java.util;
namespace com.itextpdf.licensekey
{
    public class LicenseKeyTags : java.lang.Object
    {
        public const String LICENSE_ELEMENT_NAME = "license";
        public const String LICENSE_ISSUER = "issuer";
        public const String LICENSE_DATE = "date";
        public const String LICENSE_LIB_VERSION = "library";

        // directly in xml
        public const String LICENSEE_ELEMENT_NAME = "licensee";
        /// <summary>
        /// "name" is also the value of PRODUCT_NAME and FEATURE_NAME, so the element that encloses
        /// a field decides which name it is.
        /// </summary>
        public const String LICENSEE_NAME = "name";
        public const String LICENSEE_EMAIL = "email";
        public const String LICENSEE_COMPANY = "company";
        public const String LICENSEE_KEY = "key";
        public const String LICENSEE_TYPE = "licensetype";
        public const String LICENSEE_SUBTYPE = "deploymenttype";
        public const String LICENSEE_PRODUCER_LINE = "producer";
        public const String LICENSEE_COMMENT = "comment";
        public const String LICENSEE_EXPIRE = "expire";
        public const String LICENSEE_SIGNATURE = "signature";
        public const String LICENSEE_VERSION = "version";
        public const String LICENSEE_ACCESS = "access";
        public const String LICENSEE_SECRET = "secret";

        public const String STANDALONE_LICENSEE_TYPE = "standalone";

        // nested
        public const String PRODUCT_ELEMENT_NAME = "product";
        public const String PRODUCT_NAME = "name";
        public const String PRODUCT_MAJOR = "major";
        public const String PRODUCT_MINOR = "minor";
        /// <summary>
        /// These four product tags have the same values as their licensee counterparts
        /// ("licensetype", "deploymenttype", "expire", "signature"), so they can only be told apart
        /// by the enclosing product element.
        /// </summary>
        public const String PRODUCT_TYPE = "licensetype";
        public const String PRODUCT_SUBTYPE = "deploymenttype";
        public const String PRODUCT_EXPIRE = "expire";
        public const String PRODUCT_PLATFORM = "platform";
        public const String PRODUCT_SIGNATURE = "signature";

        // Feature element arrives with Product element and can be placed directly into LicenseKeyContent.LICENSE_KEY_PARAMS
        public const String FEATURE_ELEMENT_NAME = "feature";
        public const String FEATURE_NAME = "name";
        public const String FEATURE_VERSION = "version";

        // Optionnaly for AGPL/OEM license
        public const String DEFAULT_PLATFORM = "java";

        /// <summary>
        /// The two defaults take different forms, "7.0" and "5", so any exact string match has to
        /// use each form as written.
        /// </summary>
        public const String DEFAULT_7_VERSION = "7.0";
        public const String DEFAULT_5_VERSION = "5";

        // Volume 
        public const String VOLUME_TYPE = "volume";
        public const String CAPACITY_RENTAL_TYPE = "capacityRental";
        /// <summary>
        /// The set holds exactly the two values "volume" and "capacityRental", so a type string is
        /// counted as volume only if it matches one of them exactly, including case.
        /// </summary>
        public static Set VOLUME_TYPES = CollectionUtil.unmodifiableSet(
            new HashSet(CollectionUtil.asList(new String[]
                {
                    VOLUME_TYPE, CAPACITY_RENTAL_TYPE
                })));

        /// <summary>NOOP validator.</summary>
        public const String NOOP_VALIDATOR_TAG = "NOOP";

        /// <summary>iText 7 error validator.</summary>
        public const String ITEXT7_VALIDATOR_TAG = "7";

        /// <summary>iText 5 error validator.</summary>
        public const String ITEXT5_VALIDATOR_TAG = "5";
    }
}
