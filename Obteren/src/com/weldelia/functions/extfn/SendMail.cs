/*
 * Sends an email from XPath through SMTP and returns true once the message has gone out. The call
 * method checks the supplied options map against the OPTION_DETAILS declaration, built once in the
 * static constructor, and turns those options into mail session properties. It passes the
 * properties and password to a Mailer2, then adds the sender, the recipients and any attachment
 * body parts, and finally sends the subject and body. The private helpers parse addresses, read
 * typed values from attachment maps, and build MIME parts. Each failure comes back as an
 * XPathException carrying an SXJM or SXJE code.
 */
using System;
using com.sun.mail.util;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.ma.map;
using net.sf.saxon.om;
using net.sf.saxon.query;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using javax.activation;
using javax.mail;
using javax.mail.internet;
using javax.xml.transform.stream;

namespace com.weldelia.functions.extfn
{
public class SendMail : SystemFunction
{
    /// <summary>
    /// Option declaration shared by every call, assigned in the static constructor. It decides
    /// which keys are required, which types they take, and which defaults fill in absent keys.
    /// </summary>
    public static OptionsParameter OPTION_DETAILS;

    /// <summary>
    /// Accepts either a bare address or the form "Name &lt;addr&gt;". The display-name form is
    /// split on "&lt;", and the two pieces are trimmed by position rather than by searching for
    /// spaces.
    /// </summary>
    private static object parseInternetAddress(string s, XPathContext xpc)
    {
        if (java.lang.String.instancehelper_contains(s, "<"))
        {
            string[] array = java.lang.String.instancehelper_split(s, "<");
            // For "Name <addr>" the first piece is "Name " and its last character is dropped,
            // giving "Name". This assumes exactly one character, usually a space, sits before "<".
            // When the input starts with "<", the first piece is empty and the personal name stays
            // null.
            string text = (java.lang.String.instancehelper_length(array[0]) > 0) ? java.lang.String.instancehelper_substring(array[0], 0, java.lang.String.instancehelper_length(array[0]) - 1) : null;
            // Drops the final character of the second piece, expected to be ">", so "addr>"
            // becomes "addr". Anything after ">" would be kept, apart from its last character.
            string text2 = java.lang.String.instancehelper_substring(array[1], 0, java.lang.String.instancehelper_length(array[1]) - 1);
            try
            {
                object result = new InternetAddress(text2, text);
                return result;
            }
            catch (java.io.UnsupportedEncodingException ex)
            {
                string message = new java.lang.StringBuilder().append("saxon:send-mail error:").append(java.lang.Throwable.instancehelper_getMessage(ex)).toString();
                string errorCode = "SXJM0002";
                XPathContext context = xpc;
                throw new XPathException(message, errorCode, context);
            }
        }
        // Reached only when there is no "<", so the whole string is parsed as one address and
        // parse errors are reported under SXJM0002.
        try
        {
            object result = new InternetAddress(s);
            return result;
        }
        catch (AddressException ex3)
        {
            string message2 = new java.lang.StringBuilder().append("saxon:send-mail error:").append(ex3.getMessage()).toString();
            string errorCode2 = "SXJM0002";
            XPathContext context2 = xpc;
            throw new XPathException(message2, errorCode2, context2);
        }
    }

    /// <summary>
    /// Looks up a key in an attachment map, materializes its value and checks it against the
    /// expected sequence type. Callers in this class pass a null emsg, so without a value they get
    /// null back rather than an error.
    /// </summary>
    private static GroundedValue checkMailProperty(XPathContext context, MapItem smtp, string propname, string emsg, SequenceType type)
    {
        try
        {
            string key = propname;
            // Materializing turns the lazily evaluated map entry into a grounded value that can be
            // type-checked and returned.
            GroundedValue materializedValue = ((Sequence)smtp.get(new StringValue(key))).materialize();
            if (!type.matches(materializedValue, context.getConfiguration().getTypeHierarchy()))
            {
                string message = new java.lang.StringBuilder().append("saxon:send-mail error: Invalid type for email configuration option ").append(propname).toString();
                string errorCode = "SXJM0001";
                XPathContext context2 = context;
                throw new XPathException(message, errorCode, context2);
            }
            GroundedValue result = materializedValue;
            return result;
        }
        catch (Exception e) when (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(e, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) != null)
        {
        }
        if (emsg != null)
        {
            XPathException exception = new XPathException(emsg);
            throw exception;
        }
        return null;
    }

