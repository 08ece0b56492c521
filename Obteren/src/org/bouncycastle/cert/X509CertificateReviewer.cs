/*
 * Reviews the ASN.1 structure of an encoded X.509 certificate and reports each problem as a
 * finding instead of stopping at the first one. The byte-array entry point parses the encoding and
 * requires a top-level SEQUENCE, and both entry points hand a sequence and a fresh findings list
 * to reviewSequence. reviewSequence checks the three certificate elements one by one, appending to
 * that shared list, and builds a certificate holder only if no ERROR finding has been recorded
 * yet. The list is then frozen inside a Review, which callers query for validity, findings and the
 * holder.
 */
namespace org.bouncycastle.cert
{
	using IKVM.Runtime;
	using java.io;
	using java.lang;
	using java.util;
	using org.bouncycastle.asn1;
	using org.bouncycastle.asn1.x509;
	using org.bouncycastle.util;

	/// <summary>
	/// A utility for reviewing the DER/BER structure of an X.509 certificate.
	/// <para>
	/// Problems found are reported as a list of findings so that the certificate
	/// can be examined rather than rejected out of hand.
	/// </para>
	/// </summary>
	public class X509CertificateReviewer
	{
		/// <summary>
		/// A single finding from a review of a certificate.
		/// </summary>
		public class Finding
		{
			private X509CertificateReviewer.Severity severity;
			private string location;
			private string message;
			private global::System.Exception cause;

			internal Finding(X509CertificateReviewer.Severity severity, string location, string message,
                global::System.Exception cause) : base()
            {
				this.severity = severity;
				this.location = location;
				this.message = message;
				this.cause = cause;
			}

			/// <returns> the severity of the finding </returns>
			public virtual X509CertificateReviewer.Severity getSeverity()
            {
				return severity;
			}

			/// <returns> where in the certificate the issue was seen </returns>
			public virtual string getLocation()
            {
				return location;
			}

			/// <returns> a human readable description of the issue </returns>
			public virtual string getMessage()
            {
				return message;
			}

			/// <returns> the exception raised during the review, or null </returns>
			public virtual global::System.Exception getCause()
            {
				return cause;
			}

			public override string ToString()
            {
				return severity + " [" + location + "] " + message;
			}
		}

		/// <summary>
		/// The result of a review - the list of findings plus, if the certificate
		/// could be walked at all, a holder for it.
		/// </summary>
		public class Review
		{
			private List findings;
			private X509CertificateHolder certificate;

			internal Review(List findings, X509CertificateHolder certificate) : base()
            {
				// The wrapper stops callers of getFindings from adding or removing findings after
				// the review has finished.
				this.findings = Collections.unmodifiableList(findings);
				this.certificate = certificate;
			}

			/// <returns> <code>true</code> if no error level finding was raised </returns>
			public virtual bool isValid()
            {
				// Scans in order and stops at the first ERROR. For example, [WARNING, ERROR]
				// returns false at index 1, and an empty list returns true.
				int i = 0;
                while (true)
                {
					if (i == findings.size())
                    {
						break;
					}
					if (((Finding)findings.get(i)).getSeverity() == X509CertificateReviewer.Severity.ERROR)
                    {
						return false;
					}
					i++;
				}
				return true;
			}

			/// <returns> a list of the findings found during the review </returns>
			public virtual List getFindings()
            {
				return findings;
			}

			/// <returns> <code>true</code> if a certificate holder could be built </returns>
			public virtual bool hasCertificate()
            {
				return certificate != null;
			}

			/// <returns> the holder of the reviewed certificate, or null </returns>
			public virtual X509CertificateHolder getCertificate()
            {
				return certificate;
			}
		}

		/// <summary>
		/// The severity of a finding.
		/// @see Finding
		/// </summary>
		[global::System.Serializable]
		public sealed class Severity : Enum
		{
			private static Severity errorValue;
			private static Severity warningValue;
			private static Severity[] VALUES;

			private static Severity[] createValues()
			{
				// Must run after both instances are assigned in the static constructor; otherwise
				// VALUES would hold nulls.
				return new Severity[2]
				{
					errorValue,
					warningValue
				};
			}

			public static Severity[] values()
			{
				// Returns a copy so callers cannot reorder or replace the shared VALUES array.
				return (Severity[])VALUES.Clone();
			}

			private Severity(string text, int ordinal) : base(text, ordinal)
            {
			}

