namespace TalbeRix.net.obteren.datasource.salesforce.mock
{
    using System;
    using global::net.obteren.env.mockhelper;
    using ikvm.extensions;
    using log4net;
    using TalbeRix.SalesForce;

    /// <summary>
    ///     A mocking class for SalesForce queries that uses a pre-recorded mock file (instead of forcing a real connection).
    /// </summary>
    internal class MockSalesForceDataSource : SFDataSourceProvider
    {
        /// <summary>
        ///     The location of the mock recording file.
        /// </summary>
        public static readonly string SALESFORCE_RECORDING_FILE =
            MockHttpServer.getMockRecordingDir() + "/salesforce-soap-recordings.xml";

        private static readonly ILog log = LogManager.GetLogger(typeof(MockSalesForceDataSource));

        /// <summary>
        ///     Mock HTTP server that hosts the recorded responses
        /// </summary>
        private static MockHttpServer mockServer;

        /// <summary>
        ///     Creates a SalesForce connection instance that records connection interactions.
        /// </summary>
        /// <param name="username">The username we are connecting to SalesForce as.</param>
        /// <param name="password">The password we are connecting to SalesForce as.</param>
        /// <param name="securitytoken">The security token for the user we are connecting to SalesForce as.</param>
        /// <param name="recordingOn">The state of recording.</param>
        public MockSalesForceDataSource(string username, string password, string securitytoken, bool recordingOn)
            : base(username, password, securitytoken, true)
        {
            this.startMockServer();

            LoginResult loginResult = new LoginResult();
            // Points the SOAP binding at the local playback server on the API path that the
            // recording was made against.
            string serverUrl = "http://localhost:" + mockServer.getPortNumber() + "/" + "services/Soap/u/35.0";

            try
            {
                // No login call is made, so the binding keeps this URL with no session header. The
                // recorded responses must not depend on one.
                this.binding_.Url = serverUrl;
            }
            catch (Exception ex)
            {
                ex.printStackTrace();
            }

            // In PLAYBACK mode, we don't need to login!
        }

        /// <summary>
        ///     Sub routine that starts the mock server that hosts the pre-recorded responses.
        /// </summary>
        private void startMockServer()
        {
            // we don't have to keep spinning threads
            if (mockServer != null)
            {
                return;
            }

            try
            {
                mockServer = new MockHttpServer();
                mockServer.setPlaybackFile(SALESFORCE_RECORDING_FILE);
                mockServer.start();
            }
            catch (Exception e)
            {
                // A failure is only logged, so mockServer stays null, and the constructor will
                // then fail when it reads the port number.
                log.Error("Could not start salesforce mock http server.");
                e.printStackTrace();
            }
        }
    }
}
