/*
 * Implements an XPath extension function that reports when a resource was last changed. It
 * resolves the string argument against the static base URI, turns the result into a URL, opens a
 * connection, reads the connection's last-modified value and wraps it as a dateTime. An empty
 * argument or a timestamp of zero gives an empty sequence. A URI or URL that cannot be built
 * raises FODC0005, and a connection that fails raises FODC0002.
 */
using System.Linq;
using System.Text;
using net.sf.saxon.functions;
using net.sf.saxon.value;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using java.net;
using java.io;
using java.text;
using java.util;
namespace com.weldelia.functions.extfn
{
    /**
     * Extension function: saxon:last-modified. Takes as an argument a resource (for example given as file:///c:/menu.xml). Returns the 
     * last-modified time of that resource. Returns an empty sequence if the argument is empty or no timestamp is available.
     */
    public class LastModified : SystemFunction
    {

        public virtual ZeroOrOne call(XPathContext context, Sequence[] arguments)
        {
            // An empty first argument gives null here, so the function returns an empty result
            // without resolving anything.
            Item arg0 = arguments[0].head();
            if (arg0 == null)
            {
                return ZeroOrOne.empty();
            }

            string relativeUri = arg0.getStringValue();

            URI absoluteUri;
            try
            {
                absoluteUri = ResolveURI.makeAbsolute(relativeUri, getStaticBaseUriString());
            }
            catch (URISyntaxException e)
            {
                XPathException xe = new XPathException("Invalid URI passed to saxon:last-modified(). Base='" + getStaticBaseUriString() + " Relative='" + relativeUri, e);
                xe.setErrorCode("FODC0005");
                throw xe;
            }

            // The percent-encoding of the resolved URI is checked before it is used to build the
            // URL.
            net.sf.saxon.functions.EncodeForUri.checkPercentEncoding(absoluteUri.ToString());

            URL url;
            try
            {
                url = absoluteUri.toURL();
            }
            catch (java.net.MalformedURLException e)
            {
                XPathException xe = new XPathException("Invalid URL passed to saxon:last-modified(). Base='" + getStaticBaseUriString() + " Relative='" + relativeUri, e);
                xe.setErrorCode("FODC0005");
                throw xe;
            }

            long lastModified;
            try
            {
                URLConnection conn = url.openConnection();

                // Only the timestamp is read from this connection; the body is never consumed.
                conn.setRequestProperty("Accept-Encoding", "gzip");

                conn.connect();
                lastModified = conn.getLastModified();
            }
            catch (IOException e)
            {
                XPathException xe = new XPathException("Cannot read from URI supplied to saxon:last-modified(). Base='" + getStaticBaseUriString() + " Relative='" + relativeUri, e);
                xe.setErrorCode("FODC0002");
                throw xe;
            }

            // URLConnection.getLastModified returns 0 when no timestamp is known, so that case
            // becomes an empty sequence rather than the epoch.
            if (lastModified == 0)
            {
                return ZeroOrOne.empty();
            }

            // Calendar.getInstance uses the default time zone, so the millisecond count becomes a
            // dateTime in local time.
            Calendar c = Calendar.getInstance();
            c.setTimeInMillis(lastModified);

            return new ZeroOrOne(new DateTimeValue(c, true));
        }

    }
    }
