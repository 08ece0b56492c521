/*
 * Builds and sends one SMTP email through javax.mail, whose classes are reached only by run-time
 * lookups, so messages, sessions and addresses are held as plain objects. Either constructor makes
 * an authenticated session, an empty MIME message and an empty multipart container. Callers then
 * set the sender, add recipients and optional body parts, and call sendMail last. sendMail appends
 * the text part, attaches the multipart and sends it over a transport connected with the stored
 * server, user and password. Each javax.mail member is resolved by name on first use and cached in
 * a static field that later calls, from any instance, reuse.
 */
using System;
using System.Threading;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;


namespace com.weldelia.functions.extfn{

/**
* Mailer somewhat extends Session. It creates a {@link Session} object and can be used in two ways.
* The first is in the Java and Jython/Beanshell case, where the programmer uses the facilities
* provided by the package javax.mail to construct messages with their add methods. The
* second is in the XSLT case where the extension function send-mail does the job. Wnen finished,
* {@link #sendMail} sends the mail. The method {@link #setSender} (String email, String real_name)
* normally has to be called after the construction of a Mailer.
*/
public class Mailer2 : java.lang.Object{
	/// <summary>
	/// Takes the host and user from the given properties and then writes the auth and debug keys
	/// into that same properties object, so the caller's object is changed and its changed contents
	/// are what the session is created from.
	/// </summary>
	public Mailer2(java.util.Properties props, string password){
		this.server = props.getProperty("mail.smtp.host");
		this.user = props.getProperty("mail.smtp.user");
		this.password = password;
		// The "true" auth flag is set before getInstance so the session is created with
		// authentication on and uses the authenticator built from this instance.
		props.setProperty("mail.smtp.auth", "true");
		props.setProperty("mail.debug", "false");
		// The authenticator class is resolved and checked through DynamicNewCheckOnly before
		// newAuthenticator builds the instance; the same check-then-construct pairing is used for
		// every object this class creates.
		ByteCodeHelper.DynamicNewCheckOnly(authenticatorClass());
		// Session.getInstance is passed an authenticator built around this instance, so each Mailer2
		// gets its own session with its own properties.
		this.session = getInstance(props, newAuthenticator(this, null));
		// Session debug output is turned off here as well as through the "mail.debug" property.
		setDebug(this.session, false);
		ByteCodeHelper.DynamicNewCheckOnly(mimeMessageClass());
		// The message and the multipart are created once per instance and gather every recipient
		// and body part added until sendMail.
		this.message = newMimeMessage(this.session);
		ByteCodeHelper.DynamicNewCheckOnly(mimeMultipartClass());
		this.multipart = newMimeMultipart();
	}

	/// <summary>
	/// Builds the session properties itself from the arguments instead of taking them from the
	/// caller, then follows the same setup steps as the other constructor.
	/// </summary>
	public Mailer2(string server, int port, string user, string password){
		this.server = server;
		this.user = user;
		this.password = password;
		java.util.Properties props = new java.util.Properties();
		props.setProperty("mail.smtp.host", server);
		// The port becomes its decimal text, so 2525 is stored as "2525"; the trailing empty
		// string adds nothing.
		props.setProperty("mail.smtp.port", (port).ToString()+"");
		props.setProperty("mail.smtp.user",user);
		props.setProperty("mail.smtp.auth", "true");
		props.setProperty("mail.debug", "false");
		ByteCodeHelper.DynamicNewCheckOnly(authenticatorClass());
		this.session = getInstance(props, newAuthenticator(this, null));
		setDebug(this.session, false);
		ByteCodeHelper.DynamicNewCheckOnly(mimeMessageClass());
		this.message = newMimeMessage(this.session);
		ByteCodeHelper.DynamicNewCheckOnly(mimeMultipartClass());
		this.multipart = newMimeMultipart();
	}

