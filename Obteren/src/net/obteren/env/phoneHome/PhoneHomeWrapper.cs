/*
 * Sends a license query to a server and parses the reply into a TinyDocument. The static
 * constructor lets the properties "scout-url" and "scout-timeout" replace the default server
 * address and WAIT_TIME. Callers first call beginLicenseQuery, which wraps the ServerComm async
 * state in a PhoneHomeConnection. They then pass that handle to waitForLicenseQuery, which blocks
 * for the reply text and loads it. Failures in either step are rethrown as LicenseException with
 * code 27, carrying the original message and cause.
 */
using System;
using System.Text;
using net.obteren.util;
using net.obteren.morph;

namespace net.obteren.env.phoneHome {

    public class PhoneHomeWrapper : java.lang.Object {
        public static string phoneHomeUri = "https://license-server.example";

        public static int WAIT_TIME = 30000;

        /// <summary>
        /// Runs once before the class is first used; a missing or empty property leaves the default
        /// in place, and a set value is trimmed of whitespace.
        /// </summary>
        static PhoneHomeWrapper() {
            string wtime = ObterenWrapper.getProperty("scout-url");
            if (wtime != null && wtime.Length > 0)
                phoneHomeUri = wtime.Trim();

            wtime = ObterenWrapper.getProperty("scout-timeout");
            if (wtime != null && wtime.Length > 0) {
                try {
                    // A non-integer value throws NumberFormatException, so WAIT_TIME keeps 30000.
                    WAIT_TIME = java.lang.Integer.parseInt(wtime.Trim());
                } catch (java.lang.NumberFormatException) {
                    // ignore
                }
            }
        }

        /**  Start a license query.
         *
         * @return connection object to use in waitForLicenseQuery.
         */
        public static PhoneHomeConnection beginLicenseQuery(string phoneHomeUri, string poststr) {
            try {
                // The phoneHomeUri parameter shadows the static field, so the address used is the
                // caller's argument.
                return new PhoneHomeConnection(ServerComm.BeginLicenseQuery(phoneHomeUri, poststr));
            } catch (System.Exception e) {
                throw new LicenseException(e.Message, e, 27);
            }
        }

        /**  Wait for the license query to complete.
         * The user will wait until the response comes back.
         *
         * @return the parsed server reply
         */
        public static net.obteren.env.xml.TinyDocument waitForLicenseQuery(PhoneHomeConnection phwphc) {
            try {
                string reply = ServerComm.WaitForLicenseQuery(phwphc.asyncState);
                // The reply string is turned into UTF-8 bytes because TinyDocument.load reads from
                // a byte stream.
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                return net.obteren.env.xml.TinyDocument.load(new java.io.ByteArrayInputStream(bytes));
            } catch (java.lang.Exception e) {
                throw new LicenseException(e.getMessage(), e, 27);
            } catch (System.Exception e) {
                throw new LicenseException(e.Message, e, 27);
            }
        }

        /// <summary>
        /// Opaque handle that carries the async state from beginLicenseQuery to
        /// waitForLicenseQuery; its constructor is internal, so only this assembly creates one.
        /// </summary>
        public class PhoneHomeConnection : java.lang.Object {
            internal ServerComm.AsyncState asyncState;

            internal PhoneHomeConnection(ServerComm.AsyncState a) {
                asyncState = a;
            }
        }
    }
}
