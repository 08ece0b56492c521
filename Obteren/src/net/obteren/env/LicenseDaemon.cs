/*
 * Enforces license limits across engine instances by exchanging UDP datagrams over a multicast
 * group and, for web-product keys, by posting an RSA-encrypted request to a license server.
 * startDaemon fills a shared DeamonData with command strings and sockets and starts two background
 * threads. CheckThread joins the group and answers CHECK, QUERY and thread-count messages, while
 * RespondThread collects REPLY datagrams sent to a private read port into numRunning, dupAddresses
 * and allGuids. startDaemon then multicasts a CHECK, after which checkTooMany turns the collected
 * counts into a LicenseException, and startingReport, endingReport and ranReport multicast report
 * events. close sends "WR:ADIOS" over loopback to both listening sockets so their blocking Receive
 * calls return, then joins the threads and closes the sockets.
 */
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using ikvm.@internal;
using net.obteren.util;
using net.obteren.xmlreport;

namespace net.obteren.env{

    /// <summary> This class will run a deamon that coordinates licenses. </summary>
    public class LicenseDaemon : java.lang.Object, java.lang.Runnable {

        /// <summary> the multicast address to talk over. </summary>
        ///
        private static string stringGroupAddress = "224.168.101.200";

        /// <summary> the multicast address to talk over. </summary>
        ///
        private static System.Net.IPAddress groupAddress = System.Net.IPAddress.Parse(LicenseDaemon.stringGroupAddress);

        /// <summary> the socket to run over (requested by Obteren and is ours). </summary>
        ///
        private const int groupPort = 1707;

        /// <summary> for debug display. </summary>
        ///
        private static System.Text.ASCIIEncoding ASCII = new System.Text.ASCIIEncoding();

        /// <summary> allow just one close request </summary>
        private bool closed;

        /// <summary>
        /// Null until startDaemon runs. The worker threads and the public methods all read and
        /// write its fields, and the threads swap its socket fields to null when they finish.
        /// </summary>
        private DeamonData data;

        /// <summary>
        /// Count of offline-fallback reports allowed on the day stored in today. It is static, so
        /// every daemon in the process shares it, and CheckWebEngine resets it when the day of year
        /// changes.
        /// </summary>
        private static int runOfflineReports = 0;
        /// <summary>
        /// -1 means no day has been recorded yet; the first offline fallback in CheckWebEngine
        /// stores the current day of year here.
        /// </summary>
        private static int today = -1;

        // we assume any thread might have run an unreported offline report (have to account  for web server with many clients)
        private static int runUnreportedOfflineReports = 0;
        /// <summary>
        /// Guards runUnreportedOfflineReports. Only ModifyRunUnreportedOfflineReports takes this
        /// lock, so every read and update of that counter goes through it.
        /// </summary>
        private static object unreportedLock = new java.lang.Object();

        private static Logger log = Logger.getLogger(ClassLiteral<LicenseDaemon>.Value);

        /// <summary> Turn off the license daemon (blocking call: won't return until the deamon has stopped). </summary>
        public virtual void close() {
            // Every error is logged and swallowed, so close never throws to its caller.
            try {
                // The closed flag makes the second and any later calls return at once without
                // touching sockets or threads.
                if (closed) {
                    return;
                }

                closed = true;
                // When startDaemon returned early (machine check off) or failed before both
                // threads existed, there is nothing to wake or join, so only the sockets that were
                // created are closed.
                if (data == null || data.thrdRespond == null || data.thrdCheck == null) {
                    if (data != null) {
                        if (data.readSocket != null) {
                            data.readSocket.Close();
                        }
                        if (data.groupSocket != null) {
                            data.groupSocket.Close();
                        }
                        if (data.sendSocket != null) {
                            data.sendSocket.Close();
                        }
                    }

                    return;
                }

                // The threads were started at BelowNormal priority; raising it lets them consume
                // the ADIOS datagrams sent below before the 2000 ms joins run out.
                if (data.thrdRespond.IsAlive) {
                    data.thrdRespond.Priority = ThreadPriority.AboveNormal;
                }
                if (data.thrdCheck.IsAlive) {
                    data.thrdCheck.Priority = ThreadPriority.AboveNormal;
                }
                // Local copies are kept because the fields are set to null before the joins, and
                // the sockets are closed only after the threads had their chance to exit.
                UdpClient rs = null, gs = null;
                if (data.readSocket != null) {
                    rs = data.readSocket;
                    if (data.sendSocket != null) {
                        // The read socket was bound to port 0, so its actual ephemeral port is
                        // looked up here to address the ADIOS datagram over loopback, which makes
                        // RespondThread's Receive return and its loop break.
                        int port = ((IPEndPoint)data.readSocket.Client.LocalEndPoint).Port;
                        byte[] sendBytes = Encoding.ASCII.GetBytes("WR:ADIOS");
                        data.sendSocket.Send(sendBytes, sendBytes.Length, new IPEndPoint(IPAddress.Loopback, port));
                    }
                }
                if (data.groupSocket != null) {
                    gs = data.groupSocket;
                    if (data.sendSocket != null) {
                        byte[] sendBytes = Encoding.ASCII.GetBytes("WR:ADIOS");
                        // The group socket is bound to any address on groupPort, so a loopback
                        // datagram to that port reaches CheckThread's Receive and ends its loop.
                        data.sendSocket.Send(sendBytes, sendBytes.Length, new IPEndPoint(IPAddress.Loopback, LicenseDaemon.groupPort));
                    }
                }
                // The field is set to null before Close so CheckThread's closeSockets, which
                // checks for null, does not close it a second time.
                if (data.sendSocket != null) {
                    UdpClient us = data.sendSocket;
                    data.sendSocket = null;
                    us.Close();
                }

                // Each join waits at most 2000 ms. If a thread is still blocked, closing its
                // socket below makes its Receive fail with a SocketException, which the thread
                // catches before running its finally block.
                data.thrdRespond.Join(2000);
                data.thrdCheck.Join(2000);
                // Setting the fields to null first means the threads' finally blocks, which check
                // for null, skip these sockets and leave the closing to the lines below.
                data.readSocket = null;
                data.groupSocket = null;
                if (rs != null) {
                    rs.Close();
                }
                if (gs != null) {
                    gs.Close();
                }
            }
            catch (Exception ex) {
                log.warn("close", ex);
            }
        }