	/**
	* Sets the senders default address and real name (optional).
	*
	* @param emailAddress Default sender's email address
	* @param realName Default sender's real name (can be <code>null</code>)
	* @throws MessagingException
	*/
	[ThrowsAttribute(new string[]{"javax.mail.MessagingException", "java.io.UnsupportedEncodingException"})]
	public virtual void setSender(string emailAddress, string realName){
		// A null real name selects the single-argument InternetAddress constructor; any other
		// value, including an empty string, selects the constructor that also takes a display
		// name.
		if(realName == null){
			ByteCodeHelper.DynamicNewCheckOnly(internetAddressClass());
			this.sender = newInternetAddress(emailAddress);
		}else{
			ByteCodeHelper.DynamicNewCheckOnly(internetAddressClass());
			this.sender = newInternetAddress(emailAddress, realName);
		}
		// The same address is used for From and for Reply-To, which takes an array.
		setFrom(this.message, this.sender);
		// A one-element javax.mail.Address array is built at run time so it can be passed to
		// setReplyTo, whose signature expects Address[].
		object arr = ByteCodeHelper.DynamicNewarray(1, addressClass());
		ByteCodeHelper.DynamicAastore(arr, 0, this.sender);
		setReplyTo(this.message, arr);
	}

	/**
	* Add recipients
	*
	* @param recipientType One of javax.mail.Message.RecipientType.TO, javax.mail.Message.RecipientType.CC ,  javax.mail.Message.ResipientType.BCC
	* @param addresses comma separeted(,) recipient email addresses
	*/
	[ThrowsAttribute(new string[]{"net.sf.saxon.trans.XPathException"})]
	public virtual void addRecipients(object recipientType, object addresses){
		// The two casts only check the argument types and discard their results; a null argument
		// skips its check and is passed through unchanged, so the addresses must be a javax.mail
		// Address array, not a string.
		if(recipientType != null){
			ByteCodeHelper.DynamicCast(recipientType, recipientTypeClass());
		}
		if(addresses != null){
			ByteCodeHelper.DynamicCast(addresses, addressArrayClass());
		}
		try {
			messageAddRecipients(this.message, recipientType, addresses);
		} catch(Exception ex) {
			// DynamicMapException gives back the exception only when it is a MessagingException
			// and null otherwise, so other failures are rethrown unchanged and only messaging
			// errors become an XPathException.
			Exception mapped = ByteCodeHelper.DynamicMapException(ex, ByteCodeHelper.MapFlags.None, messagingExceptionClass());
			if(mapped == null){
				throw;
			}
			// The message from the mail library is appended to a fixed prefix and reported with
			// the error code "SXJM0002", which addBodyPart uses too.
			throw new net.sf.saxon.trans.XPathException("Invalid recipient in send-mail:"+ java.lang.String.valueOf((object)exceptionGetMessage(mapped)), "SXJM0002");
		}
	}

	/**
	* Add body part.
	*
	* @param part javax.mail.internet.MimeBodyPart
	*/
	[ThrowsAttribute(new string[]{"net.sf.saxon.trans.XPathException"})]
	public virtual void addBodyPart(object part){
		// The part must be a javax.mail BodyPart; it is appended to the shared multipart, so parts
		// keep the order of the calls.
		if(part != null){
			ByteCodeHelper.DynamicCast(part, bodyPartClass());
		}
		try {
			multipartAddBodyPart(this.multipart, part);
		} catch(Exception ex) {
			// Maps and wraps errors exactly as addRecipients does, with a different message
			// prefix.
			Exception mapped = ByteCodeHelper.DynamicMapException(ex, ByteCodeHelper.MapFlags.None, messagingExceptionClass());
			if(mapped == null){
				throw;
			}
			throw new net.sf.saxon.trans.XPathException("Invalid content of email:" + java.lang.String.valueOf((object)exceptionGetMessage(mapped)), "SXJM0002");
		}
	}

