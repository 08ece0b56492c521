// Replacement for Saxon's API over XPath2: net.sf.saxon.s9api.SchemaValidator, what a document builder validates documents with.

namespace net.sf.saxon.s9api
{
	public abstract class SchemaValidator : java.lang.Object
	{
		protected SchemaValidator()
		{
		}

		// Validates the document as it is built, annotating its nodes with their schema types; throws
		// SaxonApiException if it is not valid.
		internal abstract void validate(System.Xml.XmlDocument document);
	}
}