        /// <summary> Tell the license daemon that a report is starting. </summary>
        public virtual void startingReport() {
            // Only keys that count threads send anything. THREAD_START is multicast with this
            // host's tail, and every CheckThread on the group receives it, but only the one whose
            // host GUID and cert match counts it. If startDaemon never opened a group socket, the
            // Send throws and the error is only logged.
            try {
                if (data.key != null && data.key.isUseNumThreads()) {
                    string s = "XWR cmd=THREAD_START;" + data.newCmdTail;
                    if (log.isDebugEnabled()) {
                        log.debug("thread start: " + s);
                    }
                    byte[] sendBytes = java.lang.String.instancehelper_getBytes(s);
                    IPEndPoint sendEp = new IPEndPoint(groupAddress, LicenseDaemon.groupPort);
                    data.groupSocket.Send(sendBytes, sendBytes.Length, sendEp);
                }

            }
            catch (Exception ex) {
                log.warn("thread start", ex);
            }
        }

        /// <summary> Tell the license daemon that a report is completed. </summary>
        public virtual void endingReport() {
            // Mirror of startingReport: the matching CheckThread lowers its running-thread count
            // and releases one semaphore slot when THREAD_END arrives.
            try {
                if (data.key != null && data.key.isUseNumThreads()) {
                    string s = "XWR cmd=THREAD_END;" + data.newCmdTail;
                    if (log.isDebugEnabled()) {
                        log.debug("thread end: " + s);
                    }
                    byte[] sendBytes = java.lang.String.instancehelper_getBytes(s);
                    IPEndPoint sendEp = new IPEndPoint(groupAddress, LicenseDaemon.groupPort);
                    data.groupSocket.Send(sendBytes, sendBytes.Length, sendEp);
                }

            }
            catch (Exception ex) {
                log.warn("thread end", ex);
            }
        }

        /// <summary> called at start of report run. </summary>
        public virtual void checkOkToRun() {
            // Only keys with ex-product 5 run the web license check; every other product returns
            // at once. Nothing here catches the LicenseException that CheckWebEngine can throw, so
            // it reaches the caller.
            if (data.key.getExProduct() == 5)
                CheckWebEngine();
        }

        /// <summary> Tell the license daemon that a report has ran (this is just a single server software counter for reports). </summary>
        public virtual void ranReport() {
            // Nothing is sent for an unlimited key (startDaemon sets unlimited when numReports is
            // 0) or when no group socket was opened.
            try {
                if (data.unlimited || data.groupSocket == null) {
                    return;
                }

                string s = "XWR cmd=REPORT;" + data.newCmdTail;
                if (log.isDebugEnabled()) {
                    log.debug("ran report: " + s);
                }
                byte[] sendBytes = java.lang.String.instancehelper_getBytes(s);
                IPEndPoint sendEp = new IPEndPoint(groupAddress, LicenseDaemon.groupPort);
                data.groupSocket.Send(sendBytes, sendBytes.Length, sendEp);
            }
            catch (Exception ex) {
                log.warn("ran", ex);
            }
        }

        /// <summary> See if we have too many copies of the Obteren engine running (this assumes certId is set) </summary>
        /// <exception cref="net.obteren.util.LicenseException"> if the number licensed for this cert id has been exceeded. </exception>
        public virtual void checkTooMany() {
            // numRunning, dupAddresses and allGuids are filled by RespondThread from replies to
            // the CHECK sent in checkLicenses. While the count stays within numAllowed, this
            // method returns without doing anything.
            if (data.numRunning <= data.numAllowed) {
                return;
            }

            // For example, 3 replies against 2 allowed machines start the message as "Running: 3,
            // Licensed: 2".
            string s = "Running: " + data.numRunning + ", Licensed: " + data.numAllowed;

            java.util.HashMap dups = new java.util.HashMap();

            // One DupInfo is seeded per replying address, so senders that only sent the short
            // cmdType REPLY, which carries no GUID, are still listed in the message.
            if (data.dupAddresses != null && data.dupAddresses.size() > 0) {
                for (int i = 0; i < data.dupAddresses.size(); i++) {
                    string ip = ((IPAddress)data.dupAddresses.get(i)).ToString();
                    dups.put(ip, new DupInfo(ip));
                }

            }

            if (data.allGuids != null && data.allGuids.size() > 0) {
                for (int i = 0; i < data.allGuids.size(); i++) {
                    string guid = (string)data.allGuids.get(i);
                    int pos1 = guid.IndexOf(':');
                    if (pos1 == -1) {
                        continue;
                    }
                    int pos2 = guid.IndexOf(':', pos1 + 1);
                    if (pos2 == -1) {
                        continue;
                    }

                    string ip = guid.Substring(pos1 + 1, pos2 - pos1 - 1);
                    string user = guid.Substring(pos2 + 1);
                    if (!dups.containsKey(ip)) {
                        dups.put(ip, new DupInfo(ip));
                    }
                    DupInfo dup = (DupInfo)dups.get(ip);
                    // users is used as a set, so the same user reported twice for one address
                    // appears once in the message.
                    dup.users.put(user, user);
                }

            }
            if (dups.size() > 0) {
                s += " Other servers: ";
                java.util.Iterator it = dups.entrySet().iterator();
                while (it.hasNext()) {
                    java.util.Map.Entry entry = (java.util.Map.Entry)it.next();
                    DupInfo di = (DupInfo)entry.getValue();
                    if (di.users.size() <= 1) {
                        s += di.ipAddress;
                    }
                    else {
                        s += di.ipAddress + " (users: ";
                        java.util.Iterator it2 = di.users.keySet().iterator();
                        while (it2.hasNext()) {
                            s += it2.next();
                            if (it2.hasNext()) {
                                s += ", ";
                            }
                        }

                        s += ")";
                    }
                    if (it.hasNext()) {
                        s += ", ";
                    }
                }

            }

            // Whenever the count exceeds the limit, this always throws code 14 with the assembled
            // message.
            throw new net.obteren.util.LicenseException(14, s);
        }

