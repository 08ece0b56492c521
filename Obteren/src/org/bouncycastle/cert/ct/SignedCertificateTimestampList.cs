/*
 * Parses and builds a non-empty list of version-1 SCTs in a two-level length-prefixed layout: a
 * two-byte total length, then, for each SCT, a two-byte length and its encoding. getInstance
 * requires the total to match the remaining input exactly, splits the entries by their prefixes
 * and decodes each one with SignedCertificateTimestamp.getInstance. fromExtensions looks up the
 * embedded SCT list extension in X.509 extensions, unwraps its OCTET STRING value and parses it.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using org.bouncycastle.asn1;
using org.bouncycastle.asn1.x509;

namespace org.bouncycastle.cert.ct
{
	public class SignedCertificateTimestampList : global::java.lang.Object
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private global::java.util.List scts;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SignedCertificateTimestampList(SignedCertificateTimestamp[] scts)
		{
			if (scts == null)
			{
				string message = "'scts' cannot be null";
				throw new global::java.lang.NullPointerException(message);
			}
			// Also reached from getInstance: input of 00 00 yields no entries and is rejected
			// here.
			if (scts.Length == 0)
			{
				string message = "SignedCertificateTimestampList must contain at least one SCT";
				throw new global::java.lang.IllegalArgumentException(message);
			}
			global::java.util.ArrayList list = new global::java.util.ArrayList(scts.Length);
			for (int i = 0; i < scts.Length; i++)
			{
				if ((object)scts[i] == null)
				{
					string message = new global::java.lang.StringBuilder().append("scts[").append(i).append("] is null").toString();
					throw new global::java.lang.NullPointerException(message);
				}
				list.add(scts[i]);
			}
			this.scts = global::java.util.Collections.unmodifiableList((global::java.util.List)list);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SignedCertificateTimestampList getInstance(byte[] encoded)
		{
			CTByteReader outerReader = new CTByteReader(encoded);
			int listLen = outerReader.readU16();
			// Example: 00 05 followed by 5 bytes passes, but followed by 6 bytes it fails because
			// 6 bytes remain.
			if (listLen != outerReader.remaining())
			{
				string message = new global::java.lang.StringBuilder().append("SignedCertificateTimestampList declared length ").append(listLen).append(" does not match remaining ").append(outerReader.remaining()).append(" bytes").toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			global::java.util.ArrayList list = new global::java.util.ArrayList();
			while (outerReader.remaining() > 0)
			{
				int sctLen = outerReader.readU16();
				// The entry prefix bounds the SCT, and getInstance then rejects an entry that has
				// bytes beyond its fields.
				byte[] sctBytes = outerReader.readBytes(sctLen);
				list.add(SignedCertificateTimestamp.getInstance(sctBytes));
			}
			return new SignedCertificateTimestampList((SignedCertificateTimestamp[])list.toArray(new SignedCertificateTimestamp[list.size()]));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SignedCertificateTimestampList fromExtensions(Extensions e)
		{
			if ((object)e == null)
			{
				// Returns null rather than throwing when there are no extensions or no matching
				// extension.
				return null;
			}
			Extension ext = e.getExtension(X509ObjectIdentifiers.id_ce_ct_embeddedSCTList);
			if ((object)ext == null)
			{
				return null;
			}
			// The parsed extension value must be an OCTET STRING. Its octets are the two-level
			// list encoding parsed above.
			return global::org.bouncycastle.cert.ct.SignedCertificateTimestampList.getInstance(ASN1OctetString.getInstance((object)ext.getParsedValue()).getOctets());
		}
		
		public virtual global::java.util.List getSCTs()
		{
			return this.scts;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int size()
		{
			return this.scts.size();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getEncoded()
		{
			// Entries are written into listBuf first so the outer two-byte length can be computed.
			// Example: SCTs of 47 and 50 bytes give 49 + 52 = 101 list bytes, written as 00 65
			// followed by those bytes.
			global::java.io.ByteArrayOutputStream listBuf = new global::java.io.ByteArrayOutputStream();
			try
			{
				for (int i = 0; i < this.scts.size(); i++)
				{
					SignedCertificateTimestamp sct = (SignedCertificateTimestamp)(object)this.scts.get(i);
					byte[] sctBytes = sct.getEncoded();
					// Each entry gets a new writer, but all of them append to the same listBuf.
					CTByteWriter w = new CTByteWriter(listBuf);
					w.writeOpaqueU16(sctBytes);
				}
				global::java.io.ByteArrayOutputStream outer = new global::java.io.ByteArrayOutputStream();
				CTByteWriter ow = new CTByteWriter(outer);
				ow.writeOpaqueU16(listBuf.toByteArray());
				return outer.toByteArray();
			}
			catch (global::java.io.IOException e)
			{
				throw global::org.bouncycastle.util.Exceptions.illegalStateException(e.getMessage(), e);
			}
		}
	}
}