    /// <summary>
    /// Reduces an option value to the string of its first item. Both a null sequence and an empty
    /// one give null, which later tells the code to use defaults or skip a property.
    /// </summary>
    private string toStringOrNull(Sequence seq)
    {
        try
        {
            if (seq == null)
            {
                return null;
            }
            // head returns null on an empty sequence, so the ternary covers that case without an
            // exception.
            Item item = seq.head();
            return (item != null) ? item.getStringValue() : null;
        }
        catch (XPathException)
        {
            return null;
        }
    }

    /// <summary>
    /// Turns each string item into an InternetAddress, in order. Any exception while parsing an
    /// item is rewrapped as SXJM0002 with the prefix "sendMail Error:", and processing stops at the
    /// first bad address.
    /// </summary>
    private static object createRecipients(Sequence seq, XPathContext context)
    {
        java.util.ArrayList arrayList = new java.util.ArrayList();
        SequenceIterator sequenceIterator = seq.iterate();
        Item item;
        while ((item = sequenceIterator.next()) != null)
        {
            try
            {
                java.util.ArrayList arrayList2 = arrayList;
                object value = parseInternetAddress(item.getStringValue(), context);
                arrayList2.add(value);
            }
            catch (Exception e) when (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(e, IKVM.Runtime.ByteCodeHelper.MapFlags.None) != null)
            {
                java.lang.Exception exception = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(e, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                string message = new java.lang.StringBuilder()
                    .append("sendMail Error:")
                    .append(java.lang.Throwable.instancehelper_getMessage(exception))
                    .toString();
                string errorCode = "SXJM0002";
                XPathContext context2 = context;
                throw new XPathException(message, errorCode, context2);
            }
        }
        // The typed empty array gives toArray the element type, so the result is an
        // InternetAddress[]. An empty input sequence yields a zero-length array.
        return (InternetAddress[])arrayList.toArray((object[])new InternetAddress[0]);
    }

    /// <summary>
    /// Builds one MIME body part from a map describing the attachment. Content keys are tried in a
    /// fixed order: contentFromFile, then contentFromURI, then stringContent or contentFromString.
    /// The first key that gives a non-null string wins and returns the part. If none does, the call
    /// fails with SXJE0051.
    /// </summary>
    private static object createAttachment(XPathContext context, Item attachmentItem)
    {
        MapItem mapItem;
        // Anything other than a map, such as a plain string, is rejected before any part is
        // created.
        if (attachmentItem is MapItem)
        {
            mapItem = (MapItem)attachmentItem;
        }
        else
        {
            string message = "saxon:send-mail error: Invalid attachment type ";
            string errorCode = "SXJE0051";
            XPathContext context2 = context;
            throw new XPathException(message, errorCode, context2);
        }
        // One part is created up front, and each branch either fills it and returns it or falls
        // through to the next key.
        object result = new MimeBodyPart();
        string text = null;
        // An explicit filename is applied first so that the file branch can tell whether to supply
        // its own name.
        if (mapItem.get(new StringValue("setFilename")) != null)
        {
            text = ((Item)checkMailProperty(context, mapItem, "setFilename", null, SequenceType.SINGLE_STRING)).getStringValue();
            MimeBodyPart mimeBodyPart = (MimeBodyPart)result;
            string text2 = text;
            ((BodyPart)mimeBodyPart).setFileName(text2);
        }
        if (mapItem.get(new StringValue("contentFromFile")) != null)
        {
            string text3 = checkMailProperty(context, mapItem, "contentFromFile", null, SequenceType.SINGLE_STRING).getStringValue();
            if (text3 != null)
            {
                FileDataSource dataSource = new FileDataSource(text3);
                MimeBodyPart mimeBodyPart2 = (MimeBodyPart)result;
                ((BodyPart)mimeBodyPart2).setDataHandler(new DataHandler((DataSource)dataSource));
                // Without setFilename, the part takes the file's name from the data source. So a
                // map with only contentFromFile still produces a named attachment.
                if (text == null)
                {
                    MimeBodyPart mimeBodyPart3 = (MimeBodyPart)result;
                    string text4 = ((DataSource)dataSource).getName();
                    ((BodyPart)mimeBodyPart3).setFileName(text4);
                }
                return result;
            }
        }
        // The URL is only parsed here. Its content is read through the DataHandler when the
        // message is written out, not at this point.
        if (mapItem.get(new StringValue("contentFromURI")) != null)
        {
            string text5 = ((Item)checkMailProperty(context, mapItem, "contentFromURI", null, SequenceType.SINGLE_STRING)).getStringValue();
            if (text5 != null)
            {
                java.net.URL url;
                try
                {
                    url = new java.net.URL(text5);
                }
                catch (java.net.MalformedURLException exception)
                {
                    string message2 = new java.lang.StringBuilder().append("Error in attachment value cotnentFromURL: ").append(java.lang.Throwable.instancehelper_getMessage(exception)).toString();
                    string errorCode2 = "SXJE0051";
                    XPathContext context3 = context;
                    throw new XPathException(message2, errorCode2, context3);
                }
                MimeBodyPart mimeBodyPart4 = (MimeBodyPart)result;
                ((BodyPart)mimeBodyPart4).setDataHandler(new DataHandler(url));
                return result;
            }
        }
        // The else-if means contentFromString is looked at only when stringContent is absent. If
        // both keys are present, stringContent alone is used.
        if (mapItem.get(new StringValue("stringContent")) != null)
        {
            string text6 = ((Item)checkMailProperty(context, mapItem, "stringContent", null, SequenceType.SINGLE_STRING)).getStringValue();
            if (text6 != null)
            {
                MimeBodyPart mimeBodyPart5 = (MimeBodyPart)result;
                string text7 = text6;
                ((BodyPart)mimeBodyPart5).setText(text7);
                return result;
            }
        }
        else if (mapItem.get(new StringValue("contentFromString")) != null)
        {
            string text8 = ((Item)checkMailProperty(context, mapItem, "contentFromString", null, SequenceType.SINGLE_STRING)).getStringValue();
            if (text8 != null)
            {
                MimeBodyPart mimeBodyPart6 = (MimeBodyPart)result;
                string text7 = text8;
                ((BodyPart)mimeBodyPart6).setText(text7);
                return result;
            }
        }
        // Reached when the map has none of the content keys, or when each present key gave no
        // usable string.
        string message3 = "Invalid name/number of arguments  for attachment map";
        string errorCode3 = "SXJE0051";
        XPathContext context4 = context;
        throw new XPathException(message3, errorCode3, context4);
    }