        /// <summary> Send a license request to the group. </summary>
        private void checkLicenses() {
            try {
                // The counters and lists are replaced before the CHECK goes out, so RespondThread
                // counts only replies to this round.
                data.numRunning = 0;
                data.dupAddresses = new java.util.ArrayList();
                data.allGuids = new java.util.ArrayList();
                if (data.groupSocket != null) {
                    // The CHECK carries the read socket's ephemeral port so that other instances
                    // reply directly to RespondThread rather than to the group. groupSocket is
                    // created by CheckThread, so if it is not up yet, nothing is sent.
                    int port = ((IPEndPoint)data.readSocket.Client.LocalEndPoint).Port;
                    string s = "XWR cmd=CHECK;port=" + java.lang.Integer.toString(port) + ";" + data.newCmdTail;
                    if (log.isDebugEnabled()) {
                        log.debug("check licenses: " + s);
                    }
                    byte[] sendBytes = java.lang.String.instancehelper_getBytes(s);
                    IPEndPoint sendEp = new IPEndPoint(groupAddress, LicenseDaemon.groupPort);
                    // The datagram goes to the multicast group port, where every joined
                    // CheckThread receives it, including the one in this process.
                    data.groupSocket.Send(sendBytes, sendBytes.Length, sendEp);
                }

            }
            catch (Exception ex) {
                log.warn("check", ex);
            }
        }

        /// <summary> Check to see if the web engine can run, based on the license key (required keys are there? some modes set a limit on offline reports) </summary>
        private void CheckWebEngine() {
            // UnicodeEncoding gives UTF-16, two bytes per character; GetBytes adds no byte-order
            // mark.
            System.Text.UnicodeEncoding _encoder = new System.Text.UnicodeEncoding();
            string acctName = data.key.getWebAccountName();
            string apiKey = data.key.getWebApiKey();
            // The shared unreported-offline count is read and reset in one locked step, so it is
            // reported only once, and +1 counts this run. For example, 2 earlier unreported runs
            // give r="3" and leave the counter at 0. If the request then falls back to offline in
            // mode 2, those 3 are added back.
            int numUnreportedOffline = ModifyRunUnreportedOfflineReports(true, 0) + 1;

            // The seed is 4 random bytes read as an unsigned int modulo 100000000, so it has at
            // most 8 decimal digits. The server must echo it back in attribute t, which ties the
            // response to this request.
            byte[] seedBytes = new byte[4];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) {
                rng.GetBytes(seedBytes);
            }

            string seed = "" + (BitConverter.ToUInt32(seedBytes, 0) % 100000000);
            // If the host or domain lookup throws, machine stays empty and the request still goes
            // out with d="".
            string machine = "";
            try {
                string domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
                string hostName = Dns.GetHostName();
                // The domain is appended only when the host name does not already contain it. An
                // empty DomainName is contained in every string, so in that case the host name is
                // used bare.
                if (!hostName.Contains(domainName))
                    machine = hostName + "." + domainName;
                else
                    machine = hostName;

                // A name longer than 30 characters is cut to its first 29 characters.
                if (machine.Length > 30)
                    machine = machine.Substring(0, 29);
            } catch (Exception) { }

            string msgXml = "<a n=\"" + acctName + "\" k=\"" + apiKey + "\" r=\"" + numUnreportedOffline + "\" " + "t=\"" + seed + "\" d=\"" + machine + "\"/>";
            byte[] msgbytes = _encoder.GetBytes(msgXml);
            // The length limit keeps the UTF-16 payload small enough for the single RSA Encrypt
            // call in SendServerRequestPost. The error text shows the API key's length instead of
            // the key itself.
            if (msgXml.Length > 122)
                throw new net.obteren.util.LicenseException(15, "String length greater than maximum of 122: <a n=\"" + acctName + "\" k=\"" + apiKey.Length + "\" r=\"" + numUnreportedOffline + "\" " + "t=\"" + seed + "\" d=\"" + machine + "\"/>");