	/**
	* Sends an email with subject and content specified by parameters.
	*/
	[ThrowsAttribute(new string[]{"javax.mail.MessagingException"})]
	public virtual void sendMail(string subject, string content){
		// A sent date is stamped at each call with the current time.
		setSubject(this.message, subject);
		setSentDate(this.message, new java.util.Date());
		ByteCodeHelper.DynamicNewCheckOnly(mimeBodyPartClass());
		object content_part = newMimeBodyPart();
		// The test is case-sensitive: content containing "<html" or "<xhtml" becomes a UTF-8 HTML
		// part, while "<HTML>" goes to the plain setText; a null content throws here before any
		// mail work.
		if(content.Contains("<html") || content.Contains("<xhtml")){
			setText(content_part, content, "UTF-8", "html");
		}else{
			setText(content_part, content);
		}
		// The text part is added after any parts from addBodyPart, so it is always the last part
		// of the multipart.
		multipartAddBodyPart(this.multipart, content_part);
		setContent(this.message, this.multipart);
		object transport = getTransport(this.session, "smtp");
		// Connects with the server, user and password stored by the constructor.
		transportConnect(transport, this.server, this.user, this.password);
		// Sends to every recipient the message holds, as returned by getAllRecipients across all
		// recipient types.
		transportSendMessage(transport, this.message, getAllRecipients(this.message));
		transportClose(transport);
	}
	
	/// <summary>
	/// Session, sender, message and multipart are typed as object because their javax.mail classes
	/// are known only at run time.
	/// </summary>
	internal object session;
	internal object sender;
	internal string server;
	internal string user;
	/// <summary>
	/// Kept in memory for the explicit connect in sendMail.
	/// </summary>
	internal string password;
	internal object message;
	internal object multipart;
	/// <summary>
	/// Cached Class for the nested authenticator type, filled on first call of authenticatorClass.
	/// </summary>
	internal static java.lang.Class authenticatorClassLiteral;
	/// <summary>
	/// One shared caller identity passed to every run-time lookup in this class, created lazily by
	/// getCallerID.
	/// </summary>
	private static CallerID callerID;

	/// <summary>
	/// No members; its type fills the second parameter of the authenticator constructor, and only
	/// null is passed for it.
	/// </summary>
	internal class AccessMarker : java.lang.Object{
	}

	/// <summary>
	/// Empty concrete CallerID so the class can create its own instance for getCallerID.
	/// </summary>
	private sealed class MailerCallerID : CallerID{
		internal MailerCallerID(){
		}
	}

	/// <summary>
	/// Resolves the nested authenticator class by name the first time and returns the cached Class
	/// afterwards; every other ...Class method here follows this pattern.
	/// </summary>
	internal static java.lang.Class authenticatorClass(){
		if(authenticatorClassLiteral == null){
			authenticatorClassLiteral = ByteCodeHelper.DynamicClassLiteral("com.weldelia.functions.extfn.Mailer2$MyAuthenticator", getCallerID());
		}
		return authenticatorClassLiteral;
	}

	/// <summary>
	/// Lazy: the first call creates the instance and later calls return the same one.
	/// </summary>
	internal static CallerID getCallerID(){
		if(callerID == null){
			callerID = new MailerCallerID();
		}
		return callerID;
	}

	/// <summary>
	/// Constructs the authenticator with this Mailer2 as its first constructor argument.
	/// </summary>
	internal static object newAuthenticator(Mailer2 me , AccessMarker param_1 ){
		// The constructor handle is looked up once by class name and signature, published with
		// Volatile.Write and reused; every other wrapper below caches its handle the same way.
		if(authenticatorConstructor == null)
			Volatile.Write(ref authenticatorConstructor, ByteCodeHelper.DynamicBinderMemberLookup<MH<Mailer2, AccessMarker, object>>(8, "com.weldelia.functions.extfn.Mailer2$MyAuthenticator", "<init>", "(Lcom.weldelia.functions.extfn.Mailer2;Lcom.weldelia.functions.extfn.Mailer2$1;)V", getCallerID()));
		return authenticatorConstructor.Invoke(me , param_1 );
	}