    /// <summary>
    /// Returns zero, so no special-property flags are declared for calls to this function.
    /// </summary>
    public override int getSpecialProperties(Expression[] arguments)
    {
        return 0;
    }

    /// <summary>
    /// Arguments are, in order: the options map, the subject, the body item, and an optional
    /// sequence of attachment maps. The options are resolved first, then the session properties,
    /// then the sender and recipients, then attachments and body, and the send itself comes last.
    /// </summary>
    public override Sequence call(XPathContext context, Sequence[] arguments)
    {
        string subject = arguments[1].head().getStringValue();
        Item item = arguments[2].head();
        MapItem suppliedOptions = (MapItem)arguments[0].head();
        // processSuppliedOptions applies the declared defaults and types, so cc, bcc, html, ssl
        // and port always have values even when the caller leaves them out.
        java.util.Map options = OPTION_DETAILS.processSuppliedOptions(suppliedOptions, context);
        string subjectLine = "";
        string stringOrNull = toStringOrNull((Sequence)options.get("smtp-server"));
        string stringOrNull2 = toStringOrNull((Sequence)options.get("from"));
        string stringOrNull3 = toStringOrNull((Sequence)options.get("username"));
        string stringOrNull4 = toStringOrNull((Sequence)options.get("password"));
        string stringOrNull5 = toStringOrNull((Sequence)options.get("realname"));
        GroundedValue materializedValue = ((Sequence)options.get("to")).materialize();
        GroundedValue materializedValue2 = ((Sequence)options.get("cc")).materialize();
        GroundedValue materializedValue3 = ((Sequence)options.get("bcc")).materialize();
        string text = toStringOrNull((Sequence)options.get("port"));
        int num2;
        try
        {
            // The port option defaults to the integer 25, so text is normally "25" and the literal
            // 25 only covers a missing entry. A value like "abc" that escapes option checking is
            // reported as SXJM0001.
            num2 = (text != null) ? java.lang.Integer.parseInt(text) : 25;
        }
        catch (java.lang.NumberFormatException exception)
        {
            string message = new java.lang.StringBuilder().append("saxon:send-mail: Invalid port number ").append(java.lang.Throwable.instancehelper_getMessage(exception)).toString();
            string errorCode = "SXJM0001";
            XPathContext context2 = context;
            throw new XPathException(message, errorCode, context2);
        }
        string stringOrNull6 = toStringOrNull((Sequence)options.get("html"));
        // Compares the string form of the boolean, so only an html value whose string is exactly
        // "true" sets the flag. The flag then steers body serialization below.
        bool flag = java.lang.String.instancehelper_equals("true", (object)stringOrNull6);
        // ssl has a false default, so head is non-null here and its effective boolean value
        // decides whether the SSL block runs.
        bool flag2 = ((Sequence)options.get("ssl")).head().effectiveBooleanValue();
        java.util.Properties properties = new java.util.Properties();
        properties.setProperty("mail.smtp.host", stringOrNull);
        properties.setProperty("mail.smtp.port", new java.lang.StringBuilder().append(num2).append("").toString());
        if (stringOrNull3 != null)
        {
            properties.setProperty("mail.smtp.user", stringOrNull3);
        }
        // Authentication is always requested, whether or not a username was given. A
        // "mail.smtp.auth" entry in the options can still replace this setting in the loop below.
        properties.setProperty("mail.smtp.auth", "true");
        properties.setProperty("mail.debug", "false");
        // With ssl set, the server certificate is validated and connections use SSL sockets on the
        // same port. Fallback is disabled so a failed SSL connection is not retried in plain text.
        if (flag2)
        {
            MailSSLSocketFactory socketFactory = null;
            try
            {
                socketFactory = new MailSSLSocketFactory();
            }
            catch (java.security.GeneralSecurityException ex3)
            {
                java.lang.Throwable.instancehelper_printStackTrace(ex3);
            }
            ((java.util.Hashtable)properties).put((object)"mail.smtp.ssl.socketFactory", (object)socketFactory);
            properties.setProperty("mail.smtp.starttls.enable", "true");
            properties.setProperty("mail.smtp.socketFactory.port", new java.lang.StringBuilder().append(num2).append("").toString());
            properties.setProperty("mail.smtp.socketFactory.class", "javax.net.ssl.SSLSocketFactory");
            properties.setProperty("mail.smtp.socketFactory.fallback", "false");
        }
        // Walks the raw supplied map, not the processed options, so keys outside the declaration
        // still reach the mail session. This loop runs after the fixed settings, so for example
        // "mail.smtp.port" given here overrides the computed port.
        java.util.Iterator iterator = suppliedOptions.keyValuePairs().iterator();
        while (iterator.hasNext())
        {
            KeyValuePair keyValuePair = (KeyValuePair)iterator.next();
            if (java.lang.String.instancehelper_startsWith(keyValuePair.key.getStringValue(), "mail."))
            {
                GroundedValue value4 = keyValuePair.value;
                Item item2 = ((Sequence)value4).head();
                // A key bound to an empty sequence is skipped and leaves any earlier value for
                // that property in place.
                if (item2 != null)
                {
                    properties.setProperty(keyValuePair.key.getStringValue(), item2.getStringValue());
                }
            }
        }
        // The mailer gets the finished properties and the password. Properties set after this
        // point would not reach it, which is why all of them are built first.
        Mailer2 mailer = new Mailer2(properties, stringOrNull4);
        try
        {
            mailer.setSender(stringOrNull2, stringOrNull5);
        }
        catch (Exception e3) when (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(e3, IKVM.Runtime.ByteCodeHelper.MapFlags.None) != null)
        {
            java.lang.Exception exception2 = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(e3, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
            string message2 = new java.lang.StringBuilder().append("saxon:send-mail error in sender details: ").append(java.lang.Throwable.instancehelper_getMessage(exception2)).toString();
            string errorCode2 = "SXJM0001";
            XPathContext context3 = context;
            throw new XPathException(message2, errorCode2, context3);
        }
        // "to" is a required option, so TO recipients are always added. CC and BCC are added only
        // when their sequences are non-empty, avoiding empty recipient lists.
        object recipients = createRecipients(materializedValue, context);
        mailer.addRecipients(Message.RecipientType.TO, recipients);
        if (materializedValue2.getLength() > 0)
        {
            recipients = createRecipients(materializedValue2, context);
            mailer.addRecipients(Message.RecipientType.CC, recipients);
        }
        if (materializedValue3.getLength() > 0)
        {
            recipients = createRecipients(materializedValue3, context);
            mailer.addRecipients(Message.RecipientType.BCC, recipients);
        }
        if (subject != null)
        {
            subjectLine = subject;
        }
        // The fourth argument is optional. Each attachment becomes its own body part, in sequence
        // order.
        if (arguments.Length == 4)
        {
            Sequence sequence = arguments[3];
            SequenceIterator sequenceIterator = sequence.iterate();
            Item item3;
            while ((item3 = sequenceIterator.next()) != null)
            {
                // Only MessagingException is rewrapped here. XPathExceptions from
                // createAttachment, such as a non-map item, pass through with their own SXJE0051
                // code.
                try
                {
                    object value5 = createAttachment(context, item3);
                    mailer.addBodyPart(value5);
                }
                catch (MessagingException ex5)
                {
                    string message3 = new java.lang.StringBuilder().append("Error in send-mail attachment(s): ").append(ex5.getMessage()).toString();
                    string errorCode3 = "SXJM0002";
                    XPathContext context4 = context;
                    throw new XPathException(message3, errorCode3, context4);
                }
            }
        }
        string text2 = "";
        // A plain string body is sent as it is. Other items are serialized as indented HTML and
        // the resulting markup becomes the body text; with no body item and html false, the body
        // stays empty.
        if (item is StringValue)
        {
            text2 = item.getStringValue();
        }
        else if (item is Item || flag)
        {
            java.io.StringWriter stringWriter = new java.io.StringWriter();
            StreamResult result = new StreamResult(stringWriter);
            java.util.Properties properties2 = new java.util.Properties();
            properties2.setProperty("method", "html");
            properties2.setProperty("indent", "yes");
            try
            {
                // The body item is cast to a node for serialization, so a non-string body is
                // expected to be a node.
                QueryResult.serialize((NodeInfo)item, result, properties2);
            }
            catch (XPathException exception3)
            {
                string message4 = new java.lang.StringBuilder().append("Serialization failed: ").append(java.lang.Throwable.instancehelper_getMessage(exception3)).toString();
                string errorCode4 = "SXJM0001";
                XPathContext context5 = context;
                throw new XPathException(message4, errorCode4, context5);
            }
            text2 = stringWriter.toString();
        }
        // Any exception thrown while sending is reported under the "authentication failure" prefix
        // with SXJM0002, whatever its actual cause, for example a refused connection.
        try
        {
            mailer.sendMail(subjectLine, text2);
        }
        catch (Exception e6) when (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(e6, IKVM.Runtime.ByteCodeHelper.MapFlags.None) != null)
        {
            java.lang.Exception exception4 = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(e6, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
            string message5 = new java.lang.StringBuilder().append("Send-mail authentication failure: ").append(java.lang.Throwable.instancehelper_getMessage(exception4)).toString();
            string errorCode5 = "SXJM0002";
            XPathContext context6 = context;
            throw new XPathException(message5, errorCode5, context6);
        }
        // Success is only signalled by this return. Every failure path above throws instead of
        // returning false.
        return BooleanValue.TRUE;
    }

    /// <summary>
    /// Declares the options once, when the class is loaded. smtp-server and "to" are required, and
    /// cc, bcc, html, ssl and port get defaults. from, username, password and realname have none,
    /// so absent ones come back null from toStringOrNull.
    /// </summary>
    static SendMail()
    {
        OptionsParameter optionsParameter = new OptionsParameter();
        optionsParameter.addRequiredOption("smtp-server", SequenceType.SINGLE_STRING);
        optionsParameter.addRequiredOption("to", SequenceType.STRING_SEQUENCE);
        optionsParameter.addAllowedOption("cc", SequenceType.STRING_SEQUENCE, EmptyAtomicSequence.getInstance());
        optionsParameter.addAllowedOption("bcc", SequenceType.STRING_SEQUENCE, EmptyAtomicSequence.getInstance());
        optionsParameter.addAllowedOption("from", SequenceType.SINGLE_STRING);
        optionsParameter.addAllowedOption("username", SequenceType.SINGLE_STRING);
        optionsParameter.addAllowedOption("password", SequenceType.SINGLE_STRING);
        optionsParameter.addAllowedOption("realname", SequenceType.SINGLE_STRING);
        optionsParameter.addAllowedOption("html", SequenceType.SINGLE_BOOLEAN, BooleanValue.FALSE);
        optionsParameter.addAllowedOption("ssl", SequenceType.SINGLE_BOOLEAN, BooleanValue.FALSE);
        optionsParameter.addAllowedOption("port", SequenceType.SINGLE_INTEGER, new Int64Value(25L));
        // A missing required option, such as no smtp-server, is reported with SXJM0001.
        optionsParameter.setErrorCodeForAbsentValue("SXJM0001");
        // Allowing casts from strings lets callers give values like "465" for port or "true" for
        // ssl and still pass the declared integer and boolean types.
        optionsParameter.setAllowCastFromString(true);
        OPTION_DETAILS = optionsParameter;
    }
}
}