            // Mode 1 requires the server: any failure, including a network error, ends in a
            // LicenseException. The reply must contain an element d with e="y" and t equal to the
            // seed sent.
            if (data.key.getExNetMode() == 1)
            {
                try
                {
                    XmlDocument doc = SendServerRequestPost("http://license.example/LicenseService.svc/v1/report", msgbytes);
                    XmlNodeList results = doc.GetElementsByTagName("d");
                    // The bare Exception sends a reply with no d element to the generic catch
                    // below, which becomes code 24 "Error in license server". A missing e or t
                    // attribute fails on the next lines and takes the same route.
                    if (results.Count == 0 || results[0].Attributes == null) {
                        throw new Exception();
                    }
                    string valid = results[0].Attributes["e"].Value;
                    string ret = results[0].Attributes["t"].Value;
                    if (string.CompareOrdinal(valid, "y") != 0 || string.CompareOrdinal(seed, ret) != 0)
                    {
                        // A reply that does not say "y" or that echoes a different seed is
                        // rejected as an invalid key.
                        throw new net.obteren.util.LicenseException(24, "License key is not valid.");
                    }
                }
                catch (LicenseException) {
                    // Rethrown as is, so the generic catch below does not wrap validation failures
                    // a second time.
                    throw;
                }
                catch (WebException ex)
                {
                    // Network and HTTP failures become code 24 and include the connection hint.
                    throw new net.obteren.util.LicenseException(24, "Error contacting license server. Please check your internet connection.\n" + ex.Message + "\n" + ex.StackTrace);
                }
                catch (Exception ex)
                {
                    throw new net.obteren.util.LicenseException(24, "Error in license server.\n" + ex.Message + "\n" + ex.StackTrace);
                }
            }
            else if (data.key.getExNetMode() == 2)
            {
                try
                {
                    // Mode 2 performs the same request and checks as mode 1, but tolerates a
                    // WebException within a daily offline cap.
                    XmlDocument doc = SendServerRequestPost("http://license.example/LicenseService.svc/v1/report", msgbytes);
                    XmlNodeList results = doc.GetElementsByTagName("d");
                    if (results.Count == 0 || results[0].Attributes == null) {
                        // As in mode 1, a reply without a usable d element is routed to the
                        // generic catch below as code 24.
                        throw new Exception();
                    }
                    string valid = results[0].Attributes["e"].Value;
                    string ret = results[0].Attributes["t"].Value;
                    if (string.CompareOrdinal(valid, "y") != 0 || string.CompareOrdinal(seed, ret) != 0)
                    {
                        throw new net.obteren.util.LicenseException(24, "License key is not valid.");
                    }

                }
                catch (LicenseException) {
                    throw;
                }
                catch (WebException)
                {
                    // this is the one case we allow to suceed - theoretically we should get a report at 
                    // midninght that we tried to run a report but couldn't and this way we ensure that works
                    // (we allow to succeed without reporting because this maybe needed for debug on client machine).
                    if (data.key.getWebNumOfflineReports() != -1)
                    {
                        // Days are tracked by day of year only. When the day differs from the
                        // stored one, the daily offline counter restarts at zero.
                        java.util.GregorianCalendar cal = new java.util.GregorianCalendar();
                        if (today == -1)
                        {
                            today = cal.get(java.util.Calendar.DAY_OF_YEAR);
                        }
                        if (cal.get(java.util.Calendar.DAY_OF_YEAR) != today)
                        {
                            today = cal.get(java.util.Calendar.DAY_OF_YEAR);
                            runOfflineReports = 0;
                        }
                        // With a cap of 5, the sixth offline run on the same day throws code 4,
                        // and a cap of 0 rejects every offline run. This throw happens inside the
                        // WebException handler, so the catch below does not wrap it.
                        if (runOfflineReports >= data.key.getWebNumOfflineReports())
                        {
                            throw new net.obteren.util.LicenseException(4, "You have reached the daily maximum number of offline reports this license is set to allow.");
                        }
                        runOfflineReports++;

                        // The value read at entry, which already counts this run, is added back so
                        // that the next successful request reports it.
                        ModifyRunUnreportedOfflineReports(false, numUnreportedOffline);
                    } 
                }
                catch (Exception ex)
                {
                    // Any other error in mode 2, such as a malformed reply, becomes code 24.
                    throw new net.obteren.util.LicenseException(24, "Error in license server.\n" + ex.Message + "\n" + ex.StackTrace);
                }
            }
            else
            {
                // Net modes other than 1 and 2 are rejected with code 15 before any request is
                // sent.
                throw new net.obteren.util.LicenseException(15, "Web-based mode: '" + data.key.getExNetMode() + "' not supported in this version.");
            }
        }

        /// <summary>
        /// Returns the counter's value from before the change. With reset true it zeroes the
        /// counter and then adds val. Callers use (true, 0) as read-and-clear and (false, n) as
        /// add, and the lock makes each of these steps atomic across threads.
        /// </summary>
        private int ModifyRunUnreportedOfflineReports(bool reset, int val)
        {
            int retval;
            lock (unreportedLock)
            {
                retval = runUnreportedOfflineReports;
                if (reset)
                {
                    runUnreportedOfflineReports = 0;
                }
                    
                runUnreportedOfflineReports += val;
            }
            return retval;
        }