	internal static MH<Mailer2, AccessMarker, object> authenticatorConstructor;

	/// <summary>
	/// Calls the static Session.getInstance, so no target object is passed, unlike the
	/// instance-method wrappers.
	/// </summary>
	internal static object getInstance(java.util.Properties props , object param_1 ){
		if(getInstanceMethod == null)
			Volatile.Write(ref getInstanceMethod, ByteCodeHelper.DynamicBinderMemberLookup<MH<java.util.Properties, object, object>>(6, "javax.mail.Session", "getInstance", "(Ljava.util.Properties;Ljavax.mail.Authenticator;)Ljavax.mail.Session;", getCallerID()));
		return getInstanceMethod.Invoke(props , param_1 );
	}

	internal static MH<java.util.Properties, object, object> getInstanceMethod;

	/// <summary>
	/// Wrappers whose first parameter is named me call an instance method with me as the target
	/// object.
	/// </summary>
	internal static void setDebug(object me , bool boolVal ){
		if(setDebugMethod == null)
			Volatile.Write(ref setDebugMethod, ByteCodeHelper.DynamicBinderMemberLookup<MHV<object, bool>>(5, "javax.mail.Session", "setDebug", "(Z)V", getCallerID()));
		setDebugMethod.Invoke(me , boolVal );
	}

	internal static MHV<object, bool> setDebugMethod;
	internal static java.lang.Class mimeMessageClassLiteral;

	internal static java.lang.Class mimeMessageClass(){
		if(mimeMessageClassLiteral == null){
			mimeMessageClassLiteral = ByteCodeHelper.DynamicClassLiteral("javax.mail.internet.MimeMessage", getCallerID());
		}
		return mimeMessageClassLiteral;
	}

	/// <summary>
	/// Creates a MimeMessage bound to the given session.
	/// </summary>
	internal static object newMimeMessage(object param_0 ){
		if(mimeMessageConstructor == null)
			Volatile.Write(ref mimeMessageConstructor, ByteCodeHelper.DynamicBinderMemberLookup<MH<object, object>>(8, "javax.mail.internet.MimeMessage", "<init>", "(Ljavax.mail.Session;)V", getCallerID()));
		return mimeMessageConstructor.Invoke(param_0 );
	}

	internal static MH<object, object> mimeMessageConstructor;
	internal static java.lang.Class mimeMultipartClassLiteral;

	internal static java.lang.Class mimeMultipartClass(){
		if(mimeMultipartClassLiteral == null){
			mimeMultipartClassLiteral = ByteCodeHelper.DynamicClassLiteral("javax.mail.internet.MimeMultipart", getCallerID());
		}
		return mimeMultipartClassLiteral;
	}

	internal static object newMimeMultipart(){
		if(mimeMultipartConstructor == null)
			Volatile.Write(ref mimeMultipartConstructor, ByteCodeHelper.DynamicBinderMemberLookup<MH<object>>(8, "javax.mail.internet.MimeMultipart", "<init>", "()V", getCallerID()));
		return mimeMultipartConstructor.Invoke();
	}

	internal static MH<object> mimeMultipartConstructor;
	internal static java.lang.Class internetAddressClassLiteral;

	internal static java.lang.Class internetAddressClass(){
		if(internetAddressClassLiteral == null){
			internetAddressClassLiteral = ByteCodeHelper.DynamicClassLiteral("javax.mail.internet.InternetAddress", getCallerID());
		}
		return internetAddressClassLiteral;
	}

	/// <summary>
	/// Two cached constructor handles exist, one per InternetAddress overload, matching the two
	/// branches in setSender.
	/// </summary>
	internal static object newInternetAddress(string param_0 ){
		if(internetAddressConstructor == null)
			Volatile.Write(ref internetAddressConstructor, ByteCodeHelper.DynamicBinderMemberLookup<MH<string, object>>(8, "javax.mail.internet.InternetAddress", "<init>", "(Ljava.lang.String;)V", getCallerID()));
		return internetAddressConstructor.Invoke(param_0 );
	}