			public static Severity valueOf(string text)
			{
				return (Severity)Enum.valueOf(ikvm.@internal.ClassLiteral<Severity>.Value, text);
			}

			static Severity()
			{
				// Ordinals follow declaration order: ERROR is 0 and WARNING is 1.
				errorValue = new Severity("ERROR", 0);
				warningValue = new Severity("WARNING", 1);
				VALUES = createValues();
			}

			public static Severity ERROR
			{
				get
				{
					return errorValue;
				}
			}

			public static Severity WARNING
			{
				get
				{
					return warningValue;
				}
			}
        }

		/// <summary>
		/// Same scan as Review.isValid, applied to the mutable list while the review is still in
		/// progress. reviewSequence uses it to decide whether building a holder is worth trying.
		/// </summary>
		private static bool isValid(List findings)
        {
			int i = 0;
            while (true)
            {
				if (i == findings.size())
                {
					break;
				}
				if (((Finding)findings.get(i)).getSeverity() == X509CertificateReviewer.Severity.ERROR)
                {
					return false;
				}
				i++;
			}
			return true;
		}

		private static string messageOf(global::System.Exception exception)
        {
			string message = Throwable.instancehelper_getMessage(exception);
			// Falls back to the exception's class name when it has no message, so findings built
			// through this helper never carry a null message.
			return message != null ? message : java.lang.Object.instancehelper_getClass(exception).getName();
		}

		private static void addTbsFinding(List findings, global::System.Exception exception)
		{
			// An aggregate is split into one finding per contained exception, all placed at
			// "tbsCertificate.extensions". Any other exception becomes a single finding at
			// "tbsCertificate".
			if (exception is AggregateRuntimeException)
			{
				List exceptions = ((AggregateRuntimeException)exception).getExceptions();
				int i = 0;
                while (true)
				{
					if (i == exceptions.size())
                    {
						break;
					}
					global::System.Exception x = (global::System.Exception)exceptions.get(i);
					findings.add(new Finding(X509CertificateReviewer.Severity.ERROR, "tbsCertificate.extensions", messageOf(x), x));
					i++;
				}
			}
			else
			{
				findings.add(new Finding(X509CertificateReviewer.Severity.ERROR, "tbsCertificate", messageOf(exception), exception));
			}
		}