        /// <summary> Send a license request to the license server. </summary>
        private XmlDocument SendServerRequestPost(string url, byte[] clearbytes)
        {
            // this key is the public part of the public-private key combination
            string key = "<RSAKeyValue><Modulus>nqmPlOkNDM09sPyDizBCm0KSAPAqOk2YnvJetpP83Gq36bU4SGeeTMLGOWISZlQKNHhexP0DcN0Ey0Bs6PFA8SyjAt0UaKaZuZzClchYK2Os/eInlboPxlsVm6kckGsdeBw8sPyOUQEcSZp0agPQgy3yxVfpRwscXxA9ZQewvdkueQdWlNGCqjkIYUmFS/UjcfEpeB+qU4Ag7vH5zx1I6oYfTjdfAgxtvGRNEyvdYKPJ1Hypd14VUBOm+bdvU4YkhB8aPI969QjtsZpVJoUG/ureww6lLSlAys8Gp8RyE5bzSuaYAwohxSawQvYpNkeXVKmX/sae50awdobubsQ7BQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
            // Only the public key is loaded, so this side can encrypt but not decrypt. Encrypt
            // with false uses PKCS#1 v1.5 padding, and a payload too large for one block makes it
            // throw; CheckWebEngine wraps that as code 24.
            RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
            RSA.FromXmlString(key);
            byte[] cipher = RSA.Encrypt(clearbytes, false);
            // The raw cipher bytes are posted as the request body; ContentLength must be set
            // before the request stream is written.
            HttpWebRequest _webRequest = (HttpWebRequest)HttpWebRequest.Create(url);
            _webRequest.Method = "POST";
            _webRequest.ContentType = "text/plain";
            _webRequest.ContentLength = cipher.Length;
            Stream stream = _webRequest.GetRequestStream();
            stream.Write(cipher, 0, cipher.Length);
            stream.Close();
            // GetResponse throws WebException both for connection failures and for non-success
            // HTTP statuses, and mode 2 treats either one as being offline.
            HttpWebResponse response = (HttpWebResponse)_webRequest.GetResponse();
            string sval = new StreamReader(response.GetResponseStream()).ReadToEnd();
            XmlDocument doc = new XmlDocument();
            // With a null XmlResolver, external resources referenced by the reply are not fetched
            // while it is parsed.
            doc.XmlResolver = null;
            doc.LoadXml(sval);
            return doc;
        }

        /// <summary> Runs: see class description. </summary>
        public virtual void run() {
        }

        /// <summary> Start the daemon. </summary>
        public virtual void startDaemon(LicenseKey lk, LicenseKey.Key lkk) {
            // DeamonData is always created so that checkOkToRun and the report methods have a key
            // to use. Without the machine check, no sockets or threads exist, and close handles
            // that case.
            data = new DeamonData(lk, lkk);
            if (!lk.isCheckNumMachines()) {
                return;
            }
            try {
                if (log.isDebugEnabled()) {
                    log.debug("starting deamon host NEW_GUID=" + SystemWrapper.getHostGUID() + ", IP=" + SystemWrapper.getHostAddress());
                }

                // For cert 1234, 10 reports and a non-dev key, this gives "WR:1234:10:0:".
                // CheckThread answers "<cmdType>CHECK;<port>" with "<cmdType>REPLY", so only
                // instances with the same cert, report count and dev flag match each other.
                data.cmdType = "WR:" + java.lang.Integer.toString(lk.getCertId()) + ":" + java.lang.Integer.toString(lkk.getNumReports()) + (!lkk.isDev() ? ":0:" : ":1:");
                data.numAllowed = lkk.getNumMachines();

                // Semicolon-separated key=value pairs that receivers read with getParam; they are
                // appended to the REPORT, THREAD_START, THREAD_END, CHECK and REPLY commands.
                data.newCmdTail = "cert=" + lk.getCertId() + ";NEW_GUID=" + SystemWrapper.getHostGUID() + ";NO_USER_GUID=" + SystemWrapper.getHostGUIDNoUsername()
                    + ";GUID=" + SystemWrapper.oldGetHostGUID()
                    + ";engine=DOTNET;numReports=" + java.lang.Integer.toString(lkk.getNumReports())
                    + (!lkk.isDev() ? ";isDev=0" : ";isDev=1");

                data.cmdServer = "XWR cmd=SERVER;version=" + ProcessReport.getVersion() + ";cert=" + lk.getCertId() + ";product=" + lkk._getProduct()
                    + ";ex-product=" + lkk.getExProduct() + ";ex-platform=" + lkk.getExPlatform()
                    + ";NEW_GUID=" + SystemWrapper.getHostGUID() + ";NO_USER_GUID=" + SystemWrapper.getHostGUIDNoUsername() + ";GUID=" + SystemWrapper.oldGetHostGUID();
                data.certId = java.lang.Integer.toString(lk.getCertId());
                // A report count of 0 marks the key as unlimited, and ranReport then sends
                // nothing.
                data.unlimited = (lkk.getNumReports() == 0);

                // Both sockets use ephemeral ports. The read socket receives direct replies, and
                // the send socket carries CheckThread's answers and close's ADIOS datagrams.
                data.readSocket = new UdpClient(0);
                data.sendSocket = new UdpClient(0);
                RespondThread ts2 = new RespondThread(data);
                data.thrdRespond = new Thread(ts2.Invoke);
                data.thrdRespond.Name = "formatter";
                data.thrdRespond.Priority = ThreadPriority.BelowNormal;
                // Background threads do not keep the process alive if close is never called.
                data.thrdRespond.IsBackground = true;
                data.thrdRespond.Start();

                CheckThread ts1 = new CheckThread(data);
                data.thrdCheck = new Thread(ts1.Invoke);
                data.thrdCheck.Name = "parser";
                data.thrdCheck.Priority = ThreadPriority.BelowNormal;
                data.thrdCheck.IsBackground = true;
                data.thrdCheck.Start();

                // wait until we're setup
                for (int i = 1; !data.readyMulti && i < 100; i *= 2) {
                    // The sleep doubles each time, 1, 2, 4 up to 64 ms, for at most 127 ms in all,
                    // stopping early once CheckThread sets readyMulti after joining the group. If
                    // it never does, startup continues and checkLicenses may find no group socket.
                    java.lang.Thread.sleep((long)i);
                }


                // give any responses time to happen, then check for licenses.
                java.lang.Thread.sleep(10);

                // The CHECK goes out only after the short pause above. Its replies arrive on
                // RespondThread and are read later by checkTooMany.
                checkLicenses();
            }
            catch (Exception ex) {
                // Setup failures are only logged, so startDaemon never throws. Whatever was partly
                // set up is left for close to release.
                log.warn("deamon", ex);
            }
        }

