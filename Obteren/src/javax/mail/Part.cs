/*
 * Defines the contract for a message part. It covers reading and replacing content, checking the
 * MIME type, disposition, description and filename, size and line count, working with raw headers,
 * and writing the part to an output stream. Every member is declared to throw MessagingException.
 * Those that read bytes or decoded content, or write the part out, may also throw IOException.
 * Implementers decide how content given through setText, setContent or setDataHandler comes back
 * from getContent, getInputStream or getDataHandler.
 */
namespace javax.mail {

    public interface Part {
        /// <summary>
        /// The two disposition strings, meant for setDisposition and for comparing against what
        /// getDisposition returns.
        /// </summary>
        public const string ATTACHMENT = "attachment";

        public const string INLINE = "inline";

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        void setText(string str);

        /// <summary>
        /// Overload that takes a Multipart. The general setContent(object, string) further down
        /// pairs any content object with a type string.
        /// </summary>
        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        void setContent(javax.mail.Multipart m);

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        void setFileName(string str);

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        void setDataHandler(global::javax.activation.DataHandler dh);

        /// <summary>
        /// getInputStream, getContent and writeTo are the members that add IOException to
        /// MessagingException, since each one works with the part's bytes or decoded content.
        /// </summary>
        [global::IKVM.Attributes.Throws(typeof(global::java.io.IOException), typeof(global::javax.mail.MessagingException))]
        global::java.io.InputStream getInputStream();

        [global::IKVM.Attributes.Throws(typeof(global::java.io.IOException), typeof(global::javax.mail.MessagingException))]
        object getContent();

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        string getContentType();

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        bool isMimeType(string str);

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        void setContent(object obj, string str);

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        void setHeader(string str1, string str2);

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        int getSize();

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        int getLineCount();

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        string getDisposition();

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        void setDisposition(string str);

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        string getDescription();

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        void setDescription(string str);

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        string getFileName();

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        global::javax.activation.DataHandler getDataHandler();

        [global::IKVM.Attributes.Throws(typeof(global::java.io.IOException), typeof(global::javax.mail.MessagingException))]
        void writeTo(global::java.io.OutputStream os);

        /// <summary>
        /// Returns an array, so one header name can carry several values; setHeader and addHeader
        /// are the matching write members.
        /// </summary>
        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        string[] getHeader(string str);

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        void addHeader(string str1, string str2);

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        void removeHeader(string str);

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        global::java.util.Enumeration getAllHeaders();

        /// <summary>
        /// Together, the matching and non-matching enumerations split the headers by the given name
        /// array, as a narrower view than getAllHeaders.
        /// </summary>
        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        global::java.util.Enumeration getMatchingHeaders(string[] strarr);

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        global::java.util.Enumeration getNonMatchingHeaders(string[] strarr);
    }
}
