// Replacement for Saxon's API over XPath2: stands in for com.weldelia.ee.s9api.SchemaValidatorImpl, the schema validator
// of the enterprise edition (its copy in Obteren/src/com/weldelia needs the whole XSLT/XQuery processor and stays out of
// the build): it validates a document against the processor's schemas with System.Xml.Schema.

using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using net.sf.saxon.s9api;

namespace com.weldelia.ee.s9api
{
	public class SchemaValidatorImpl : SchemaValidator
	{
		private readonly Processor processor;

		public SchemaValidatorImpl(Processor processor)
		{
			this.processor = processor;
		}

		// Strict validation, which annotates the nodes with their types: an element or attribute the schemas do not
		// declare is invalid too (System.Xml.Schema reports it as a warning).
		internal override void validate(XmlDocument document)
		{
			XmlSchemaSet schemas = processor.getConfiguration().schemas;
			if (schemas.Count == 0)
			{
				throw new SaxonApiException("No schema has been loaded to validate the document against");
			}
			document.Schemas = schemas;
			var problems = new List<string>();
			document.Validate((sender, e) => problems.Add(e.Message));
			if (problems.Count > 0)
			{
				throw new SaxonApiException("The document is not valid: " + string.Join("; ", problems));
			}
		}
	}
}