        /// <summary>size should be > 4, e.g. "port=1500".  Returns an empty string if no param of that type is present. </summary>
        /// <returns> the param value </returns>
        public static string getParam(string str1, string str2) {
            // The key must appear at the start or right after ';', so "port" does not match inside
            // "xport=". For getParam("cmd=CHECK;port=1500;cert=7", "port"), ";port=" is found at
            // 9, so n is 9+5+1=15, the next ';' is at 19, and the result is "1500". The last
            // parameter runs to the end of the string, only the first match counts, and an absent
            // key or empty value gives "".
            str2 = str2 + "=";
            int n;
            if (str1.StartsWith(str2, StringComparison.Ordinal)) {
                n = str2.Length;
            }
            else {
                n = str1.IndexOf(";" + str2, StringComparison.Ordinal);
                if (n == -1) {
                    return "";
                }

                n += str2.Length + 1;
            }
            int n2 = str1.IndexOf(';', n);
            if (n2 == -1) {
                n2 = str1.Length;
            }

            return str1.Substring(n, n2 - n);
        }

        /// <summary>This dameon makes sure that we don't have too many running of this product. </summary>
        internal class DeamonData : java.lang.Object {
            /// <summary>
            /// key must not be null, because isUseNumThreads is called on it. Sockets and flags
            /// start empty and are filled in by startDaemon and the threads.
            /// </summary>
            public DeamonData(LicenseKey license, LicenseKey.Key key) {
                this.unlimited = false;
                this.readyMulti = false;
                this.groupSocket = null;
                this.readSocket = null;
                this.sendSocket = null;
                this.numThreadsRunning = 0;
                {
                    this.license = license;
                    this.key = key;
                    if (key.isUseNumThreads()) {
                        // The named system semaphore is shared by every process on the machine
                        // that opens the same name. Its initial and maximum counts equal the
                        // thread limit, and if the name already exists, the existing semaphore and
                        // its counts are used.
                        this.semaphore = new System.Threading.Semaphore(key.getNumThreads(), key.getNumThreads(), "ObterenEngineThreadCount");
                    }
                }

            }

            /// <summary>the id sent from another server. </summary>
            internal string cmdType;

            /// <summary>we need to buffer up at least 1 - to see if we're the only one/only dup address. </summary>
            internal int numRunning;

            /// <summary>num allowed. </summary>
            internal int numAllowed;

            /// <summary>true if unlimited license. </summary>
            internal bool unlimited;

            /// <summary>the license we are checking. </summary>
            internal LicenseKey license;

            /// <summary>the license key we are checking. </summary>
            internal LicenseKey.Key key;

            /// <summary>dup addresses (if any). Note that can only be one response from any engine.</summary>
            internal java.util.ArrayList dupAddresses;

            /// <summary>true once the group socket is listening.</summary>
            internal bool readyMulti;

            /// <summary>receives on group address. </summary>
            internal UdpClient groupSocket;

            /// <summary>receives responses. </summary>
            internal UdpClient readSocket;

            /// <summary>used just for the ADIOS message. </summary>
            internal UdpClient sendSocket;

            /// <summary>separate thread for responses. </summary>
            internal Thread thrdRespond;

            /// <summary>thread that responds to licensing requests. </summary>
            internal Thread thrdCheck;

            /// <summary>
            /// Null when thread counting is off. CheckThread takes one slot for each matching
            /// THREAD_START and releases one for each THREAD_END.
            /// </summary>
            internal System.Threading.Semaphore semaphore;
            /// <summary>
            /// A per-daemon count kept alongside the semaphore; going above getNumThreads also
            /// fails a THREAD_START.
            /// </summary>
            internal int numThreadsRunning;


            /// <summary>the command to pass along to other engines. </summary>
            internal string newCmdTail;
            /// <summary>
            /// Distinct reply identities gathered by RespondThread in the current round, replaced
            /// by each checkLicenses call and parsed by checkTooMany into addresses and users.
            /// </summary>
            internal java.util.ArrayList allGuids;

            /// <summary>the licenses cert id as a string. </summary>
            internal string certId;

            /// <summary>
            /// Sent back as-is to whoever multicasts an XWR QUERY; it carries the version, product
            /// and host GUIDs.
            /// </summary>
            internal string cmdServer;
        }


        /// <summary>
        /// Groups the reported users under one address so that checkTooMany can print each other
        /// server once.
        /// </summary>
        internal class DupInfo : java.lang.Object {
            internal DupInfo(string ipAddress) {
                this.ipAddress = ipAddress;
                this.users = new java.util.HashMap();
            }

            /// <summary>the ip address. </summary>
            internal string ipAddress;

            /// <summary>user info. </summary>
            internal java.util.Map users;
        }


        /// <summary> This class is used to check to see if this server is the only server running this engine/version. </summary>
        internal class CheckThread : java.lang.Object, DelegateInterface<ThreadStart> {
            public CheckThread(DeamonData data) {
                this.data = data;
            }