	internal static MH<string, object> internetAddressConstructor;

	internal static object newInternetAddress(string param_0 , string param_1 ){
		if(internetAddressWithNameConstructor == null)
			Volatile.Write(ref internetAddressWithNameConstructor, ByteCodeHelper.DynamicBinderMemberLookup<MH<string, string, object>>(8, "javax.mail.internet.InternetAddress", "<init>", "(Ljava.lang.String;Ljava.lang.String;)V", getCallerID()));
		return internetAddressWithNameConstructor.Invoke(param_0 , param_1 );
	}

	internal static MH<string, string, object> internetAddressWithNameConstructor;

	internal static void setFrom(object me , object param_1 ){
		if(setFromMethod == null)
			Volatile.Write(ref setFromMethod, ByteCodeHelper.DynamicBinderMemberLookup<MHV<object, object>>(5, "javax.mail.internet.MimeMessage", "setFrom", "(Ljavax.mail.Address;)V", getCallerID()));
		setFromMethod.Invoke(me , param_1 );
	}

	internal static MHV<object, object> setFromMethod;
	internal static java.lang.Class addressClassLiteral;

	internal static java.lang.Class addressClass(){
		if(addressClassLiteral == null){
			addressClassLiteral = ByteCodeHelper.DynamicClassLiteral("javax.mail.Address", getCallerID());
		}
		return addressClassLiteral;
	}

	/// <summary>
	/// The argument must be an Address array, as built in setSender.
	/// </summary>
	internal static void setReplyTo(object me , object param_1 ){
		if(setReplyToMethod == null)
			Volatile.Write(ref setReplyToMethod, ByteCodeHelper.DynamicBinderMemberLookup<MHV<object, object>>(5, "javax.mail.internet.MimeMessage", "setReplyTo", "([Ljavax.mail.Address;)V", getCallerID()));
		setReplyToMethod.Invoke(me , param_1 );
	}

	internal static MHV<object, object> setReplyToMethod;
	internal static java.lang.Class recipientTypeClassLiteral;

	internal static java.lang.Class recipientTypeClass(){
		if(recipientTypeClassLiteral == null){
			recipientTypeClassLiteral = ByteCodeHelper.DynamicClassLiteral("javax.mail.Message$RecipientType", getCallerID());
		}
		return recipientTypeClassLiteral;
	}

	internal static java.lang.Class addressArrayClassLiteral;

	/// <summary>
	/// Uses the JVM array descriptor form of the name to resolve the Address[] class for the cast
	/// in addRecipients.
	/// </summary>
	internal static java.lang.Class addressArrayClass(){
		if(addressArrayClassLiteral == null){
			addressArrayClassLiteral = ByteCodeHelper.DynamicClassLiteral("[Ljavax.mail.Address;", getCallerID());
		}
		return addressArrayClassLiteral;
	}

	/// <summary>
	/// Looked up on MimeMessage with a RecipientType and an Address array.
	/// </summary>
	internal static void messageAddRecipients(object me , object param_1 , object param_2 ){
		if(addRecipientsMethod == null)
			Volatile.Write(ref addRecipientsMethod, ByteCodeHelper.DynamicBinderMemberLookup<MHV<object, object, object>>(5, "javax.mail.internet.MimeMessage", "addRecipients", "(Ljavax.mail.Message$RecipientType;[Ljavax.mail.Address;)V", getCallerID()));
		addRecipientsMethod.Invoke(me , param_1 , param_2 );
	}

	internal static MHV<object, object, object> addRecipientsMethod;
	internal static java.lang.Class messagingExceptionClassLiteral;

	internal static java.lang.Class messagingExceptionClass(){
		if(messagingExceptionClassLiteral == null){
			messagingExceptionClassLiteral = ByteCodeHelper.DynamicClassLiteral("javax.mail.MessagingException", getCallerID());
		}
		return messagingExceptionClassLiteral;
	}

