/*
 * MTCCertAuth keeps a CA identifier in both its dotted-decimal and binary forms, along with a hash
 * function and a signature algorithm OID. It passes identifier, log ID, issuer name and serial
 * number work to TrustAnchorIDs. MTCCertificationAuthorityCertificate has static helpers that
 * build and read CA certificates. The subject is a single RDN holding the trust anchor ID as a
 * relative OID, and a critical extension carries the MTCCertificationAuthority structure. The
 * reading helpers check that same layout and throw IOException when it differs.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using global::org.bouncycastle.asn1;
using global::org.bouncycastle.asn1.plants;
using global::org.bouncycastle.asn1.x500;
using global::org.bouncycastle.asn1.x509;
using global::org.bouncycastle.util;

namespace org.bouncycastle.cert.plants
{
	// Referenced classes of package org.bouncycastle.cert.plants:
	//            TrustAnchorIDs, MerkleTreeHash, MTCLog

	public class MTCCertAuth : global::java.lang.Object
	{

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string dottedCaId;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private byte[] caId;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private MerkleTreeHash hashFunc;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ASN1ObjectIdentifier sigAlgOid;

		public virtual MerkleTreeHash getHashFunc()
		{
			return hashFunc;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MTCCertAuth(global::System.String str, MerkleTreeHash mth, ASN1ObjectIdentifier asnoi)
		{
			dottedCaId = str;
			caId = TrustAnchorIDs.fromDottedDecimal(str);
			hashFunc = mth;
			sigAlgOid = asnoi;
		}

		/// <summary>
		/// The input array is cloned, so the caller's array stays separate from this object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MTCCertAuth(byte[] barr, MerkleTreeHash mth, ASN1ObjectIdentifier asnoi)
		{
			caId = Arrays.clone(barr);
			dottedCaId = TrustAnchorIDs.toDottedDecimal(barr);
			hashFunc = mth;
			sigAlgOid = asnoi;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getCaId()
		{
			return Arrays.clone(caId);
		}

		public virtual global::System.String getDottedCaId()
		{
			return dottedCaId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] logId(long l)
		{
			return TrustAnchorIDs.logId(caId, l);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual X500Name issuerName()
		{
			return TrustAnchorIDs.issuerName(dottedCaId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.math.BigInteger certSerial(long l1, long l2)
		{
			return TrustAnchorIDs.certSerial(l1, l2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.math.BigInteger certSerial(MTCLog mtcl, long l)
		{
			return TrustAnchorIDs.certSerial(mtcl, l);
		}

		/// <summary>
		/// Only sigAlgOid comes from this object; both big integers are passed straight into the
		/// new MTCCertificationAuthority.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual MTCCertificationAuthority authorityInfo(global::java.math.BigInteger bi1, global::java.math.BigInteger bi2)
		{
			return new MTCCertificationAuthority(sigAlgOid, bi1, bi2);
		}
	}

	public sealed class MTCCertificationAuthorityCertificate : global::java.lang.Object
	{

		/// <summary>
		/// Set once in the static constructor. The building and lookup helpers both use it, so
		/// written and expected extensions share one OID.
		/// </summary>
		internal static ASN1ObjectIdentifier extensionOid;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static X500Name subjectName(byte[] barr)
		{
			AttributeTypeAndValue attribute = new AttributeTypeAndValue(MTCObjectIdentifiers.id_rdna_trustAnchorID, ASN1RelativeOID.fromContents(barr));
			return new X500Name(new RDN[] { new RDN(attribute) });
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Extension buildAuthorityExtension(MTCCertificationAuthority mtcca)
		{
			return new Extension(extensionOid, true, mtcca.getEncoded());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Extension findAuthorityExtension(X509CertificateHolder xch)
		{
			Extensions extensions = xch.getExtensions();

			if (null == extensions)
			{
				global::System.String message = "CA certificate has no extensions";

				throw new global::java.io.IOException(message);
			}

			Extension extension = extensions.getExtension(extensionOid);

			if (null == extension)
			{
				global::System.String message = "CA certificate is missing the id-pe-mtcCertificationAuthority-SHA256 extension";

				throw new global::java.io.IOException(message);
			}

			if (!extension.isCritical())
			{
				global::System.String message = "id-pe-mtcCertificationAuthority-SHA256 extension must be critical";

				throw new global::java.io.IOException(message);
			}

			return extension;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private MTCCertificationAuthorityCertificate()
		{
		}

		/// <summary>
		/// The arguments follow the X509v3CertificateBuilder order: issuer, serial, notBefore,
		/// notAfter, then subject and key. barr, the CA identifier, is used both for the subject
		/// name and as the subject key identifier. KeyUsage(4) is the keyCertSign bit in the
		/// BouncyCastle flags, and BasicConstraints(true) marks the certificate as a CA.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static X509v3CertificateBuilder newBuilder(X500Name xn, global::java.math.BigInteger bi, global::java.util.Date d1, global::java.util.Date d2, byte[] barr, SubjectPublicKeyInfo spki, MTCCertificationAuthority mtcca)
		{
			X500Name subject = subjectName(barr);

			X509v3CertificateBuilder builder = new X509v3CertificateBuilder(xn, bi, d1, d2, subject, spki);

			builder.addExtension(buildAuthorityExtension(mtcca));

			builder.addExtension(Extension.keyUsage, true, new KeyUsage(4));
			builder.addExtension(Extension.basicConstraints, true, new BasicConstraints(true));
			builder.addExtension(Extension.subjectKeyIdentifier, false, new SubjectKeyIdentifier(barr));
			return builder;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] extractCaId(X509CertificateHolder xch)
		{
			X500Name subject = xch.getSubject();
			RDN[] rDNs = subject.getRDNs();

			if (rDNs.Length != 1)
			{
				global::System.String message = "CA certificate subject must have exactly one RDN";

				throw new global::java.io.IOException(message);
			}

			AttributeTypeAndValue[] typesAndValues = rDNs[0].getTypesAndValues();

			if (typesAndValues.Length != 1)
			{
				global::System.String message = "CA certificate RDN must have exactly one attribute";

				throw new global::java.io.IOException(message);
			}

			if (!MTCObjectIdentifiers.id_rdna_trustAnchorID.equals(typesAndValues[0].getType()))
			{
				global::System.String message = "Subject attribute is not id-rdna-trustAnchorID";

				throw new global::java.io.IOException(message);
			}

			ASN1Encodable value = typesAndValues[0].getValue();
			ASN1Primitive primitive = value.toASN1Primitive();

			if (primitive is ASN1RelativeOID)
			{
				return TrustAnchorIDs.fromDottedDecimal(((ASN1RelativeOID)primitive).getId());
			}

			// A string value is also accepted and read as dotted decimal.
			if (primitive is ASN1String)
			{
				return TrustAnchorIDs.fromDottedDecimal(((ASN1String)primitive).getString());
			}

			global::System.String unsupported = new global::java.lang.StringBuilder().append("Unsupported attribute value type: ").append(primitive.getClass().getName()).toString();

			throw new global::java.io.IOException(unsupported);
		}

		/// <summary>
		/// Checks that the critical extension is present, then returns SHA-256 whatever the
		/// extension contains.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AlgorithmIdentifier logHashAlgorithm(X509CertificateHolder xch)
		{
			findAuthorityExtension(xch);
			return new AlgorithmIdentifier(global::org.bouncycastle.asn1.nist.NISTObjectIdentifiers.id_sha256);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static MTCCertificationAuthority extractAuthorityInfo(X509CertificateHolder xch)
		{
			Extension extension = findAuthorityExtension(xch);

			return MTCCertificationAuthority.getInstance(extension.getParsedValue());
		}

		static MTCCertificationAuthorityCertificate()
		{
			extensionOid = MTCObjectIdentifiers.id_pe_mtcCertificationAuthority_SHA256;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static ASN1ObjectIdentifier EXTENSION_OID
		{
			[HideFromJava]
			get
			{
				return extensionOid;
			}
		}
	}
}