		private static List collectTbsProblems(ASN1Encodable encodable)
        {
            try
            {
				// Asks for the detailed list of problems in the to-be-signed part. The caller then
				// reports each of them in place of the one exception thrown by
				// TBSCertificate.getInstance.
				return TBSCertificate.reviewStructure(ASN1Sequence.getInstance(encodable));
			}
			catch (global::System.Exception ex)
			{
				// Only runtime exceptions are absorbed. Other exceptions propagate to the caller.
				if (ByteCodeHelper.MapException<RuntimeException>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
				// An empty list tells reviewSequence to fall back to reporting the original
				// getInstance exception.
				return Collections.EMPTY_LIST;
			}
		}

		private static X509CertificateReviewer.Review reviewSequence(ASN1Sequence sequence, List findings)
        {
			// Covers a null sequence, such as one passed directly to the ASN1Sequence overload.
			if (sequence == null)
            {
				return X509CertificateReviewer.error(findings, "certificate", "no certificate: the encoding is empty", null);
			}
			// A certificate is exactly tbsCertificate, signatureAlgorithm and signature. For
			// example, a 4-element sequence yields "expected 3 elements, got 4" and a Review with
			// no holder.
			if (sequence.size() != 3)
            {
				return X509CertificateReviewer.error(findings, "certificate", 
					"sequence wrong size for a certificate: expected 3 elements, got " + sequence.size(), null);
			}
			// Each of the three elements is checked in its own try block, so a failure in one
			// still lets the others be checked. One call can therefore report problems at several
			// locations.
			try
            {
				TBSCertificate.getInstance(sequence.getObjectAt(0));
			}
			catch (global::System.Exception ex)
			{
				// The exception is mapped to a Java RuntimeException. Anything that does not map
				// is rethrown instead of becoming a finding.
				RuntimeException currentException = ByteCodeHelper.MapException<RuntimeException>(ex, ByteCodeHelper.MapFlags.None);
				if (currentException == null)
				{
					throw;
				}
				// Only the first element is examined here. The signature and algorithm elements
				// are checked below.
				List list = collectTbsProblems(sequence.getObjectAt(0));
				if (list.isEmpty())
				{
					findings.add(new Finding(X509CertificateReviewer.Severity.ERROR, 
						"tbsCertificate", messageOf(currentException), currentException));
				}
				else
				{
					int i = 0;
					while (true)
					{
						if (i == list.size())
						{
							break;
						}
						addTbsFinding(findings, (global::System.Exception)list.get(i));
						i++;
					}
				}
			}
			try
            {
				AlgorithmIdentifier.getInstance(sequence.getObjectAt(1));
			}
			catch (global::System.Exception ex)
			{
				RuntimeException currentException2 = ByteCodeHelper.MapException<RuntimeException>(ex, ByteCodeHelper.MapFlags.None);
				if (currentException2 == null)
				{
					throw;
				}
				findings.add(new Finding(X509CertificateReviewer.Severity.ERROR, 
					"signatureAlgorithm", messageOf(currentException2), currentException2));
			}
			try
            {
				ASN1BitString.getInstance(sequence.getObjectAt(2));
			}
			catch (global::System.Exception ex)
			{
				RuntimeException currentException3 = ByteCodeHelper.MapException<RuntimeException>(ex, ByteCodeHelper.MapFlags.None);
				if (currentException3 == null)
				{
					throw;
				}
				findings.add(new Finding(X509CertificateReviewer.Severity.ERROR, "signature", 
					messageOf(currentException3), currentException3));
			}
			X509CertificateHolder certificate = null;
			// The holder is only attempted when the element checks raised no ERROR. Otherwise the
			// Review carries the findings with a null certificate.
			if (X509CertificateReviewer.isValid(findings))
			{
				try
                {
					// Even with all three elements accepted, building the full Certificate can
					// still fail; that failure is recorded at "certificate".
					certificate = new X509CertificateHolder(Certificate.getInstance((object)sequence));
				}
				catch (global::System.Exception ex)
				{
					RuntimeException currentException4 = ByteCodeHelper.MapException<RuntimeException>(ex, ByteCodeHelper.MapFlags.None);
					if (currentException4 == null)
					{
						throw;
					}
					findings.add(new Finding(X509CertificateReviewer.Severity.ERROR, 
						"certificate", messageOf(currentException4), currentException4));
				}
			}
			return new X509CertificateReviewer.Review(findings, certificate);
		}

		/// <summary>
		/// Adds the finding and ends the review immediately, with no certificate holder.
		/// </summary>
		private static X509CertificateReviewer.Review error(List findings, string location, string message, global::System.Exception cause)
        {
			findings.add(new Finding(X509CertificateReviewer.Severity.ERROR, location, message, cause));
			return new X509CertificateReviewer.Review(findings, null);
		}

		public X509CertificateReviewer()
        {
		}

		public static X509CertificateReviewer.Review reviewStructure(byte[] barr)
        {
			// Each review gets its own list. It is shared by reference with every helper until
			// Review wraps it.
			ArrayList findings = new ArrayList();
			ASN1Primitive primitive;
            try
			{
				// The parse can fail in two ways: with an IOException, or with a runtime
				// exception. Both are reported the same way, at location "encoding".
				primitive = ASN1Primitive.fromByteArray(barr);
			}
			catch (IOException currentException)
			{
				return error(findings, "encoding", "not a valid DER/BER encoding: " + messageOf(currentException), currentException);
            }
            catch (global::System.Exception exception)
            {
                RuntimeException currentException = ByteCodeHelper.MapException<RuntimeException>(exception, ByteCodeHelper.MapFlags.None);
                if (currentException == null)
                {
                    throw;
                }
                return error(findings, "encoding", "not a valid DER/BER encoding: " + messageOf(currentException), currentException);
            }
			ASN1Sequence instance;
			try
            {
				// Bytes that parse but are not a SEQUENCE stop the review here, before any element
				// checks run.
				instance = ASN1Sequence.getInstance(primitive);
			}
			catch (global::System.Exception ex)
			{
				RuntimeException currentException2 = ByteCodeHelper.MapException<RuntimeException>(ex, ByteCodeHelper.MapFlags.None);
				if (currentException2 == null)
				{
					throw;
				}
				return error(findings, "certificate", "top-level structure is not a SEQUENCE: " + messageOf(currentException2), currentException2);
			}
			return X509CertificateReviewer.reviewSequence(instance, findings);
        }

		public static X509CertificateReviewer.Review reviewStructure(ASN1Sequence asns)
        {
			// Skips byte parsing and starts directly at the element checks with an empty findings
			// list.
			return X509CertificateReviewer.reviewSequence(asns, new ArrayList());
		}
	}
}
