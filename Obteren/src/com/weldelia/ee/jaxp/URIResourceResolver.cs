/*
 * Adapts an LSResourceResolver to the JAXP URIResolver interface, so each href/base lookup is
 * answered by the wrapped resolver and its LSInput is copied into a new StreamSource.
 */
using IKVM.Attributes;
using java.io;
using javax.xml.transform;
using javax.xml.transform.stream;
using org.w3c.dom.ls;
using System.Runtime.CompilerServices;

namespace com.weldelia.ee.jaxp
{
	[Implements(new string[] { "javax.xml.transform.URIResolver" })]
	public class URIResourceResolver : object, URIResolver
	{
		// Set only by the constructor and used by every resolve call.
		private LSResourceResolver resolver;

		[LineNumberTable(new byte[] { 159, 168, 104, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public URIResourceResolver(LSResourceResolver resolver)
		{
			this.resolver = resolver;
		}

		public virtual LSResourceResolver getLSResourceResolver()
		{
			return resolver;
		}

		[LineNumberTable(new byte[] { 159, 191, 149, 99, 162, 103, 103, 103, 104, 136, 99, 167, 103, 105, 105, 104, 136 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "javax.xml.transform.TransformerException" })]
		public virtual Source resolve(string href, string @base)
		{
			// Only href and base vary between calls; namespace and public ID are always passed as
			// null.
			LSInput lSInput = resolver.resolveResource("http://www.w3.org/TR/REC-xml", null, null, href, @base);
			// A null lookup result is returned as null.
			if (lSInput == null)
			{
				return null;
			}
			Reader characterStream = lSInput.getCharacterStream();
			InputStream byteStream = lSInput.getByteStream();
			string stringData = lSInput.getStringData();
			string systemId = lSInput.getSystemId();
			string publicId = lSInput.getPublicId();
			// String data, when present, replaces any character stream the input supplied.
			if (stringData != null)
			{
				characterStream = new StringReader(stringData);
			}
			StreamSource streamSource = new StreamSource();
			streamSource.setSystemId(systemId);
			streamSource.setPublicId(publicId);
			streamSource.setReader(characterStream);
			// Both reader and byte stream are set, even when either is null.
			streamSource.setInputStream(byteStream);
			return streamSource;
		}
	}
}
