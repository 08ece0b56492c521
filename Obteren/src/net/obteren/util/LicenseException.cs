using IKVM.Attributes;

using net.obteren.env;

using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace net.obteren.util
{
    /// <summary>
    /// Holds a numeric cause, one of the constants below, next to a message built from it. getType
    /// returns the cause given to the constructor.
    /// </summary>
    [Serializable]
    public class LicenseException : ObterenRuntimeException
    {
        /// <summary>The license key was not specified.</summary>
        public const int NO_KEY = 1;
        /// <summary>The license key was not valid.</summary>
        public const int BAD_KEY = 2;
        /// <summary>The license key was no longer valid.</summary>
        public const int EXPIRED_KEY = 3;
        /// <summary>The limited server surpased the limit.</summary>
        public const int DAILY_LIMIT = 4;
        /// <summary> The limited server only allowed 1 request at a time.</summary>
        public const int DEV_LIMIT = 5;
        /// <summary>The properties file was not found.</summary>
        public const int NO_PROP_FILE = 6;
        /// <summary>The xml in the license file is malformed.</summary>
        public const int BAD_XML = 7;
        /// <summary>The license date does not exist (month > 12) .</summary>
        public const int BAD_DATE = 8;
        /// <summary>There was no license entry in the properties file.</summary>
        public const int NO_PROP = 9;
        /// <summary>Using an IP address not listed in the key.</summary>
        public const int UNKNOWN_IP = 10;
        /// <summary>Your license is not valid for this version.</summary>
        public const int LATER_VERSION = 11;
        /// <summary>This license cannot be used on the first of each month</summary>
        public const int DEMO_VERSION = 12;
        /// <summary>This license is for a different product</summary>
        public const int WRONG_PRODUCT = 13;
        /// <summary>Running on more machines than licensed for.</summary>
        public const int TOO_MANY_MACHINES = 14;
        /// <summary>An unknown error occured during license testing.</summary>
        public const int UNKNOWN_ERROR = 15;
        /// <summary>The license has been revoked.</summary>
        public const int REVOKED = 16;
        /// <summary>Running on more cores than licensed for.</summary>
        public const int TOO_MANY_CORES = 17;
        /// <summary>Your license is for a different template file type (Word, Excel, Powerpoint, etc).</summary>
        public const int WRONG_TEMPLATE = 18;
        /// <summary>This version of ObriTro may only be used by a licensed OEM.</summary>
        public const int OEM = 19;
        /// <summary>Could not initialize ObriTro previously due to previous error.</summary>
        public const int PREVIOUS_ERROR = 20;
        /// <summary>Running on more threads than licensed for.</summary>
        public const int TOO_MANY_THREADS = 21;
        /// <summary>Only one application can run when in thread limited mode.</summary>
        public const int ONE_APP_IN_THREAD_MODE = 22;
        /// <summary>Could not contact the license server.</summary>
        public const int FAILED_TO_CONTACT_LICENSE_SERVER = 23;
        /// <summary>The license server refused to issue a license.</summary>
        public const int REFUSED_LICENSE_SERVER = 24;
        /// <summary>Your license is for a different output report format type (Word, Excel, Powerpoint, etc).</summary>
        public const int WRONG_OUTPUT_FORMAT = 25;
        /// <summary>The XML used for a license request is incorrect.</summary>
        public const int PHONE_HOME_INCORRECT_FORMAT = 26;
        /// <summary>Could not connect to the license server for license approval.</summary>
        public const int PHONE_HOME_CANT_CONNECT = 27;
        /// <summary>The license server disallowed this report.</summary>
        public const int PHONE_HOME_SERVER_UNHAPPY = 28;
        /// <summary>This is not an engine license</summary>
        public const int CALL_STACK_NOT_FOUND = 29;
        /// <summary>local-report-usage-server URL is not set in properties</summary>
        public const int LOCAL_REPORT_USAGE_SERVER_NOT_SET = 30;
        /// <summary>local-report-usage-server URL is not online (for 72hrs)</summary>
        public const int LOCAL_REPORT_USAGE_SERVER_NOT_ONLINE = 31;
        /// <summary>PDF/A output requires a production license.</summary>
        public const int PDF_A_REQUIRES_PRODUCTION_LICENSE = 32;

        /// <summary>The Exception cause number, one of the declared NO_KEY, BAD_KEY etc.</summary>
        private int type;

        /// <summary>Gets the Exception cause number, one of the declared NO_KEY, BAD_KEY etc. </summary>
        public virtual int getType() => type;

        /// <summary>
        /// The cause picks the fixed text and message adds detail. For example, (2, "ABC") gives
        /// "Bad license key ABC".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {160, 91, 239, 159, 77, 231, 160, 180, 103})]
        public LicenseException(int cause, string message) : base(createMessage(cause, message))
        {
            this.type = 0;
            this.type = cause;
        }

        /// <summary>
        /// With no detail, cause 1 gives "No license key " with a trailing space.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {160, 80, 239, 159, 88, 231, 160, 169, 103})]
        public LicenseException(int cause)
            : base(createMessage(cause, null))
        {
            this.type = 0;
            this.type = cause;
        }

        /// <summary>
        /// The argument order differs from the other constructors: message first, type last. The
        /// inner exception is kept as the cause.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {160, 103, 240, 159, 65, 231, 160, 192, 103})]
        public LicenseException(string message, global::System.Exception cause, int type)
            : base(createMessage(type, message), cause)
        {
            this.type = 0;
            this.type = type;
        }

        /// <summary>
        /// Maps a cause code to readable text. The case labels are raw numbers that must match the
        /// constants above; a code without a case gets the "License violation" text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
        160, 121, 99, 103, 159, 110, 157, 157, 157, 157, 157, 157, 134, 157, 157, 134,
        134, 159, 8, 157, 159, 18, 157, 134, 157, 157, 157, 157, 198, 134, 134, 157,
        157, 157, 157, 134, 134, 134 })]
        private static string createMessage(int cause, string message)
        {
            // Null detail becomes empty so null is never printed. Cases that end with message then
            // have a trailing space.
            if (message == null)
                message = "";
            switch (cause)
            {
                case 1:
                    return $"No license key {message}";
                case 2:
                    return $"Bad license key {message}";
                case 3:
                    return $"Expired license key {message}";
                case 4:
                    return $"Surpassed the limited server daily limit {message}";
                case 5:
                    return $"Only allowed 1 request at a time using this server {message}";
                case 6:
                    return $"The properties file was not found {message}";
                case 7:
                    // Causes 7, 10, 11, 16, 19, 20, 22, 30, 31 and 32 ignore message entirely.
                    return "The xml in the license file is malformed";
                case 8:
                    return $"The expiration date does not exist (ie month > 12) {message}";
                case 9:
                    return $"There was no license entry in the properties file {message}";
                case 10:
                    return "Using an IP address not listed in the key";
                case 11:
                    return "Your license is not valid for this version";
                case 12:
                    // Here message lands mid-sentence, so "day" gives "...the first day of each
                    // month".
                    return $"This license cannot be used on the first {message} of each month";
                case 13:
                    // message is expected to name the product the license is actually for.
                    return $"This license is for the Obteren product: {message}";
                case 14:
                    // The host address is read from SystemWrapper each time this message is built
                    // and appears before the detail.
                    return $"Running on more machines than licensed for. Check the Store to see which machines are using the current license key. This server:{SystemWrapper.getHostAddress()}; {message}";
                case 15:
                    return $"License error: {message}";
                case 16:
                    return "This license has been revoked";
                case 17:
                    // message should be the licensed maximum. For example, "8" gives "...maximum
                    // of 8".
                    return $"Running on more cores than licensed for. License good for maximum of {message}";
                // The cases are not in numeric order: 21 follows 17 and 25 follows 18 because
                // their texts match.
                case 21:
                    return $"Running on more threads than licensed for. License good for maximum of {message}";
                case 18:
                    return $"Your license is for a different template file type {message}";
                case 25:
                    return $"Your license is for a different output report format type {message}";
                case 19:
                    return "This version of ObriTro may only be used by a licensed OEM";
                case 20:
                    return "Could not initialize ObriTro previously due to previous error";
                case 22:
                    return "When running in thread limited mode, you can only run one application.";
                case 26:
                    return $"The XML used for a license request is incorrect. {message}";
                case 27:
                    return $"Can't connect to the license server for approval. {message}";
                case 28:
                    return $"The license server disallowed this report because {message}";
                case 29:
                    return $"This is not an engine license. Call stack: {message}";
                case 30:
                    return "The local-report-usage-server URL is not set in your properties.";
                case 31:
                    return "The local-report-usage-server URL has been offline over the allowed limit (72 hours). Check the URL in your properties is correct and the server is running.";
                case 32:
                    // The text explains the demo restriction so callers can act on it without
                    // looking up the code.
                    return "Cannot generate PDF/A output with a demo license or without a license. Demo and unlicensed output is encrypted/protected, and PDF/A does not allow encrypted PDFs. Use a production tier license key to generate PDF/A.";
                default:
                    // Any code outside 1 to 32, including 0, gives "License violation " followed
                    // by the detail.
                    return $"License violation {message ?? "{unknown}"}";
            }
        }

        /// <summary>
        /// Used by .NET serialization only and hidden from Java callers.
        /// </summary>
        [HideFromJava]
        protected LicenseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