	/// <summary>
	/// Used only on exceptions already mapped to MessagingException.
	/// </summary>
	internal static string exceptionGetMessage(object me ){
		if(getMessageMethod == null)
			Volatile.Write(ref getMessageMethod, ByteCodeHelper.DynamicBinderMemberLookup<MH<object, string>>(5, "javax.mail.MessagingException", "getMessage", "()Ljava.lang.String;", getCallerID()));
		return getMessageMethod.Invoke(me );
	}

	internal static MH<object, string> getMessageMethod;
	internal static java.lang.Class bodyPartClassLiteral;

	internal static java.lang.Class bodyPartClass(){
		if(bodyPartClassLiteral == null){
			bodyPartClassLiteral = ByteCodeHelper.DynamicClassLiteral("javax.mail.BodyPart", getCallerID());
		}
		return bodyPartClassLiteral;
	}

	internal static void multipartAddBodyPart(object me , object param_1 ){
		if(addBodyPartMethod == null)
			Volatile.Write(ref addBodyPartMethod, ByteCodeHelper.DynamicBinderMemberLookup<MHV<object, object>>(5, "javax.mail.Multipart", "addBodyPart", "(Ljavax.mail.BodyPart;)V", getCallerID()));
		addBodyPartMethod.Invoke(me , param_1 );
	}

	internal static MHV<object, object> addBodyPartMethod;

	internal static void setSubject(object me , string subject ){
		if(setSubjectMethod == null)
			Volatile.Write(ref setSubjectMethod, ByteCodeHelper.DynamicBinderMemberLookup<MHV<object, string>>(5, "javax.mail.internet.MimeMessage", "setSubject", "(Ljava.lang.String;)V", getCallerID()));
		setSubjectMethod.Invoke(me , subject );
	}

	internal static MHV<object, string> setSubjectMethod;

	internal static void setSentDate(object me , java.util.Date param_1 ){
		if(setSentDateMethod == null)
			Volatile.Write(ref setSentDateMethod, ByteCodeHelper.DynamicBinderMemberLookup<MHV<object, java.util.Date>>(5, "javax.mail.internet.MimeMessage", "setSentDate", "(Ljava.util.Date;)V", getCallerID()));
		setSentDateMethod.Invoke(me , param_1 );
	}

	internal static MHV<object, java.util.Date> setSentDateMethod;
	internal static java.lang.Class mimeBodyPartClassLiteral;

	internal static java.lang.Class mimeBodyPartClass(){
		if(mimeBodyPartClassLiteral == null){
			mimeBodyPartClassLiteral = ByteCodeHelper.DynamicClassLiteral("javax.mail.internet.MimeBodyPart", getCallerID());
		}
		return mimeBodyPartClassLiteral;
	}

	internal static object newMimeBodyPart(){
		if(mimeBodyPartConstructor == null)
			Volatile.Write(ref mimeBodyPartConstructor, ByteCodeHelper.DynamicBinderMemberLookup<MH<object>>(8, "javax.mail.internet.MimeBodyPart", "<init>", "()V", getCallerID()));
		return mimeBodyPartConstructor.Invoke();
	}

	internal static MH<object> mimeBodyPartConstructor;

	/// <summary>
	/// Three-string overload: text, charset and MIME subtype, used for the HTML case.
	/// </summary>
	internal static void setText(object me , string param_1 , string param_2 , string param_3 ){
		if(setTextWithCharsetMethod == null)
			Volatile.Write(ref setTextWithCharsetMethod, ByteCodeHelper.DynamicBinderMemberLookup<MHV<object, string, string, string>>(5, "javax.mail.internet.MimeBodyPart", "setText", "(Ljava.lang.String;Ljava.lang.String;Ljava.lang.String;)V", getCallerID()));
		setTextWithCharsetMethod.Invoke(me , param_1 , param_2 , param_3 );
	}