            /// <summary>
            /// Runs for the daemon's lifetime, receiving on the multicast group until an ADIOS
            /// datagram or a socket error ends it.
            /// </summary>
            public virtual void Invoke()
            {
                try {
                    data.groupSocket = new UdpClient();
                    // ReuseAddress must be set before Bind; it lets several engines on one host
                    // bind the same group port.
                    data.groupSocket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    data.groupSocket.Client.Bind(new IPEndPoint(IPAddress.Any, LicenseDaemon.groupPort));

                    // If the join fails, the membership is dropped (errors ignored) and the join
                    // is tried once more. A second failure ends the thread through the catch and
                    // finally blocks below.
                    try {
                        data.groupSocket.JoinMulticastGroup(LicenseDaemon.groupAddress);
                    }
                    catch (Exception) {
                        try {
                            data.groupSocket.DropMulticastGroup(LicenseDaemon.groupAddress);
                        }
                        catch (Exception) {
                        }
                        data.groupSocket.JoinMulticastGroup(LicenseDaemon.groupAddress);
                    }

                    // For example "WR:1234:10:0:CHECK", which is the short CHECK form that
                    // instances with the same cmdType send.
                    string cmd = data.cmdType + "CHECK";
                    // Set only after the group is joined, which releases startDaemon's wait loop.
                    data.readyMulti = true;

                    while (true) {
                        IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                        byte[] bytes = data.groupSocket.Receive(ref remote);
                        string s = LicenseDaemon.ASCII.GetString(bytes);
                        if (LicenseDaemon.log.isDebugEnabled()) {
                            LicenseDaemon.log.debug("multi: " + remote.Address + ":" + remote.Port + " " + s);
                        }
                        // Sent by close over loopback to end this loop.
                        if (s == "WR:ADIOS") {
                            break;
                        }
                        // Answered with this engine's version, sent to the sender's own address
                        // and port.
                        if (s == "WR:QUERY") {
                            byte[] serverBytes = Encoding.ASCII.GetBytes("WR:SERVER:" + ProcessReport.getVersion());
                            data.sendSocket.Send(serverBytes, serverBytes.Length, new IPEndPoint(remote.Address, remote.Port));
                            continue;
                        }
                        // In the short form "<cmdType>CHECK;<port>", the text after the first ';'
                        // must parse as the reply port, otherwise the datagram is ignored. The
                        // reply goes to the sender's address at that port.
                        if (s.StartsWith(cmd, StringComparison.Ordinal)) {
                            int pos = s.IndexOf(';');
                            if (pos == -1) {
                                continue;
                            }
                            int replyPort;
                            try {
                                replyPort = java.lang.Integer.parseInt(s.Substring(pos + 1));
                            }
                            catch (java.lang.Exception) {
                                continue;
                            }
                            byte[] replyBytes = Encoding.ASCII.GetBytes(data.cmdType + "REPLY");
                            data.sendSocket.Send(replyBytes, replyBytes.Length, new IPEndPoint(remote.Address, replyPort));
                            continue;
                        }
                        // Any other datagram that does not start with "XWR " is ignored.
                        if (!s.StartsWith("XWR ", StringComparison.Ordinal)) {
                            continue;
                        }

                        s = java.lang.String.instancehelper_trim(s.Substring(4));
                        // An absent engine parameter is accepted; only messages naming another
                        // engine are skipped.
                        string engine = LicenseDaemon.getParam(s, "engine");
                        if (engine.Length > 0 && engine != "DOTNET") {
                            continue;
                        }
                        string command = LicenseDaemon.getParam(s, "cmd");
                        // A THREAD_START counts only when its NEW_GUID is this host's and its cert
                        // matches, meaning it came from this host for this license. With a limit
                        // of 2, the third start pushes the count to 3 and throws code 21, and an
                        // exhausted semaphore, checked without blocking by WaitOne(0), throws as
                        // well.
                        if (command == "THREAD_START") {
                            if (data.license != null) {
                                if (!data.key.isUseNumThreads()) {
                                    continue;
                                }
                                string guid = LicenseDaemon.getParam(s, "NEW_GUID");
                                string cert = LicenseDaemon.getParam(s, "cert");
                                if (guid == SystemWrapper.getHostGUID()) {
                                    if (cert != java.lang.Integer.toString(data.license.getCertId())) {
                                        continue;
                                    }
                                    data.numThreadsRunning++;
                                    bool tooMany = data.numThreadsRunning > data.key.getNumThreads();
                                    if (data.semaphore != null && !data.semaphore.WaitOne(0)) {
                                        tooMany = true;
                                    }
                                    if (tooMany) {
                                        // This is not a SocketException, so it leaves Invoke after
                                        // the finally block closes the send and group sockets.
                                        throw new net.obteren.util.LicenseException(21, " " + data.key.getNumThreads() + " threads");
                                    }
                                }
                            }
                        }
                        else if (command == "THREAD_END") {
                            if (data.license != null) {
                                if (!data.key.isUseNumThreads()) {
                                    continue;
                                }
                                string guid = LicenseDaemon.getParam(s, "NEW_GUID");
                                string cert = LicenseDaemon.getParam(s, "cert");
                                if (guid == SystemWrapper.getHostGUID()) {
                                    if (cert != java.lang.Integer.toString(data.license.getCertId())) {
                                        continue;
                                    }
                                    // A matching THREAD_END lowers the count and frees one
                                    // semaphore slot.
                                    data.numThreadsRunning--;
                                    if (data.semaphore != null) {
                                        data.semaphore.Release(1);
                                    }
                                }
                            }
                        }
                        else if (command == "QUERY") {
                            TRAP.trap();
                            // Sent back to the sender's address and port.
                            byte[] queryBytes = Encoding.ASCII.GetBytes(data.cmdServer);
                            data.sendSocket.Send(queryBytes, queryBytes.Length, new IPEndPoint(remote.Address, remote.Port));
                        }
                        else if (command == "CHECK") {
                            // An XWR CHECK gets an XWR REPLY with this host's tail at the sender's
                            // address and requested port. A missing port makes getParam return "",
                            // parseInt then throws, and the request is ignored.
                            try {
                                int checkPort = java.lang.Integer.parseInt(LicenseDaemon.getParam(s, "port"));
                                string reply = "XWR cmd=REPLY;" + data.newCmdTail;
                                byte[] checkBytes = Encoding.ASCII.GetBytes(reply);
                                data.sendSocket.Send(checkBytes, checkBytes.Length, new IPEndPoint(remote.Address, checkPort));
                            }
                            catch (Exception) {
                            }
                        }
                    }
                }
                catch (SocketException ex) {
                    // Interrupted is treated as the normal shutdown case, when a socket is closed
                    // under a blocked Receive, so only other socket errors are logged.
                    if (ex.SocketErrorCode != SocketError.Interrupted) {
                        LicenseDaemon.log.warn("listener", ex);
                    }
                }
                finally {
                    // Runs on every exit from Invoke, including ADIOS, socket errors and
                    // LicenseException.
                    closeSockets();
                }
            }

