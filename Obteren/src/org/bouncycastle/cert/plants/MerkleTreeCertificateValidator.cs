/*
 * Validates certificates whose signature field carries a Merkle tree inclusion proof instead of a
 * signature, and computes the leaf hashes that such certificates commit to. validateCertificate
 * first checks the signature algorithm, and then checks the serial number against the CA bounds
 * and the RevokedRange list held in ValidationParams. It then splits the serial into a log number
 * and an entry index, hashes the TBSCertificate through writeEntryHashInput and computeEntryHash,
 * and evaluates the proof to a subtree hash. That hash is accepted either by matching a configured
 * TrustedSubtree, or by enough distinct verified cosignatures plus any CosignerRequirement checks.
 * Every computeEntryHash and writeEntryHashInput overload funnels into the byte-array form, so any
 * change to the hashed layout belongs there.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable CS0626, CS1591, CS0108

namespace org.bouncycastle.cert.plants
{
	/// <summary>
	/// Holds no instance state; the operations are static, and the nested types carry configuration
	/// and range data.
	/// </summary>
	public class MerkleTreeCertificateValidator : java.lang.Object
	{
		/// <summary>
		/// Dotted-decimal form of id-alg-mtcProof, filled in by the static constructor at the end
		/// of the class.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string ID_ALG_MTC_PROOF
		{
			[HideFromJava]
			get
			{
				return idAlgMtcProof;
			}
		}

		/// <summary>
		/// A half-open interval [start, end) of serial numbers, so a serial equal to end is not
		/// covered. Serials pack a log number into the bits above 48 and an entry index into the
		/// low 48 bits, and the factory methods below build ranges on that layout.
		/// </summary>
		public class RevokedRange : java.lang.Object
		{
			/// <summary>
			/// Exclusive upper limit for any range end, set in this class's static constructor; it
			/// is one past the largest uint64 serial.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
			private static java.math.BigInteger TWO_POW_64;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private java.math.BigInteger start;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private java.math.BigInteger end;

			/// <summary>
			/// Shared by ofLog and ofIndices. Log numbers occupy the 16 bits above the index, and 0
			/// is excluded, matching the check validateCertificate makes on the serial.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private static void checkLogNumber(long logNumber)
			{
				if (logNumber < 1 || logNumber > 65535)
				{
					string str = "log_number out of range [1, 65535]: " + logNumber;
					throw new global::java.lang.IllegalArgumentException(str);
				}
			}

			/// <summary>
			/// Enforces 0 &lt;= start &lt; end &lt;= 2^64, so an empty or reversed range is
			/// rejected rather than silently matching nothing.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public RevokedRange(java.math.BigInteger start, java.math.BigInteger end)
			{
				if (start.signum() < 0)
				{
					string str = "range start must be non-negative";
					throw new global::java.lang.IllegalArgumentException(str);
				}
				if (end.compareTo(start) <= 0)
				{
					string str2 = "range end must be greater than range start";
					throw new global::java.lang.IllegalArgumentException(str2);
				}
				if (end.compareTo(TWO_POW_64) > 0)
				{
					string str3 = "range end must not exceed 2^64";
					throw new global::java.lang.IllegalArgumentException(str3);
				}
				this.start = start;
				this.end = end;
			}

			/// <summary>
			/// Covers every serial below end, that is [0, end); end must be positive or the
			/// constructor throws.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static MerkleTreeCertificateValidator.RevokedRange before(java.math.BigInteger end)
			{
				return new MerkleTreeCertificateValidator.RevokedRange(java.math.BigInteger.ZERO, end);
			}

			/// <summary>
			/// Covers [start, 2^64); passing start = 2^64 throws because the range would be empty.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static MerkleTreeCertificateValidator.RevokedRange @from(java.math.BigInteger start)
			{
				return new MerkleTreeCertificateValidator.RevokedRange(start, MerkleTreeCertificateValidator.RevokedRange.TWO_POW_64);
			}

			/// <summary>
			/// Covers all 2^48 entries of one log: for logNumber 2 the range is [2·2^48, 3·2^48).
			/// For 65535 the end is exactly 2^64, which the constructor still accepts.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static MerkleTreeCertificateValidator.RevokedRange ofLog(long logNumber)
			{
				checkLogNumber(logNumber);
				return new MerkleTreeCertificateValidator.RevokedRange(java.math.BigInteger.valueOf(logNumber).shiftLeft(48), java.math.BigInteger.valueOf(logNumber + 1L).shiftLeft(48));
			}

			/// <summary>
			/// Covers entry indices [startIndex, endIndex) within one log, and endIndex may equal
			/// 2^48 to reach the end of the log. Example: log 1 with indices 10 to 20 yields [2^48
			/// + 10, 2^48 + 20).
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static MerkleTreeCertificateValidator.RevokedRange ofIndices(long logNumber, long startIndex, long endIndex)
			{
				checkLogNumber(logNumber);
				if (startIndex < 0L || startIndex > 281474976710655L)
				{
					string str = "startIndex out of uint48 range: " + startIndex;
					throw new global::java.lang.IllegalArgumentException(str);
				}
				if (endIndex <= startIndex || endIndex > 281474976710656L)
				{
					string str2 = "endIndex out of range: " + endIndex;
					throw new global::java.lang.IllegalArgumentException(str2);
				}
				java.math.BigInteger val = java.math.BigInteger.valueOf(logNumber).shiftLeft(48);
				return new MerkleTreeCertificateValidator.RevokedRange(val.add(java.math.BigInteger.valueOf(startIndex)), val.add(java.math.BigInteger.valueOf(endIndex)));
			}

			/// <summary>
			/// Revokes exactly one serial as [value, value + 1); a negative value, or one at or
			/// above 2^64, is rejected by the constructor.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static MerkleTreeCertificateValidator.RevokedRange single(java.math.BigInteger value)
			{
				return new MerkleTreeCertificateValidator.RevokedRange(value, value.add(java.math.BigInteger.ONE));
			}

			public virtual java.math.BigInteger getStart()
			{
				return start;
			}

			public virtual java.math.BigInteger getEnd()
			{
				return end;
			}

			/// <summary>
			/// Inclusive at start and exclusive at end, consistent with the half-open ranges built
			/// above.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool contains(java.math.BigInteger candidate)
			{
				return candidate.compareTo(start) >= 0 && candidate.compareTo(end) < 0;
			}

			static RevokedRange()
			{
				TWO_POW_64 = java.math.BigInteger.ONE.shiftLeft(64);
			}
		}

		/// <summary>
		/// A subtree hash the caller already trusts for one (logNumber, start, end).
		/// validateCertificate accepts a proof that reaches this exact range and hash without
		/// checking any cosignatures.
		/// </summary>
		public class TrustedSubtree : java.lang.Object
		{
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private long logNumber;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private long start;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private long end;

			/// <summary>
			/// Private copy taken in the constructor; getHash returns another copy, so callers
			/// cannot alter the stored value through either array.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private byte[] hash;

			/// <summary>
			/// The log number must be in [1, 65535]; start and end are stored as given, and the
			/// hash array is cloned.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public TrustedSubtree(long logNumber, long start, long end, byte[] hash)
			{
				if (logNumber < 1 || logNumber > 65535)
				{
					string str = "log_number out of range [1, 65535]: " + logNumber;
					throw new global::java.lang.IllegalArgumentException(str);
				}
				this.logNumber = logNumber;
				this.start = start;
				this.end = end;
				this.hash = (byte[])hash.Clone();
			}

			/// <summary>
			/// Exact match on all three coordinates; a proof for a range that only overlaps or
			/// contains this subtree does not match.
			/// </summary>
			internal virtual bool matches(long logNumber, long start, long end)
			{
				return this.logNumber == logNumber && this.start == start && this.end == end;
			}

			/// <summary>
			/// Compares by content through Arrays.areEqual rather than by array reference.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual bool matchesHash(byte[] candidate)
			{
				return org.bouncycastle.util.Arrays.areEqual(hash, candidate);
			}

			/// <summary>
			/// Takes the log number and range from an MTCLog, so the same range check and hash copy
			/// apply.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public TrustedSubtree(MTCLog log, byte[] hash)
				: this(log.getLogNumber(), log.getStart(), log.getEnd(), hash)
			{
			}

			public virtual long getLogNumber()
			{
				return logNumber;
			}

			public virtual long getStart()
			{
				return start;
			}

			public virtual long getEnd()
			{
				return end;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual byte[] getHash()
			{
				return (byte[])hash.Clone();
			}
		}

		/// <summary>
		/// Configuration for validateCertificate. The lists passed to the constructors are stored
		/// as given, so later changes the caller makes to those lists are seen by validation.
		/// </summary>
		public class ValidationParams : java.lang.Object
		{
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private MTCCosignerVerifierProvider cosignerVerifierProvider;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			[Signature("Ljava/util/List<Lorg/bouncycastle/cert/plants/MerkleTreeCertificateValidator$TrustedSubtree;>;")]
			private java.util.List trustedSubtrees;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			[Signature("Ljava/util/List<Lorg/bouncycastle/cert/plants/MerkleTreeCertificateValidator$RevokedRange;>;")]
			private java.util.List revokedRanges;

			/// <summary>
			/// Number of distinct cosigner IDs that must verify when no TrustedSubtree matches; a
			/// value of 0 or less lets the count check pass with no cosignatures.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private int minCosignatures;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private MerkleTreeHash hashFunction;

			/// <summary>
			/// May be null, in which case the serial min/max bounds are not checked.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private org.bouncycastle.asn1.x509.MTCCertificationAuthority authorityInfo;

			/// <summary>
			/// Extra conditions checked after the cosignature count; the list is empty unless
			/// requirements are added through requireCosigners.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			[Signature("Ljava/util/List<Lorg/bouncycastle/cert/plants/CosignerRequirement;>;")]
			private java.util.List cosignerRequirements;

			/// <summary>
			/// Static accessors through which the outer class reads the private fields during
			/// validation.
			/// </summary>
			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			internal static int minCosignaturesOf(MerkleTreeCertificateValidator.ValidationParams validationParams)
			{
				return validationParams.minCosignatures;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			internal static java.util.List revokedRangesOf(MerkleTreeCertificateValidator.ValidationParams validationParams)
			{
				return validationParams.revokedRanges;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			internal static java.util.List trustedSubtreesOf(MerkleTreeCertificateValidator.ValidationParams validationParams)
			{
				return validationParams.trustedSubtrees;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			internal static java.util.List cosignerRequirementsOf(MerkleTreeCertificateValidator.ValidationParams validationParams)
			{
				return validationParams.cosignerRequirements;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			internal static org.bouncycastle.asn1.x509.MTCCertificationAuthority authorityInfoOf(MerkleTreeCertificateValidator.ValidationParams validationParams)
			{
				return validationParams.authorityInfo;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			internal static MTCCosignerVerifierProvider cosignerVerifierProviderOf(MerkleTreeCertificateValidator.ValidationParams validationParams)
			{
				return validationParams.cosignerVerifierProvider;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			internal static MerkleTreeHash hashFunctionOf(MerkleTreeCertificateValidator.ValidationParams validationParams)
			{
				return validationParams.hashFunction;
			}

			/// <summary>
			/// Starts with no cosigner requirements.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("(Lorg/bouncycastle/cert/plants/MTCCosignerVerifierProvider;Ljava/util/List<Lorg/bouncycastle/cert/plants/MerkleTreeCertificateValidator$TrustedSubtree;>;Ljava/util/List<Lorg/bouncycastle/cert/plants/MerkleTreeCertificateValidator$RevokedRange;>;ILorg/bouncycastle/cert/plants/MerkleTreeHash;Lorg/bouncycastle/asn1/x509/MTCCertificationAuthority;)V")]
			public ValidationParams(MTCCosignerVerifierProvider cosignerVerifierProvider, java.util.List trustedSubtrees, java.util.List revokedRanges, int minCosignatures, MerkleTreeHash hashFunction, org.bouncycastle.asn1.x509.MTCCertificationAuthority authorityInfo)
				: this(cosignerVerifierProvider, trustedSubtrees, revokedRanges, minCosignatures, hashFunction, authorityInfo, java.util.Collections.emptyList())
			{
			}

			/// <summary>
			/// Assigns every field as given; used by the public constructors and by
			/// requireCosigners.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("(Lorg/bouncycastle/cert/plants/MTCCosignerVerifierProvider;Ljava/util/List<Lorg/bouncycastle/cert/plants/MerkleTreeCertificateValidator$TrustedSubtree;>;Ljava/util/List<Lorg/bouncycastle/cert/plants/MerkleTreeCertificateValidator$RevokedRange;>;ILorg/bouncycastle/cert/plants/MerkleTreeHash;Lorg/bouncycastle/asn1/x509/MTCCertificationAuthority;Ljava/util/List<Lorg/bouncycastle/cert/plants/CosignerRequirement;>;)V")]
			private ValidationParams(MTCCosignerVerifierProvider cosignerVerifierProvider, java.util.List trustedSubtrees, java.util.List revokedRanges, int minCosignatures, MerkleTreeHash hashFunction, org.bouncycastle.asn1.x509.MTCCertificationAuthority authorityInfo, java.util.List cosignerRequirements)
			{
				this.cosignerVerifierProvider = cosignerVerifierProvider;
				this.trustedSubtrees = trustedSubtrees;
				this.revokedRanges = revokedRanges;
				this.minCosignatures = minCosignatures;
				this.hashFunction = hashFunction;
				this.authorityInfo = authorityInfo;
				this.cosignerRequirements = cosignerRequirements;
			}

			/// <summary>
			/// Same as the six-argument form but with null authority info, so the serial min/max
			/// bounds are skipped.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("(Lorg/bouncycastle/cert/plants/MTCCosignerVerifierProvider;Lorg/bouncycastle/cert/plants/MerkleTreeHash;Ljava/util/List<Lorg/bouncycastle/cert/plants/MerkleTreeCertificateValidator$TrustedSubtree;>;Ljava/util/List<Lorg/bouncycastle/cert/plants/MerkleTreeCertificateValidator$RevokedRange;>;I)V")]
			public ValidationParams(MTCCosignerVerifierProvider cosignerVerifierProvider, MerkleTreeHash hashFunction, java.util.List trustedSubtrees, java.util.List revokedRanges, int minCosignatures)
				: this(cosignerVerifierProvider, trustedSubtrees, revokedRanges, minCosignatures, hashFunction, null)
			{
			}

			/// <summary>
			/// Starts with empty trusted-subtree and revoked-range lists, so acceptance depends on
			/// cosignatures alone.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public ValidationParams(MTCCosignerVerifierProvider cosignerVerifierProvider, MerkleTreeHash hashFunction, int minCosignatures, org.bouncycastle.asn1.x509.MTCCertificationAuthority authorityInfo)
				: this(cosignerVerifierProvider, java.util.Collections.emptyList(), java.util.Collections.emptyList(), minCosignatures, hashFunction, authorityInfo)
			{
			}

			/// <summary>
			/// Returns a new ValidationParams with the requirement appended to a copy of the
			/// current list, leaving this instance unchanged so calls can be chained. All other
			/// fields, including the other lists, are shared with the new instance.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual MerkleTreeCertificateValidator.ValidationParams requireCosigners(CosignerRequirement requirement)
			{
				if (requirement == null)
				{
					string str = "requirement";
					throw new global::java.lang.NullPointerException(str);
				}
				java.util.ArrayList arrayList = new java.util.ArrayList(cosignerRequirements);
				arrayList.add(requirement);
				return new MerkleTreeCertificateValidator.ValidationParams(cosignerVerifierProvider, trustedSubtrees, revokedRanges, minCosignatures, hashFunction, authorityInfo, java.util.Collections.unmodifiableList(arrayList));
			}

			public virtual MTCCosignerVerifierProvider getCosignerVerifierProvider()
			{
				return cosignerVerifierProvider;
			}

			[Signature("()Ljava/util/List<Lorg/bouncycastle/cert/plants/MerkleTreeCertificateValidator$TrustedSubtree;>;")]
			public virtual java.util.List getTrustedSubtrees()
			{
				return trustedSubtrees;
			}

			[Signature("()Ljava/util/List<Lorg/bouncycastle/cert/plants/MerkleTreeCertificateValidator$RevokedRange;>;")]
			public virtual java.util.List getRevokedRanges()
			{
				return revokedRanges;
			}

			public virtual int getMinCosignatures()
			{
				return minCosignatures;
			}

			public virtual MerkleTreeHash getHashFunction()
			{
				return hashFunction;
			}

			public virtual org.bouncycastle.asn1.x509.MTCCertificationAuthority getAuthorityInfo()
			{
				return authorityInfo;
			}

			[Signature("()Ljava/util/List<Lorg/bouncycastle/cert/plants/CosignerRequirement;>;")]
			public virtual java.util.List getCosignerRequirements()
			{
				return cosignerRequirements;
			}
		}

		internal static string idAlgMtcProof;

		/// <summary>
		/// Two zero bytes written as the extensions prefix by the overloads that take no extensions
		/// argument.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] EMPTY_EXTENSIONS_WIRE;

		/// <summary>
		/// Same as the three-argument form, using the default extensions bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static byte[] computeEntryHash(byte[] tbsBytes, MerkleTreeHash mth)
		{
			return computeEntryHash(tbsBytes, EMPTY_EXTENSIONS_WIRE, mth);
		}

		/// <summary>
		/// Builds the full entry in memory through writeEntryHashInput, then applies the tree's
		/// leaf hash to it; callers that need the unhashed bytes can call writeEntryHashInput
		/// directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static byte[] computeEntryHash(byte[] tbsBytes, byte[] extensionsWire, MerkleTreeHash mth)
		{
			java.io.ByteArrayOutputStream byteArrayOutputStream = new java.io.ByteArrayOutputStream();
			writeEntryHashInput(tbsBytes, extensionsWire, mth, byteArrayOutputStream);
			return mth.hashLeaf(byteArrayOutputStream.toByteArray());
		}

		/// <summary>
		/// Requires the issuer to be exactly one RDN holding exactly one id-rdna-trustAnchorID
		/// attribute, and any other shape throws IOException. A relative OID or string value is
		/// parsed as dotted decimal through TrustAnchorIDs, while an octet string is returned as
		/// its raw bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static byte[] extractCaIdFromIssuer(org.bouncycastle.asn1.x500.X500Name rdns)
		{
			org.bouncycastle.asn1.x500.RDN[] rdnArray = rdns.getRDNs();
			if (rdnArray.Length != 1)
			{
				string text = "Issuer must have exactly one RDN";
				throw new java.io.IOException(text);
			}
			org.bouncycastle.asn1.x500.AttributeTypeAndValue[] attributes = rdnArray[0].getTypesAndValues();
			if (attributes.Length != 1)
			{
				string text2 = "RDN must have exactly one attribute";
				throw new java.io.IOException(text2);
			}
			org.bouncycastle.asn1.ASN1ObjectIdentifier type = attributes[0].getType();
			if (!org.bouncycastle.asn1.plants.MTCObjectIdentifiers.id_rdna_trustAnchorID.equals(type))
			{
				string text3 = "Issuer attribute is not id-rdna-trustAnchorID";
				throw new java.io.IOException(text3);
			}
			org.bouncycastle.asn1.ASN1Encodable value = attributes[0].getValue();
			org.bouncycastle.asn1.ASN1Primitive primitive = value.toASN1Primitive();
			if (primitive is org.bouncycastle.asn1.ASN1RelativeOID)
			{
				return TrustAnchorIDs.fromDottedDecimal(((org.bouncycastle.asn1.ASN1RelativeOID)primitive).getId());
			}
			if (primitive is org.bouncycastle.asn1.ASN1String)
			{
				return TrustAnchorIDs.fromDottedDecimal(((org.bouncycastle.asn1.ASN1String)primitive).getString());
			}
			if (primitive is org.bouncycastle.asn1.ASN1OctetString)
			{
				return ((org.bouncycastle.asn1.ASN1OctetString)primitive).getOctets();
			}
			string text4 = new java.lang.StringBuilder().append("Unsupported attribute value type: ").append(java.lang.Object.instancehelper_getClass(primitive).getName()).toString();
			throw new java.io.IOException(text4);
		}

		/// <summary>
		/// Writes the byte layout that gets leaf-hashed for a certificate. It writes the extensions
		/// bytes and two fixed bytes 0 and 1, then the DER of the TBSCertificate fields in order.
		/// The serial number and signature algorithm are left out, and the subject public key is
		/// replaced by its algorithm identifier plus a hash of the whole SubjectPublicKeyInfo.
		/// Elements are concatenated with no outer SEQUENCE header.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static void writeEntryHashInput(byte[] tbsBytes, byte[] extensionsWire, MerkleTreeHash mth, java.io.OutputStream os)
		{
			org.bouncycastle.asn1.ASN1Sequence sequence = org.bouncycastle.asn1.ASN1Sequence.getInstance(tbsBytes);
			os.write(extensionsWire);
			os.write(0);
			os.write(1);
			int size = sequence.size();
			int index = 0;
			// The optional version field is copied only when it is the first element and carries
			// tag 0; otherwise index stays 0.
			if (index < size)
			{
				org.bouncycastle.asn1.ASN1Encodable element = sequence.getObjectAt(index);
				if (element.toASN1Primitive() is org.bouncycastle.asn1.ASN1TaggedObject)
				{
					org.bouncycastle.asn1.ASN1TaggedObject tagged = (org.bouncycastle.asn1.ASN1TaggedObject)element.toASN1Primitive();
					if (tagged.getTagNo() == 0)
					{
						os.write(tagged.getEncoded("DER"));
						index++;
					}
				}
			}
			// Skips serialNumber and signature, which are not part of the hashed entry.
			index += 2;
			// Issuer, validity, subject and subjectPublicKeyInfo must all remain. Example: a v3
			// TBS holding version, serial, signature, issuer, validity, subject, key info and
			// extensions has size 8; index becomes 3, and 3 + 4 <= 8 passes.
			if (index + 4 > size)
			{
				string text = "TBSCertificate is missing required fields";
				throw new java.io.IOException(text);
			}
			// Issuer, validity and subject, in that order.
			os.write(sequence.getObjectAt(index++).toASN1Primitive().getEncoded("DER"));
			os.write(sequence.getObjectAt(index++).toASN1Primitive().getEncoded("DER"));
			os.write(sequence.getObjectAt(index++).toASN1Primitive().getEncoded("DER"));
			org.bouncycastle.asn1.ASN1Encodable keyInfoElement = sequence.getObjectAt(index++);
			org.bouncycastle.asn1.x509.SubjectPublicKeyInfo keyInfo = org.bouncycastle.asn1.x509.SubjectPublicKeyInfo.getInstance(keyInfoElement);
			byte[] encoded = keyInfo.getEncoded("DER");
			// Only the key's algorithm identifier is written as is; the key itself contributes
			// only through the hash below.
			os.write(keyInfo.getAlgorithm().getEncoded("DER"));
			byte[] keyHash = mth.hashRaw(encoded);
			// Keeps the octet string's length in a single byte, so its encoding is the tag, one
			// length byte and then the hash.
			if (keyHash.Length > 127)
			{
				string text2 = "Hash size exceeds DER short-form length: " + keyHash.Length;
				throw new java.io.IOException(text2);
			}
			os.write(new org.bouncycastle.asn1.DEROctetString(keyHash).getEncoded("DER"));
			// Copies any remaining fields, such as the unique IDs and extensions, unchanged.
			while (index < size)
			{
				os.write(sequence.getObjectAt(index++).toASN1Primitive().getEncoded("DER"));
			}
		}

		/// <summary>
		/// DER-encodes the TBSCertificate and delegates to the byte-array form.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static byte[] computeEntryHash(org.bouncycastle.asn1.x509.TBSCertificate tbsc, byte[] extensionsWire, MerkleTreeHash mth)
		{
			return computeEntryHash(tbsc.getEncoded("DER"), extensionsWire, mth);
		}

		/// <summary>
		/// Hashes only the certificate's TBSCertificate; the outer signature field is not part of
		/// the entry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static byte[] computeEntryHash(X509CertificateHolder xch, byte[] extensionsWire, MerkleTreeHash mth)
		{
			return computeEntryHash(xch.getTBSCertificate(), extensionsWire, mth);
		}

		/// <summary>
		/// DER-encodes the TBSCertificate and delegates to the byte-array form.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static void writeEntryHashInput(org.bouncycastle.asn1.x509.TBSCertificate tbsc, byte[] extensionsWire, MerkleTreeHash mth, java.io.OutputStream os)
		{
			writeEntryHashInput(tbsc.getEncoded("DER"), extensionsWire, mth, os);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MerkleTreeCertificateValidator()
		{
		}

		/// <summary>
		/// Returns true when the certificate is accepted; every failure throws instead, so no path
		/// returns false. Failed checks raise IllegalArgumentException for a wrong algorithm and
		/// SecurityException otherwise, while encoding and issuer parsing can raise IOException.
		/// Cheap structural and serial checks run before any hashing, so a revoked serial is
		/// rejected before the proof is evaluated.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static bool validateCertificate(X509CertificateHolder xch, MerkleTreeCertificateValidator.ValidationParams vp)
		{
			org.bouncycastle.asn1.x509.AlgorithmIdentifier signatureAlgorithm = xch.getSignatureAlgorithm();
			if (!org.bouncycastle.asn1.plants.MTCObjectIdentifiers.id_alg_mtcProof.equals(signatureAlgorithm.getAlgorithm()))
			{
				string str = "Not a Merkle Tree certificate: expected id-alg-mtcProof";
				throw new global::java.lang.IllegalArgumentException(str);
			}
			if (signatureAlgorithm.getParameters() != null)
			{
				string str2 = "id-alg-mtcProof must have absent parameters";
				throw new global::java.lang.IllegalArgumentException(str2);
			}
			// A null authority skips the min/max serial checks below.
			org.bouncycastle.asn1.x509.MTCCertificationAuthority authority = MerkleTreeCertificateValidator.ValidationParams.authorityInfoOf(vp);
			// The proof must be a whole number of bytes before MTCProof parses the signature bits.
			if (xch.toASN1Structure().getSignature().getPadBits() != 0)
			{
				string str3 = "signatureValue is not a multiple of 8 bits";
				throw new global::java.lang.SecurityException(str3);
			}
			MTCProof proof = new MTCProof(xch.getSignature());
			java.math.BigInteger serialNumber = xch.getSerialNumber();
			// A serial must be positive and fit in uint64; bounding bitLength to 64 limits the log
			// number shifted out below to 16 bits.
			if (serialNumber.signum() <= 0)
			{
				string str4 = "Serial number must be positive";
				throw new global::java.lang.SecurityException(str4);
			}
			if (serialNumber.bitLength() > 64)
			{
				string str5 = "Serial number exceeds uint64";
				throw new global::java.lang.SecurityException(str5);
			}
			if (authority != null && serialNumber.compareTo(authority.getMinSerial()) < 0)
			{
				string str6 = "Serial number " + serialNumber.ToString() + " is below CA minSerial " + authority.getMinSerial().ToString();
				throw new global::java.lang.SecurityException(str6);
			}
			if (authority != null && serialNumber.compareTo(authority.getMaxSerial()) > 0)
			{
				string str7 = "Serial number " + serialNumber.ToString() + " is above CA maxSerial " + authority.getMaxSerial().ToString();
				throw new global::java.lang.SecurityException(str7);
			}
			// Any matching range rejects the serial, so the order of the ranges does not matter.
			java.util.Iterator iterator = MerkleTreeCertificateValidator.ValidationParams.revokedRangesOf(vp).iterator();
			while (iterator.hasNext())
			{
				MerkleTreeCertificateValidator.RevokedRange revokedRange = (MerkleTreeCertificateValidator.RevokedRange)iterator.next();
				if (revokedRange.contains(serialNumber))
				{
					string str8 = "Serial number " + serialNumber.ToString() + " is in a revoked range";
					throw new global::java.lang.SecurityException(str8);
				}
			}
			// The low 48 bits are the entry index and the rest is the log number. Example: serial
			// 3·2^48 + 5 gives logNumber 3 and entryIndex 5, while any serial below 2^48 gives
			// logNumber 0 and is rejected.
			long entryIndex = serialNumber.and(java.math.BigInteger.valueOf(281474976710655L)).longValue();
			long logNumber = org.bouncycastle.util.BigIntegers.longValueExact(serialNumber.shiftRight(48));
			if (logNumber < 1L || logNumber > 65535L)
			{
				string str9 = "Invalid log_number " + logNumber + " in serial";
				throw new global::java.lang.SecurityException(str9);
			}
			// The leaf hash uses the extensions bytes carried in the proof, so the same TBS with
			// different proof extensions yields a different entry hash.
			byte[] entryHash = computeEntryHash(xch, proof.getExtensionsWire(), MerkleTreeCertificateValidator.ValidationParams.hashFunctionOf(vp));
			java.util.List hashList;
			// A malformed hash list is reported as SecurityException, with the original exception
			// as the cause.
			try
			{
				hashList = proof.getHashList(MerkleTreeCertificateValidator.ValidationParams.hashFunctionOf(vp).getHashSize());
			}
			catch (java.lang.IllegalArgumentException ex)
			{
				string str11 = "Invalid inclusion proof: " + ex.getMessage();
				throw new global::java.lang.SecurityException(str11, ex);
			}
			byte[] subtreeHash;
			try
			{
				// Recomputes the hash of subtree [start, end) from the leaf and the proof's
				// hashes; a failure here also becomes SecurityException.
				subtreeHash = MerkleTreePrimitives.evaluateSubtreeInclusionProof(entryIndex, proof.getStart(), proof.getEnd(), entryHash, hashList, MerkleTreeCertificateValidator.ValidationParams.hashFunctionOf(vp));
			}
			catch (InvalidProofException ex2)
			{
				string str12 = "Invalid inclusion proof: " + ex2.getMessage();
				throw new global::java.lang.SecurityException(str12, ex2);
			}
			// The first trusted subtree with the same log and range decides the outcome. A
			// matching hash accepts at once and skips cosignatures, while a different hash rejects
			// instead of falling through to the cosignature path.
			java.util.Iterator iterator2 = MerkleTreeCertificateValidator.ValidationParams.trustedSubtreesOf(vp).iterator();
			while (iterator2.hasNext())
			{
				MerkleTreeCertificateValidator.TrustedSubtree trustedSubtree = (MerkleTreeCertificateValidator.TrustedSubtree)iterator2.next();
				if (trustedSubtree.matches(logNumber, proof.getStart(), proof.getEnd()))
				{
					if (trustedSubtree.matchesHash(subtreeHash))
					{
						return true;
					}
					string str13 = "Inclusion proof produced a hash that does not match the trusted subtree";
					throw new global::java.lang.SecurityException(str13);
				}
			}
			// Cosignatures are checked over a log ID derived from the issuer's CA ID and the log
			// number, so this path requires the issuer shape that extractCaIdFromIssuer demands.
			byte[] caId = extractCaIdFromIssuer(xch.getIssuer());
			byte[] logId = TrustAnchorIDs.logId(caId, logNumber);
			java.util.ArrayList validCosigners = new java.util.ArrayList();
			java.util.Iterator iterator3 = proof.getSignatures().iterator();
			while (iterator3.hasNext())
			{
				MTCCosignature cosignature = (MTCCosignature)iterator3.next();
				byte[] cosignerId = cosignature.getCosignerId();
				// Cosignatures from IDs the provider has no verifier for are ignored rather than
				// rejected.
				MTCCosignerVerifier verifier = MerkleTreeCertificateValidator.ValidationParams.cosignerVerifierProviderOf(vp).get(cosignerId);
				if (verifier != null)
				{
					// Each verifier receives the encoded subtree statement bound to its own
					// cosigner ID, and the stream is written and closed before verify is called.
					byte[] signedData = MTCCosignedSubtree.encode(logId, proof.getStart(), proof.getEnd(), subtreeHash, cosignerId);
					java.io.OutputStream outputStream = verifier.getOutputStream();
					outputStream.write(signedData);
					outputStream.close();
					// A cosigner counts once however many valid signatures it contributes, so
					// duplicate signatures cannot inflate the count.
					if (verifier.verify(cosignature.getSignature()) && !containsCosignerId(validCosigners, cosignerId))
					{
						validCosigners.add(cosignerId);
					}
				}
			}
			// Example: two distinct valid cosigners against minCosignatures 3 throws, while
			// against 2 validation goes on.
			if (validCosigners.size() < MerkleTreeCertificateValidator.ValidationParams.minCosignaturesOf(vp))
			{
				string str14 = "Insufficient valid cosignatures: " + validCosigners.size() + " < " + MerkleTreeCertificateValidator.ValidationParams.minCosignaturesOf(vp);
				throw new global::java.lang.SecurityException(str14);
			}
			// Every requirement must hold against the list of verified cosigner IDs and the CA ID.
			java.util.Iterator iterator4 = MerkleTreeCertificateValidator.ValidationParams.cosignerRequirementsOf(vp).iterator();
			while (iterator4.hasNext())
			{
				CosignerRequirement cosignerRequirement = (CosignerRequirement)iterator4.next();
				if (!cosignerRequirement.isSatisfiedBy(validCosigners, caId))
				{
					string str15 = "Cosigner requirement not satisfied: " + cosignerRequirement.ToString();
					throw new global::java.lang.SecurityException(str15);
				}
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static byte[] computeEntryHash(X509CertificateHolder xch, MerkleTreeHash mth)
		{
			return computeEntryHash(xch, EMPTY_EXTENSIONS_WIRE, mth);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static byte[] computeEntryHash(org.bouncycastle.asn1.x509.TBSCertificate tbsc, MerkleTreeHash mth)
		{
			return computeEntryHash(tbsc, EMPTY_EXTENSIONS_WIRE, mth);
		}

		/// <summary>
		/// Hash of a two-leaf subtree: the leaf hashes of both TBS encodings, with no extensions,
		/// combined by hashNode in the given order, so swapping the entries gives a different
		/// result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static byte[] computeSubtreeHash(byte[] entry1, byte[] entry2, MerkleTreeHash mth)
		{
			return mth.hashNode(computeEntryHash(entry1, EMPTY_EXTENSIONS_WIRE, mth), computeEntryHash(entry2, EMPTY_EXTENSIONS_WIRE, mth));
		}

		/// <summary>
		/// Linear search comparing byte contents, because List.contains would compare byte arrays
		/// by reference.
		/// </summary>
		private static bool containsCosignerId(java.util.List ids, byte[] id)
		{
			java.util.Iterator it = ids.iterator();
			while (it.hasNext())
			{
				if (org.bouncycastle.util.Arrays.areEqual((byte[])it.next(), id))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Writes the entry bytes for the certificate's TBSCertificate without hashing them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		public static void writeEntryHashInput(X509CertificateHolder xch, byte[] extensionsWire, MerkleTreeHash mth, java.io.OutputStream os)
		{
			writeEntryHashInput(xch.getTBSCertificate(), extensionsWire, mth, os);
		}

		/// <summary>
		/// Sets the OID string and the default extensions bytes; the nested RevokedRange sets
		/// TWO_POW_64 in its own static constructor.
		/// </summary>
		static MerkleTreeCertificateValidator()
		{
			idAlgMtcProof = org.bouncycastle.asn1.plants.MTCObjectIdentifiers.id_alg_mtcProof.getId();
			EMPTY_EXTENSIONS_WIRE = new byte[2] { 0, 0 };
		}
	}
}