	internal static MHV<object, string, string, string> setTextWithCharsetMethod;

	/// <summary>
	/// Single-string overload used for non-HTML content.
	/// </summary>
	internal static void setText(object me , string param_1 ){
		if(setTextMethod == null)
			Volatile.Write(ref setTextMethod, ByteCodeHelper.DynamicBinderMemberLookup<MHV<object, string>>(5, "javax.mail.internet.MimeBodyPart", "setText", "(Ljava.lang.String;)V", getCallerID()));
		setTextMethod.Invoke(me , param_1 );
	}

	internal static MHV<object, string> setTextMethod;

	internal static void setContent(object me , object param_1 ){
		if(setContentMethod == null)
			Volatile.Write(ref setContentMethod, ByteCodeHelper.DynamicBinderMemberLookup<MHV<object, object>>(5, "javax.mail.internet.MimeMessage", "setContent", "(Ljavax.mail.Multipart;)V", getCallerID()));
		setContentMethod.Invoke(me , param_1 );
	}

	internal static MHV<object, object> setContentMethod;

	/// <summary>
	/// Returns a Transport for the named protocol; sendMail asks for "smtp".
	/// </summary>
	internal static object getTransport(object me , string protocol ){
		if(getTransportMethod == null)
			Volatile.Write(ref getTransportMethod, ByteCodeHelper.DynamicBinderMemberLookup<MH<object, string, object>>(5, "javax.mail.Session", "getTransport", "(Ljava.lang.String;)Ljavax.mail.Transport;", getCallerID()));
		return getTransportMethod.Invoke(me , protocol );
	}

	internal static MH<object, string, object> getTransportMethod;

	/// <summary>
	/// Explicit host, user and password connect, separate from the session's authenticator.
	/// </summary>
	internal static void transportConnect(object me , string param_1 , string param_2 , string param_3 ){
		if(connectMethod == null)
			Volatile.Write(ref connectMethod, ByteCodeHelper.DynamicBinderMemberLookup<MHV<object, string, string, string>>(5, "javax.mail.Transport", "connect", "(Ljava.lang.String;Ljava.lang.String;Ljava.lang.String;)V", getCallerID()));
		connectMethod.Invoke(me , param_1 , param_2 , param_3 );
	}

	internal static MHV<object, string, string, string> connectMethod;

	/// <summary>
	/// Returns an Address array with all recipients, passed straight to sendMessage.
	/// </summary>
	internal static object getAllRecipients(object me ){
		if(getAllRecipientsMethod == null)
			Volatile.Write(ref getAllRecipientsMethod, ByteCodeHelper.DynamicBinderMemberLookup<MH<object, object>>(5, "javax.mail.internet.MimeMessage", "getAllRecipients", "()[Ljavax.mail.Address;", getCallerID()));
		return getAllRecipientsMethod.Invoke(me );
	}

	internal static MH<object, object> getAllRecipientsMethod;

	internal static void transportSendMessage(object me , object param_1 , object param_2 ){
		if(sendMessageMethod == null)
			Volatile.Write(ref sendMessageMethod, ByteCodeHelper.DynamicBinderMemberLookup<MHV<object, object, object>>(5, "javax.mail.Transport", "sendMessage", "(Ljavax.mail.Message;[Ljavax.mail.Address;)V", getCallerID()));
		sendMessageMethod.Invoke(me , param_1 , param_2 );
	}

	internal static MHV<object, object, object> sendMessageMethod;

	/// <summary>
	/// Closes the transport opened by transportConnect at the end of sendMail.
	/// </summary>
	internal static void transportClose(object me ){
		if(closeMethod == null)
			Volatile.Write(ref closeMethod, ByteCodeHelper.DynamicBinderMemberLookup<MHV<object>>(5, "javax.mail.Transport", "close", "()V", getCallerID()));
		closeMethod.Invoke(me );
	}

	internal static MHV<object> closeMethod;
}

}