            /// <summary>
            /// Each field is set to null before its socket is closed, the same order close uses, so
            /// neither path closes a socket that the other has already taken.
            /// </summary>
            private void closeSockets() {
                try {
                    if (data.sendSocket != null) {
                        UdpClient us = data.sendSocket;
                        data.sendSocket = null;
                        us.Close();
                    }
                    if (data.groupSocket != null) {
                        UdpClient gs = data.groupSocket;
                        data.groupSocket = null;
                        gs.Close();
                    }
                }
                catch (Exception ex) {
                    LicenseDaemon.log.warn("multi", ex);
                }
            }

            private DeamonData data;
        }

        internal class RespondThread : java.lang.Object, DelegateInterface<ThreadStart> {
            public RespondThread(DeamonData data) {
                this.data = data;
            }

            /// <summary>
            /// Receives direct replies on the read socket's ephemeral port until ADIOS, a socket
            /// error, or the count going over the limit ends the loop.
            /// </summary>
            public virtual void Invoke() {
                try
                {
                    while (true)
                    {
                        IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                        byte[] bytes = data.readSocket.Receive(ref remote);
                        string s = LicenseDaemon.ASCII.GetString(bytes);
                        if (LicenseDaemon.log.isDebugEnabled())
                        {
                            LicenseDaemon.log.debug("direct: " + remote.Address + ":" + remote.Port + " " + s);
                        }
                        if (s == "WR:ADIOS")
                        {
                            break;
                        }
                        // A short REPLY is counted once per sender address. For example, with 2
                        // allowed, a third distinct address raises numRunning to 3 and stops the
                        // loop, so no later replies are read and the finally block closes the read
                        // socket.
                        if (s == data.cmdType + "REPLY")
                        {
                            bool knownAddress = false;
                            for (int i = 0; i < data.dupAddresses.size(); i++)
                            {
                                if (data.dupAddresses.get(i).Equals(remote.Address))
                                {
                                    knownAddress = true;
                                    break;
                                }
                            }
                            if (knownAddress)
                            {
                                continue;
                            }
                            data.dupAddresses.add(remote.Address);
                            data.numRunning++;
                            if (data.numRunning > data.numAllowed)
                            {
                                break;
                            }
                        }
                        // XWR replies must carry this license's cert. The identity is NEW_GUID, or
                        // NO_USER_GUID when the key allows multiple users, so that one machine
                        // seen under different user names counts only once.
                        if (s.StartsWith("XWR ", StringComparison.Ordinal))
                        {
                            s = java.lang.String.instancehelper_trim(s.Substring(4));
                            if (LicenseDaemon.getParam(s, "cmd") == "REPLY")
                            {
                                if (LicenseDaemon.getParam(s, "cert") != data.certId)
                                {
                                    continue;
                                }
                                string text = LicenseDaemon.getParam(s, "NEW_GUID");
                                if (data.key.isAllowMultipleUsers())
                                {
                                    string param = LicenseDaemon.getParam(s, "NO_USER_GUID");
                                    if (param != null && param.Length > 0)
                                    {
                                        text = param;
                                    }
                                }
                                if (text != null)
                                {
                                    if (text.Length == 0)
                                    {
                                        // A reply with an empty identity is ignored.
                                        continue;
                                    }
                                    bool knownGuid = false;
                                    for (int i = 0; i < data.allGuids.size(); i++)
                                    {
                                        if (data.allGuids.get(i).Equals(text))
                                        {
                                            knownGuid = true;
                                            break;
                                        }
                                    }
                                    if (knownGuid)
                                    {
                                        continue;
                                    }
                                    data.allGuids.add(text);
                                    // The address is recorded once, but numRunning grows for each
                                    // distinct identity. Two identities from one address add 2 to
                                    // numRunning and 1 entry to dupAddresses.
                                    bool knownSender = false;
                                    for (int i = 0; i < data.dupAddresses.size(); i++)
                                    {
                                        if (data.dupAddresses.get(i).Equals(remote.Address))
                                        {
                                            knownSender = true;
                                            break;
                                        }
                                    }
                                    if (!knownSender)
                                    {
                                        data.dupAddresses.add(remote.Address);
                                    }
                                    data.numRunning++;
                                    // As with the short form, going over the allowed count ends
                                    // the loop.
                                    if (data.numRunning > data.numAllowed)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (SocketException ex)
                {
                    // As in CheckThread, Interrupted is the normal shutdown case and is not
                    // logged.
                    if (ex.SocketErrorCode != SocketError.Interrupted)
                    {
                        LicenseDaemon.log.warn("respond", ex);
                    }
                }
                finally
                {
                    try
                    {
                        // Set to null before closing, so close, which checks for null, skips this
                        // socket.
                        if (data.readSocket != null)
                        {
                            UdpClient rs = data.readSocket;
                            data.readSocket = null;
                            rs.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        LicenseDaemon.log.warn("read", ex);
                    }
                }
            }

            private DeamonData data;
        }
    }
}
