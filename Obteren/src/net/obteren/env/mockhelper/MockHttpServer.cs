/*
 * Runs an embedded Jetty server that answers every request with a canned XML response chosen from
 * a list of request-matcher and response entries. Entries come from a playback file through
 * setPlaybackFile, which uses readPlaybackFile, or are given directly through setEntries. For each
 * request the handler stores the body in requestBody, getMockResponseData picks the first entry
 * whose matcher occurs in that body, and it swaps the recorded localhost URL for the live one. The
 * handler then writes the result with status 200. The server field is only set inside start, so
 * getPortNumber and stop need start to have been called first.
 */
using org.eclipse.jetty.server.handler;

namespace net.obteren.env.mockhelper {
    public class MockHttpServer : java.lang.Object {
        public const string REQUEST_START_CODE = "REQUEST:";
        public const string RESPONSE_START_CODE = "RESPONSE:";
        public const string END_REQUEST_CODE = "ENDREQUEST";
        private org.eclipse.jetty.server.Server server;
        private string responseBody;
        private string requestBody;
        /// <summary>
        /// Port written into recorded responses; getMockResponseData rewrites URLs carrying it to
        /// the live port.
        /// </summary>
        private int recordingPlaceHolderPort;
        [IKVM.Attributes.SignatureAttribute("Ljava/util/List<Lnet/windward/env/mockhelper/MockHttpServer$RequestMatchEntry;>;")]
        private java.util.List requestMatchEntries;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 77, 159, 4, 113, 127, 1, 127, 52, 131,
                    133 })]
        public virtual string getMockResponseData() {
            // Uses the body stored by the handler just before this call, so it reflects the
            // request currently being served.
            java.util.Iterator i = this.requestMatchEntries.iterator();
            while (i.hasNext()) {
                net.obteren.env.mockhelper.MockHttpServer.RequestMatchEntry requestMatchEntry = ((net.obteren.env.mockhelper.MockHttpServer.RequestMatchEntry)i.next());
                if (requestMatchEntry.matchesRequest(this.requestBody)) {
                    string recordedUrl = new java.lang.StringBuilder().append("http://localhost:").append(this.recordingPlaceHolderPort).toString();
                    string actualUrl = new java.lang.StringBuilder().append("http://localhost:").append(this.getPortNumber()).toString();
                    return requestMatchEntry.response.Replace(recordedUrl, actualUrl);
                }
            }
            // No match still yields a 200 response, with an empty body.
            return "";
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                    "java.io.IOException"})]
        [IKVM.Attributes.SignatureAttribute("(Ljava/lang/String;)Ljava/util/List<Lnet/windward/env/mockhelper/MockHttpServer$RequestMatchEntry;>;")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 11, 107, 119, 102, 134, 98, 127, 3, 110,
                    103, 99, 127, 17, 145, 102, 127, 28, 110, 159, 28, 127, 28, 104, 101, 110, 127, 32, 98, 136, 101
                })]
        public static java.util.List readPlaybackFile(string str) {
            // readAllLines strips line terminators, so multi-line responses are later joined with
            // no separators between lines.
            java.util.List list = java.nio.file.Files.readAllLines(java.nio.file.Paths.get(str, new string[0]), java.nio.charset.StandardCharsets.UTF_8);
            java.util.List arrayList = new java.util.ArrayList();
            net.obteren.env.mockhelper.MockHttpServer.RequestMatchEntry requestMatchEntry = new net.obteren.env.mockhelper.MockHttpServer.RequestMatchEntry();
            // While true, each line is appended to the current response; only a line starting with
            // END_REQUEST_CODE ends this mode.
            bool readingResponse = false;
            java.util.Iterator i = list.iterator();
            while (i.hasNext()) {
                string line = ((string)i.next());
                // Checked first, so the end marker closes a response even in reading mode; in
                // reading mode, a line starting with REQUEST_START_CODE is appended to the
                // response text instead of starting a new entry.
                if (java.lang.String.instancehelper_startsWith(line, END_REQUEST_CODE)) {
                    readingResponse = false;
                }
                else if (readingResponse) {
                    requestMatchEntry.response = new java.lang.StringBuilder().append(requestMatchEntry.response).append(line).toString();
                }
                else if (java.lang.String.instancehelper_startsWith(line, REQUEST_START_CODE)) {
                    // Each request line starts a fresh entry; an entry with no following response
                    // line is never added to the list.
                    requestMatchEntry = new net.obteren.env.mockhelper.MockHttpServer.RequestMatchEntry();
                    // Replace removes every occurrence of the marker, not only the leading one.
                    string matcher = line.Replace(REQUEST_START_CODE, "");
                    if (java.lang.String.instancehelper_startsWith(matcher, "<m:")) {
                        // Removes every "m:" in the line, so "<m:Query><m:Id>" becomes
                        // "<Query><Id>".
                        matcher = matcher.Replace("m:", "");
                    }
                    // ">=" in recorded text is rewritten to "&gt;=" so that it can match how the
                    // request body encodes it.
                    matcher = matcher.Replace(">=", "&gt;=");
                    requestMatchEntry.requestMatcher = matcher;
                }
                else if (java.lang.String.instancehelper_startsWith(line, RESPONSE_START_CODE)) {
                    requestMatchEntry.response = line.Replace(RESPONSE_START_CODE, "");
                    readingResponse = true;
                    // The entry is added when its first response line is read; later lines still
                    // reach it through the shared reference.
                    arrayList.add(requestMatchEntry);
                }
            }
            return arrayList;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 51, 108, 115 })]
        protected internal virtual void configureServer() {
            // Port 0 lets the operating system pick a free port; getPortNumber reads the port
            // actually bound.
            org.eclipse.jetty.server.Server server = new org.eclipse.jetty.server.Server(0);
            this.server = server;
            server.setHandler(this.getMockHandler());
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                    "java.lang.Exception"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 47, 109 })]
        private void startServer() {
            this.server.start();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 57, 231, 76 })]
        public virtual org.eclipse.jetty.server.Handler getMockHandler() {
            global::net.obteren.env.mockhelper.MockHttpServer.MockHandler abstractHandler = new global::net.obteren.env.mockhelper.MockHttpServer.MockHandler(this);
            return abstractHandler;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)41)]
        public virtual int getPortNumber() {
            // A server built with a port number has a single ServerConnector, which is why the
            // first connector is cast to it.
            return ((org.eclipse.jetty.server.ServerConnector)(object)this.server.getConnectors()[0]).getLocalPort();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 179, 232, 60, 139, 171 })]
        public MockHttpServer() {
            // Default placeholder, used unless setRecordingPlaceHolderPort is called; starting
            // with an empty list means no request matches until entries are loaded.
            this.recordingPlaceHolderPort = 1337;
            this.requestMatchEntries = new java.util.ArrayList();
        }
        public virtual void setRecordingPlaceHolderPort(int i) {
            this.recordingPlaceHolderPort = i;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 0, 190, 2, 97, 159, 10 })]
        public virtual void setPlaybackFile(string str) {
            try {
                // Replaces any entries set earlier, so a later call to this method or to
                // setEntries wins.
                this.requestMatchEntries = global::net.obteren.env.mockhelper.MockHttpServer.readPlaybackFile(str);
            } catch (java.io.IOException iOException) {
                // On a read failure the message is only printed and the previous entries stay in
                // place.
                global::java.lang.System.@out.println(new java.lang.StringBuilder().append("Existing db file non existant or other issue: ").append(java.lang.Throwable.instancehelper_getMessage(iOException)).toString());
            }
        }
        [IKVM.Attributes.SignatureAttribute("(Ljava/util/List<Lnet/windward/env/mockhelper/MockHttpServer$RequestMatchEntry;>;)V")]
        public virtual void setEntries(java.util.List l) {
            this.requestMatchEntries = l;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                    "java.lang.Exception"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 42, 102, 104 })]
        public virtual void start() {
            // configureServer must run first because startServer uses the server it creates.
            this.configureServer();
            this.startServer();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                    "java.lang.Exception"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 73, 109 })]
        public virtual void stop() {
            this.server.stop();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 113, 102, 109, 123 })]
        public static string getMockRecordingDir() {
            // Relative to the working directory; falls back to the parent directory when the path
            // is missing there.
            string text = "test/files/mock-dbs";
            if (!new java.io.File(text).exists()) {
                text = new java.lang.StringBuilder().append("../").append(text).toString();
            }
            return text;
        }
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [IKVM.Attributes.EnclosingMethodAttribute((string)null, "getMockHandler", "()Lorg.eclipse.jetty.server.Handler;")]
        internal class MockHandler : org.eclipse.jetty.server.handler.AbstractHandler {
            [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)4112)]
            internal net.obteren.env.mockhelper.MockHttpServer owner;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTableAttribute((ushort)107)]
            internal MockHandler(net.obteren.env.mockhelper.MockHttpServer owner) {
                this.owner = owner;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.ThrowsAttribute(new string[] {
                        "java.io.IOException",
                        "javax.servlet.ServletException"})]
            [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 60, 123, 124, 119, 108, 108, 119, 105
                        })]
            public override void handle(string target, org.eclipse.jetty.server.Request baseRequest, javax.servlet.http.HttpServletRequest httpRequest, javax.servlet.http.HttpServletResponse httpResponse) {
                // When baseRequest is not a Jetty Request, the request is taken from the current
                // connection's channel instead.
                org.eclipse.jetty.server.Request request = (!(baseRequest is org.eclipse.jetty.server.Request)) ? global::org.eclipse.jetty.server.HttpConnection.getCurrentConnection().getHttpChannel().getRequest() : baseRequest;
                // Reads the whole body as UTF-8 before matching, because getMockResponseData reads
                // requestBody rather than taking the body as an argument.
                this.owner.requestBody = global::org.apache.commons.io.IOUtils.toString(request.getInputStream(), "utf-8");
                this.owner.responseBody = this.owner.getMockResponseData();
                httpResponse.setStatus(200);
                httpResponse.setContentType("text/xml;charset=utf-8");
                global::org.apache.commons.io.IOUtils.write(this.owner.responseBody, httpResponse.getOutputStream());
                // Marks the request handled so Jetty treats the exchange as complete.
                request.setHandled(true);
            }
        }
        /// <summary>
        /// One playback pair: a fragment to look for in a request body and the response text to
        /// return for it.
        /// </summary>
        public class RequestMatchEntry : java.lang.Object {
            public string requestMatcher;
            public string response;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTableAttribute((ushort)140)]
            public RequestMatchEntry() {
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTableAttribute((ushort)145)]
            public virtual bool matchesRequest(string str) {
                // A plain substring test, so a short matcher can also match bodies meant for other
                // entries.
                return str.Contains(this.requestMatcher);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 100, 100, 130, 104, 130, 103 })]
            public override bool equals(object obj) {
                if (obj == this) {
                    return true;
                }
                if (!(obj is net.obteren.env.mockhelper.MockHttpServer.RequestMatchEntry)) {
                    return false;
                }
                net.obteren.env.mockhelper.MockHttpServer.RequestMatchEntry requestMatchEntry = (net.obteren.env.mockhelper.MockHttpServer.RequestMatchEntry)obj;
                // Equality rests only on the matcher text; two entries with the same matcher but
                // different responses compare equal.
                return java.lang.String.instancehelper_equals(this.requestMatcher, requestMatchEntry.requestMatcher);
            }
        }
    }
}
